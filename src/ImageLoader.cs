/*
 * Downloads pictures from web addresses and shows each one as a sprite on a UI Image. The main
 * picture goes on the Image attached to this GameObject, and the four numbered pictures and the
 * exit picture go on the Images assigned in the fields. A caller sets the address fields first and
 * then calls the matching public "now" method, which starts that download as a coroutine. closeAd
 * hides the ad object and loads the MainMenu scene two seconds later.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ImageLoader : MonoBehaviour {
	/// <summary>
	/// Ad panel that closeAd deactivates.
	/// </summary>
	public GameObject imageobject;
	public Image mg1, mg2, mg3, mg4, exitimg;
	public string url = string.Empty;

	/// <summary>
	/// Each address is read when its coroutine first runs, which happens inside the StartCoroutine
	/// call, so it must be set before the matching "now" method is called.
	/// </summary>
	public string mgurl1, mgurl2, mgurl3, mgurl4, exitimgurl;

	IEnumerator Starting () {

		WWW www = new WWW(url);

		yield return www;

		// Needs an Image on this GameObject. It uses the whole texture with a centred pivot at 100
		// pixels per unit; a failed download leaves the image as it is.
		if (www.error == null)
		GetComponent<Image>().sprite = Sprite.Create(www.texture, new Rect(0,0,www.texture.width,www.texture.height), new Vector2(0.5f,0.5f), 100);

	}

	IEnumerator Startingmg1 () {

		WWW www = new WWW(mgurl1);

		yield return www;

		// Skips the assignment when no Image is assigned or the download failed, leaving the
		// current sprite in place.
		if(mg1 != null && www.error == null) {

		mg1.sprite = Sprite.Create(www.texture, new Rect(0,0,www.texture.width,www.texture.height), new Vector2(0.5f,0.5f), 100);
		}

	}

	IEnumerator Startingmg2 () {

		WWW www = new WWW(mgurl2);

		yield return www;

		if(mg2 != null && www.error == null) {
		mg2.sprite = Sprite.Create(www.texture, new Rect(0,0,www.texture.width,www.texture.height), new Vector2(0.5f,0.5f), 100);
		}

	}

	IEnumerator Startingmg3 () {

		WWW www = new WWW(mgurl3);

		yield return www;

		if(mg3 != null && www.error == null) {

		mg3.sprite = Sprite.Create(www.texture, new Rect(0,0,www.texture.width,www.texture.height), new Vector2(0.5f,0.5f), 100);
		}

	}

	IEnumerator Startingmg4 () {

		WWW www = new WWW(mgurl4);

		yield return www;

		if(mg4 != null && www.error == null) {

		mg4.sprite = Sprite.Create(www.texture, new Rect(0,0,www.texture.width,www.texture.height), new Vector2(0.5f,0.5f), 100);
		}

	}

	IEnumerator Startingexitimg () {

		WWW www = new WWW(exitimgurl);

		yield return www;

		if(exitimg != null && www.error == null) {

		exitimg.sprite = Sprite.Create(www.texture, new Rect(0,0,www.texture.width,www.texture.height), new Vector2(0.5f,0.5f), 100);
		}

	}

	public void Startingnow () {
		
		// The coroutine is started by its name, so this string must match the method name exactly.
		StartCoroutine("Starting");
	}

	public void Startingmg1now () {
		
		StartCoroutine("Startingmg1");
	}

	public void Startingmg2now () {
		
		StartCoroutine("Startingmg2");
	}

	public void Startingmg3now () {
		
		StartCoroutine("Startingmg3");
	}

	public void Startingmg4now () {
		
		StartCoroutine("Startingmg4");
	}

	public void Startingexitimgnow () {
		
		StartCoroutine("Startingexitimg");
	}

	//--------LEVEL NEXT-------------
	public void closeAd () {

		imageobject.SetActive(false);

		// Invoke calls levelnext by name after 2 seconds of scaled game time, giving the hidden
		// panel a pause before the scene changes.
		Invoke ("levelnext", 2);
	}

	public void levelnext () {

		// Loads the scene by name, so a scene called MainMenu must be in the build.
		Application.LoadLevel ("MainMenu");
	}

}
