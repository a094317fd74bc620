/*
 * Runs one gameplay level, with its target read from PlayerPrefs "LevelSelect". Start puts the
 * player at a random spawn point, resets the result keys, sets the kill target and reward text,
 * and shows only the instructions. After three seconds StartGame turns the HUD and the four zombie
 * projectors on. A player death goes to killed, which loads the results scene as a failure. A call
 * to zombieskilled leads to LevelComplete three seconds later, which records the win, unlocks the
 * next level and adds coins before loading the same results scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControllerScript : MonoBehaviour {

    /// <summary>
    /// Static handle to the active controller, set in Start so other scripts can reach it.
    /// </summary>
    public static GameControllerScript gcs;

    public GameObject playerobj;

    public GameObject playerhealth;

    public GameObject bulletdisplay;

    public GameObject Instructions;

    public GameObject Inputcontrols;

    public GameObject zombieprojector1;

    public GameObject zombieprojector2;

    public GameObject zombieprojector3;

    public GameObject zombieprojector4;

    public GameObject[] playerpos;

    /// <summary>
    /// Kill target for each level, indexed by the "LevelSelect" value, so it needs an entry for
    /// every selectable level.
    /// </summary>
    public int[] zombielevelkills;


    public int[] levelreward;

    public int currentlevelkills;

    public Text instructiontextui;

    public int zombiecount = 10;

	// Use this for initialization
	void Start () {
        // Random.Range with int arguments excludes the upper bound, so spawn is always a valid
        // index into playerpos.
        int spawn = Random.Range(0, playerpos.Length);
        playerobj.transform.position = playerpos[spawn].transform.position;
        playerobj.transform.rotation = playerpos[spawn].transform.rotation;


        // Clears the result and kill count left from the previous run, since the results scene
        // reads both keys.
        PlayerPrefs.SetInt("LevelResult", 0);
        PlayerPrefs.SetInt("PlayerKills", 0);
        gcs = this;
        currentlevelkills = zombielevelkills[PlayerPrefs.GetInt("LevelSelect")];
        // zombiecount starts equal to the level's kill target.
        zombiecount = currentlevelkills;
        Inputcontrols.SetActive(false);
        playerhealth.SetActive(false);
        bulletdisplay.SetActive(false);
        Instructions.SetActive(true);
        zombieprojector1.SetActive(false);
        zombieprojector2.SetActive(false);
        zombieprojector3.SetActive(false);
        zombieprojector4.SetActive(false);

        instructiontextui.text = "KILL " + currentlevelkills + " ZOMBIES TO GET COINS " + levelreward[PlayerPrefs.GetInt("LevelSelect")] + " REWARD ";
        // The three-second delay is how long the instruction text stays on screen before play
        // begins.
        Invoke("StartGame", 3);
	}

    public void StartGame()
    {
        Inputcontrols.SetActive(true);
        playerhealth.SetActive(true);
        bulletdisplay.SetActive(true);
        Instructions.SetActive(false);

        zombieprojector1.SetActive(true);
        zombieprojector2.SetActive(true);
        zombieprojector3.SetActive(true);
        zombieprojector4.SetActive(true);

    }

    public void killed()
    {
        // A LevelResult of 0 makes the results scene show its failure panels.
        PlayerPrefs.SetInt("LevelResult", 0);
        Application.LoadLevel("LevelResults");

    }

    public void zombieskilled()
    {
        Invoke("LevelComplete", 3);
    }

    public void LevelComplete()
    {       

        // Unlocks the next level only when the highest unlocked level was played; for example,
        // LevelSelect 2 with HighestLevel 2 raises HighestLevel to 3, but replaying level 1 leaves
        // it unchanged.
        if (PlayerPrefs.GetInt("LevelSelect") >= PlayerPrefs.GetInt("HighestLevel"))
        {
            PlayerPrefs.SetInt("HighestLevel", PlayerPrefs.GetInt("LevelSelect") + 1);
        }
        PlayerPrefs.SetInt("LevelResult", 1);
        // Adds this level's reward to the saved coin total.
        PlayerPrefs.SetInt("TotalCoins",PlayerPrefs.GetInt("TotalCoins")+ levelreward[PlayerPrefs.GetInt("LevelSelect")]);
        Application.LoadLevel("LevelResults");
    }
}
