using UnityEngine;

public class TotalCoinsScript : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Reread every frame; shows 0 until "TotalCoins" has been saved.
        GetComponent<UnityEngine.UI.Text>().text = "Coins : " + PlayerPrefs.GetInt("TotalCoins");
    }
}
