using System.Collections;

/// <summary>
/// The promo feed's data as JSON_D.Processjson reads it: its title and ID, and every game's title and image.
/// </summary>
public class JsonScriptExample {

	public string title;

	public string id;

	public ArrayList but_title;

	public ArrayList but_image;
}
