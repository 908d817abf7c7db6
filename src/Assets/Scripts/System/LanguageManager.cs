/*
 * Decides the display language. Until ChangeLanguage is called it follows the device language,
 * keeping Japanese as Japanese and turning every other language into English. After the first call
 * the chosen language stays fixed.
 */
using UnityEngine;

/// <summary>
/// 表示言語の管理
/// 日本語環境は日本語、それ以外は英語
/// </summary>
public class LanguageManager
{
	private static LanguageManager mInstance;

	private bool mIsChanged = false;		// ChangeLanguageで切り替えた
	private SystemLanguage mLanguage;

	public static LanguageManager Instance {
		get {
			if( mInstance == null ) {
				mInstance = new LanguageManager();
			}
			return mInstance;
		}
	}

	// 表示言語(Japanese か English)
	public SystemLanguage inLanguage {
		get {
			if( mIsChanged ) {
				return mLanguage;
			}
			return GetLanguage( Application.systemLanguage );
		}
	}

	// 日本語と英語を切り替える(デバッグメニューから)
	public void ChangeLanguage()
	{
		// Toggles from the language currently in effect, so on a French device the first call
		// gives Japanese (French → English → Japanese).
		mLanguage = ( inLanguage == SystemLanguage.Japanese ) ? SystemLanguage.English : SystemLanguage.Japanese;
		mIsChanged = true;
	}

	private static SystemLanguage GetLanguage( SystemLanguage systemLanguage )
	{
		if( systemLanguage == SystemLanguage.Japanese ) {
			return SystemLanguage.Japanese;
		}
		return SystemLanguage.English;
	}
}
