/*
 * Builds a page address from the inspector base URL, a platform word and a language suffix, then
 * opens it. For example, Android in English opens targetURL + "android_en.html"; any other
 * platform, the editor included, gets "ipad".
 */
using UnityEngine;

/// <summary>
/// more game画面
/// </summary>
public class MoreGameView : MonoBehaviour
{
 
	[SerializeField] private string	targetURL;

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
