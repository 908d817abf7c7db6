/*
 * Shows this object only when the current language matches its setting, either Japanese or any
 * other language. Awake applies this unless startup is cleared, and SwitchLanguage can be called
 * again later.
 */
using UnityEngine;

public class LanguageSwitch : MonoBehaviour
{
	private enum Langauge
	{
		Japanese,
		other,
	}

	[SerializeField]
	private Langauge langauge;

	[SerializeField]
	private bool startup = true;

	void Awake()
	{
		if (this.startup)
		{
			this.SwitchLanguage();
		}
	}

	public void SwitchLanguage()
	{
		bool isjapanese = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese;
		if (this.langauge == Langauge.Japanese)
		{
			base.gameObject.SetActive(isjapanese);
		}
		else
		{
			base.gameObject.SetActive(!isjapanese);
		}
	}
}
