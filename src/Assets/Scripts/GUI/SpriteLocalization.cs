/*
 * Swaps a tk2d sprite between its _jp and _en named variants to match LanguageManager's current
 * language by stripping one suffix and appending the other; names with neither suffix, or already
 * matching, are left alone.
 */
using UnityEngine;

/// <summary>
/// 文字入りスプライトを表示言語のものに切り替える
/// スプライト名の末尾 "_jp"(日本語) / "_en"(英語) を入れ替える
/// </summary>
public static class SpriteLocalization
{
	private const string JAPANESE_SUFFIX = "_jp";
	private const string ENGLISH_SUFFIX = "_en";

	public static void OnSpriteAwake( tk2dBaseSprite sprite )
	{
		if( sprite == null ) {
			return;
		}
		string name = sprite.CurrentSprite.name;
		bool isJapanese = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese;

		if( !isJapanese && name.EndsWith( JAPANESE_SUFFIX ) ) {
			sprite.SetSprite( name.Remove( name.Length - JAPANESE_SUFFIX.Length ) + ENGLISH_SUFFIX );
		}
		else if( isJapanese && name.EndsWith( ENGLISH_SUFFIX ) ) {
			sprite.SetSprite( name.Remove( name.Length - ENGLISH_SUFFIX.Length ) + JAPANESE_SUFFIX );
		}
	}
}
