using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class JSON_D : MonoBehaviour {

	public string urlclick, mg1urlclick, mg2urlclick, mg3urlclick, mg4urlclick, exiturlclick;
	/// <summary>
	/// Static so other scripts and later scenes can read the switches.
	/// </summary>
	public static string onlinecontrol1, onlinecontrol12;

	public string url = "https://content.example/promo/gamesnew.html?token=YOUR_ACCESS_TOKEN";

	IEnumerator Start () {

		//FOR NO INTERNET CONNECTION GO TO MAIN MENU
		if (Application.internetReachability == NetworkReachability.NotReachable) {///NO INTERNET
			Application.LoadLevel ("MainMenu");
		}

		//FOR INTERNET CONNECTION AVAILABLE
		if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork){

		WWW www = new WWW(url);
		
		yield return www;
		
		// A null error means the download succeeded.
		if (www.error == null) {
			
			Processjson(www.data);
		} else {
			
			Debug.Log("ERROR: " + www.error);

			Application.LoadLevel ("MainMenu");
		}

		} else {

			Application.LoadLevel ("MainMenu");
		}
	}
	
	void Processjson ( string jsonString ){
		
		JsonData jsonvale = JsonMapper.ToObject (jsonString);
		
		JsonScriptExample myplayer = new JsonScriptExample ();
		
		myplayer.title = jsonvale ["title"].ToString ();
		
        myplayer.id = jsonvale ["ID"].ToString ();

        myplayer.but_title = new ArrayList ();
        myplayer.but_image = new ArrayList ();

        // Links and image URLs come only from the first entry of "games".
        urlclick = jsonvale ["games"] [0] ["gamelink"].ToString ();

		mg1urlclick = jsonvale ["games"] [0] ["mg1link"].ToString ();
		mg2urlclick = jsonvale ["games"] [0] ["mg2link"].ToString ();
		mg3urlclick = jsonvale ["games"] [0] ["mg3link"].ToString ();
		mg4urlclick = jsonvale ["games"] [0] ["mg4link"].ToString ();
		exiturlclick = jsonvale ["games"] [0]["exitlink"].ToString ();

        // The URL fields are filled before the loads start because each coroutine reads its field
        // when started.
        GetComponent<ImageLoader>().url = jsonvale["games"][0]["image"].ToString();

		GetComponent<ImageLoader>().mgurl1 = jsonvale["games"][0]["mg1image"].ToString();
		GetComponent<ImageLoader>().mgurl2 = jsonvale["games"][0]["mg2image"].ToString();
		GetComponent<ImageLoader>().mgurl3 = jsonvale["games"][0]["mg3image"].ToString();
		GetComponent<ImageLoader>().mgurl4 = jsonvale["games"][0]["mg4image"].ToString();
		GetComponent<ImageLoader>().exitimgurl = jsonvale["games"][0]["exitimage"].ToString();

		GetComponent<ImageLoader> ().Startingnow ();

		GetComponent<ImageLoader> ().Startingmg1now ();
		GetComponent<ImageLoader> ().Startingmg2now ();
		GetComponent<ImageLoader> ().Startingmg3now ();
		GetComponent<ImageLoader> ().Startingmg4now ();

		GetComponent<ImageLoader> ().Startingexitimgnow ();

		onlinecontrol1 = jsonvale ["games"] [0] ["onlinecontrol1"].ToString ();

		onlinecontrol12 = jsonvale ["games"] [0]["onlinecontrol2"].ToString ();

        // Titles and images are gathered from every entry, so a list of three games yields three
        // of each.
        for(int i =0; i<jsonvale["games"].Count; i++)
		{
			myplayer.but_title.Add(jsonvale["games"][i]["title"].ToString());

            myplayer.but_image.Add(jsonvale["games"][i]["image"].ToString());
		}
	}

	public void adsclick () {

		// The scene leaves for the main menu right after the link is handed to the system.
		Application.OpenURL (urlclick);

		Application.LoadLevel ("MainMenu");
	}
}
