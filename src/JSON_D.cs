/*
 * Fetches a JSON feed when the scene starts and uses it to set up the ad screen. With no network,
 * or if the download fails, it loads MainMenu instead. On success it reads the first entry of the
 * "games" array for click-through links and picture addresses. It passes the picture addresses to
 * the ImageLoader on the same GameObject and starts every download. It also stores two control
 * strings in static fields. adsclick later opens the stored game link and returns to MainMenu.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class JSON_D : MonoBehaviour {

	public string urlclick, mg1urlclick, mg2urlclick, mg3urlclick, mg4urlclick, exiturlclick;
	/// <summary>
	/// Static, so other scripts can read these values without a reference to this component; they
	/// are set only after a successful parse.
	/// </summary>
	public static string onlinecontrol1, onlinecontrol12;

	public string url = "https://content.example/promo/gamesnew.html?token=YOUR_ACCESS_TOKEN";

	/// <summary>
	/// Unity runs a Start that returns IEnumerator as a coroutine, which lets it wait on the
	/// download below.
	/// </summary>
	IEnumerator Start () {

		//FOR NO INTERNET CONNECTION GO TO MAIN MENU
		if (Application.internetReachability == NetworkReachability.NotReachable) {///NO INTERNET
			Application.LoadLevel ("MainMenu");
		}

		//FOR INTERNET CONNECTION AVAILABLE
		if(Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork || Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork){

		WWW www = new WWW(url);
		
		yield return www;
		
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
		
		JsonData jsonvalue = JsonMapper.ToObject (jsonString);
		
		JsonScriptExample feed = new JsonScriptExample ();
		
		feed.title = jsonvalue ["title"].ToString ();
		
        feed.id = jsonvalue ["ID"].ToString ();

        feed.but_title = new ArrayList ();
        feed.but_image = new ArrayList ();

        // Only the first entry of "games" supplies links and picture addresses; any later entries
        // are used only by the loop at the end.
        urlclick = jsonvalue ["games"] [0] ["gamelink"].ToString ();

		mg1urlclick = jsonvalue ["games"] [0] ["mg1link"].ToString ();
		mg2urlclick = jsonvalue ["games"] [0] ["mg2link"].ToString ();
		mg3urlclick = jsonvalue ["games"] [0] ["mg3link"].ToString ();
		mg4urlclick = jsonvalue ["games"] [0] ["mg4link"].ToString ();
		exiturlclick = jsonvalue ["games"] [0]["exitlink"].ToString ();

        // All addresses are assigned before any download is started, because each coroutine reads
        // its field as soon as it starts.
        GetComponent<ImageLoader>().url = jsonvalue["games"][0]["image"].ToString();

		GetComponent<ImageLoader>().mgurl1 = jsonvalue["games"][0]["mg1image"].ToString();
		GetComponent<ImageLoader>().mgurl2 = jsonvalue["games"][0]["mg2image"].ToString();
		GetComponent<ImageLoader>().mgurl3 = jsonvalue["games"][0]["mg3image"].ToString();
		GetComponent<ImageLoader>().mgurl4 = jsonvalue["games"][0]["mg4image"].ToString();
		GetComponent<ImageLoader>().exitimgurl = jsonvalue["games"][0]["exitimage"].ToString();

		GetComponent<ImageLoader> ().Startingnow ();

		GetComponent<ImageLoader> ().Startingmg1now ();
		GetComponent<ImageLoader> ().Startingmg2now ();
		GetComponent<ImageLoader> ().Startingmg3now ();
		GetComponent<ImageLoader> ().Startingmg4now ();

		GetComponent<ImageLoader> ().Startingexitimgnow ();

		onlinecontrol1 = jsonvalue ["games"] [0] ["onlinecontrol1"].ToString ();

		onlinecontrol12 = jsonvalue ["games"] [0]["onlinecontrol2"].ToString ();

        // Collects the title and image of every entry, for example three games give three titles
        // and three images, in feed order.
        for(int i =0; i<jsonvalue["games"].Count; i++)
		{
			feed.but_title.Add(jsonvalue["games"][i]["title"].ToString());

            feed.but_image.Add(jsonvalue["games"][i]["image"].ToString());
		}
	}

	public void adsclick () {

		// urlclick stays null until Processjson has run.
		Application.OpenURL (urlclick);

		Application.LoadLevel ("MainMenu");
	}
}
