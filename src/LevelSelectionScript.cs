/*
 * Shows which levels are unlocked and starts a chosen level. An index counts as unlocked when it
 * is no greater than "HighestLevel", which LevelComplete raises. Update applies this to the lock
 * icons every frame, and gameplay applies it again before saving the choice.
 */
using UnityEngine;

public class LevelSelectionScript : MonoBehaviour {

    public AudioSource buttonAS;

    public AudioClip bulletimpact;

    public GameObject[] locks;

    // Update is called once per frame
    void Update () {

        for(int x = 0; x < locks.Length; x++)
        {
            // With HighestLevel 0, only index 0 loses its lock.
            if(x <= PlayerPrefs.GetInt("HighestLevel"))
            {
                locks[x].SetActive(false);
            }
            else
            {
                locks[x].SetActive(true);
            }
        }

	}

    public void gameplay(int levelno)
    {
        buttonclicksound();
        if (levelno <= PlayerPrefs.GetInt("HighestLevel"))
        {
            // The saved index is read by the gameplay and results scenes to pick kill targets and
            // rewards.
            PlayerPrefs.SetInt("LevelSelect", levelno);
            Application.LoadLevel("LoadingScene");
        }
        else
        {
            Debug.Log("Locked");
        }
    }

    public void backmenu()
    {
        buttonclicksound();
        Application.LoadLevel("MainMenu");
    }

    public void moregames()
    {
        buttonclicksound();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }


    public void buttonclicksound()
    {
        buttonAS.clip = bulletimpact;
        buttonAS.Play();
    }
}
