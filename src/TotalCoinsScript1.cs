using UnityEngine;

public class TotalCoinsScript1 : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Reread each frame so saves show; 0 before any save.
        GetComponent<UnityEngine.UI.Text>().text = string.Empty + PlayerPrefs.GetInt("TotalCoins");
    }
}
