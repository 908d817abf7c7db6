/*
 * Opens the URL of the first m_NameTable entry, Japanese when the current language is Japanese and
 * English otherwise, then logs an analytics event labelled m_URLName. Update keeps the object
 * active only while ads are enabled.
 */
using UnityEngine;

	public class URLOpenGUI : MonoBehaviour
	{
		[Header ("名前")]
		[SerializeField] string m_URLName;

		[Header ("URLのパラメーター")]
		[SerializeField] OwnCompanyAdsCirculation.URLNameTable[] m_NameTable ;


		

		void OpenURl ()
		{
			int index = 0;
			
			index = 0;
			string url;
			switch(LanguageManager.Instance.inLanguage)
			{
			case SystemLanguage.Japanese:
				url = m_NameTable[index].URLName.Url_jp;
				break;
			default:
				url = m_NameTable[index].URLName.Url_en;
				break;
			}
			
			//URLを開く
			Application.OpenURL(url);
			
			GoogleAnalyticsV3.instance.LogEvent ("PushNewGame", m_URLName, "Label", 0);
		}


		void Update () 
		{
			if(!Singleton<GameManager>.Instance.IsAdNoDisplay)
			{
				this.gameObject.SetActive(true);
			}
			else
			{
				this.gameObject.SetActive(false);
			}
		}
	}
