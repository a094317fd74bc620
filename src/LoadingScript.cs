/*
 * Shows the ad banner, then loads the gameplay scene after one second.
 */
using UnityEngine;

public class LoadingScript : MonoBehaviour {

    void Awake()
    {
        GameObject.FindGameObjectWithTag("ads").GetComponent<AndroidAdMobBannerInterstitial>().ShowBanner();
        Invoke("gameplayscene", 1);
    }
    void gameplayscene()
    {
        Application.LoadLevel("GamePlay");
    }

}
