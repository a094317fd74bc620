/*
 * Shows the end-of-level screen. Start reads "LevelResult" to choose between the completed and
 * failed panel groups, and fills in the kill count and this level's reward. The buttons play a
 * click sound and then replay the level, go to the next one, return to the main menu, or open a
 * store or share link.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelResultscript : MonoBehaviour {

    public GameObject[] LevelFailed;

    public GameObject[] Levelcomplete;


    public AudioSource buttonAS;

    public AudioClip bulletimpact;

    public Text noofkillslevelfail;

    public Text noofkills;

    public Text levelrewardgain;

    /// <summary>
    /// Reward per level, indexed by "LevelSelect"; it is kept separately from the gameplay
    /// controller's own reward array.
    /// </summary>
    public int[] levelreward;

    // Use this for initialization
    void Start () {
        noofkills.text = "" + PlayerPrefs.GetInt("PlayerKills");
        noofkillslevelfail.text = "" + PlayerPrefs.GetInt("PlayerKills");

        // Finds the ad component on the object tagged "ads" and shows its banner.
        GameObject.FindGameObjectWithTag("ads").GetComponent<AndroidAdMobBannerInterstitial>().ShowBanner();

        levelrewardgain.text = "" + levelreward[PlayerPrefs.GetInt("LevelSelect")];

        Debug.Log("" + PlayerPrefs.GetInt("LevelResult"));

	    // A value of 1 is set only by LevelComplete; any other value shows the failure panels.
	    if(PlayerPrefs.GetInt("LevelResult") == 1)
        {
            foreach (GameObject obj in LevelFailed)
                obj.SetActive(false);
            foreach(GameObject obj in Levelcomplete)
                obj.SetActive(true);
        }
        else
        {
            foreach (GameObject obj in LevelFailed)
                obj.SetActive(true);
            foreach (GameObject obj in Levelcomplete)
                obj.SetActive(false);
        }
	}

    public void retry()
    {
        buttonclicksound();
        Application.LoadLevel("GamePlay");
    }

    public void Nextlevel()
    {
        buttonclicksound();
        // At level index 19 or above, LevelSelect is left unchanged, so the same level loads
        // again.
        if (PlayerPrefs.GetInt("LevelSelect") >= 19)
        {
            
        }
        else
        {
            PlayerPrefs.SetInt("LevelSelect", PlayerPrefs.GetInt("LevelSelect") + 1);
        }
        Application.LoadLevel("GamePlay");
    }

    public void moregames()
    {
        buttonclicksound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    public void share()
    {
        buttonclicksound();
        Application.OpenURL("mailto:?body=https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
    }

    public void Home()
    {
        buttonclicksound();
        Application.LoadLevel("MainMenu");
    }

    public void buttonclicksound()
    {
        buttonAS.clip = bulletimpact;
        buttonAS.Play();
    }
}
