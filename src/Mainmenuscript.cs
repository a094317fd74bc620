/*
 * Drives the main menu and its settings panel. Sound and music settings are 0/1 flags in
 * PlayerPrefs, flipped by the toggle buttons. Update mirrors those flags onto the on/off icons
 * every frame. Start resets both flags to 0 each time the scene loads.
 */
using UnityEngine;

public class Mainmenuscript : MonoBehaviour {

    public GameObject mainmenubuttons;

    public GameObject settingsmenu;

    public AudioSource buttonAS;

    public AudioClip bulleteffect;

    public GameObject soundon;

    public GameObject soundoff;

    public GameObject musicon;

    public GameObject musicoff;

    // Use this for initialization
    void Start () {
	    // mainmenu also plays the click sound, so one click plays when the scene opens.
	    mainmenu();
        PlayerPrefs.SetInt("soundset", 0);
        PlayerPrefs.SetInt("musicset", 0);
    }

    public void buttonclicksound()
    {
        buttonAS.clip = bulleteffect;
        buttonAS.Play();
    }

    // Update is called once per frame
    void Update () {
	
        // 0 means on: the "on" icon shows and the "off" icon hides.
        if(PlayerPrefs.GetInt("soundset") ==0)
        {
            soundon.SetActive(true);
            soundoff.SetActive(false);
        }
        else
        {
            soundon.SetActive(false);
            soundoff.SetActive(true);
        }

        if (PlayerPrefs.GetInt("musicset") == 0)
        {
            musicon.SetActive(true);
            musicoff.SetActive(false);
        }
        else
        {
            musicon.SetActive(false);
            musicoff.SetActive(true);
        }
    }

    public void settings_menu()
    {
        buttonclicksound();
        Debug.Log("notworking");
        settingsmenu.SetActive(true);
        mainmenubuttons.SetActive(false);

    }

    public void mainmenu()
    {
        buttonclicksound();
        mainmenubuttons.SetActive(true);
        settingsmenu.SetActive(false);
    }

    public void Play()
    {
        buttonclicksound();
        Application.LoadLevel("LevelSelection");

    }

    public void soundonoff()
    {
        buttonclicksound();
        // Flips the flag between 0 and 1; Update shows the new state on the next frame.
        if (PlayerPrefs.GetInt("soundset")==0)
            PlayerPrefs.SetInt("soundset", 1);
        else
            PlayerPrefs.SetInt("soundset", 0);

    }
    public void musiconoff()
    {
        buttonclicksound();
        if (PlayerPrefs.GetInt("musicset") == 0)
            PlayerPrefs.SetInt("musicset", 1);
        else
            PlayerPrefs.SetInt("musicset", 0);

    }
    public void exit()
    {
        buttonclicksound();
        // Application.Quit has no effect in the editor.
        Application.Quit();
    }

    public void rate()
    {
        buttonclicksound();
        // Builds the store page link from the app's own bundle identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
    }
}
