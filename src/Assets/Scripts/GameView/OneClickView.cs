/*
 * Opens a page whose address is targetURL plus a platform word, "_jp" or "_en", and ".html". Start
 * and Update are empty, so nothing happens until OpenURL is called.
 */
using UnityEngine;

/// <summary>
/// ワンクリックビュー
/// </summary>
public class OneClickView : MonoBehaviour
{
	[SerializeField] private string			targetURL;
	[SerializeField] private tk2dSprite		clickSprite;
	
	void Start ()
	{

	}
	
	void Update ()
	{


	}

	public void OpenURL()
	{ 
		string url;
		switch(Application.platform)
		{ 
			case RuntimePlatform.IPhonePlayer:
				url = "iphone";
				break;
			case RuntimePlatform.Android:
				url = "android";
				break;
			default:
				url = "ipad";
				break;
		}


		string path;
		
		// Only Japanese gets "_jp"; every other language falls back to "_en".
		if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
		{
			path = "_jp";
		}
		else
		{
			path = "_en";
		}

		Application.OpenURL(targetURL + url + path + ".html");
	}


}
