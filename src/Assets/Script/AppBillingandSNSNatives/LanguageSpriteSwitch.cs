/*
 * Swaps a tk2d sprite between its Japanese and English variants when the object wakes, based on
 * the language LanguageManager reports. Awake takes the sprite on the same object and hands it to
 * ChangeSprite, which rewrites the name's suffix.
 */
using UnityEngine;

/// <summary>
/// Languageに応じて、スプライトの表示を切り替えます
/// </summary>
public class LanguageSpriteSwitch : MonoBehaviour {

    const string JAPANESE_SUFFIX = "_jp";
	const string ENGLISH_SUFFIX = "_en";
	
	// Use this for initialization
	void Awake () {

		tk2dSprite sprite = GetComponent<tk2dSprite>();
		if(sprite)
		{
			ChangeSprite(sprite);
		}
		else 
		{
			Debug.LogError(name + ":LanguageSpriteSwitchスタートアップエラー:スプライトがありません");
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	/// <summary>
	/// Only a suffix that doesn't match the language is swapped, e.g. "title_jp" under English
	/// becomes "title_en" and stays as is under Japanese. A name ending in neither suffix is logged
	/// as an error and the sprite is left unchanged.
	/// </summary>
	private static void ChangeSprite(tk2dSprite sprite)
	{
		string name = sprite.CurrentSprite.name;

		if(name.EndsWith(JAPANESE_SUFFIX))
		{
			// 変更前: 筆文字_jp
			if(!(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese))
			{
				string convertedName = name.Remove(name.Length - JAPANESE_SUFFIX.Length);
			
				convertedName += ENGLISH_SUFFIX;

				sprite.SetSprite(convertedName);

			}
		}
		else if(name.EndsWith(ENGLISH_SUFFIX))
		{
			//変更前:筆文字_en
			if(LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)
			{
				string convertedName = name.Remove(name.Length - ENGLISH_SUFFIX.Length);
				
				convertedName += JAPANESE_SUFFIX;

				sprite.SetSprite(convertedName);
			}
		}
		else 
		{
			Debug.LogError("LanguageSpriteSwitchスタートアップエラー:スプライト名が不正です");
		}
	}



}
