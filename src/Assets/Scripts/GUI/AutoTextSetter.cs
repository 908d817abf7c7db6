/*
 * Shows one line of a per-language text resource in a Text component, and reloads it whenever
 * LanguageManager's current language differs from the one last loaded. OnEnable and every Update
 * call CheckLanguage, which does nothing once DirectSetText has taken over or while no file name
 * is set. The public setters store the file and index, clear the direct flag and load at once
 * through SetLoadText. ReadLine builds the Resources path from the language name and returns an
 * empty string, with a warning, for a missing asset or an out-of-range line.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 表示言語のテキストファイルから1行を読み込んでTextに表示する
/// ファイル: Resources/Text/<言語(Japanese/English)>/<ファイル名>.txt
/// 1行が1テキストで、行番号(0始まり)で指定する。行の中の "\n" は改行になる
/// 表示言語が切り替わったら読み直す
/// </summary>
public class AutoTextSetter : MonoBehaviour
{
	private const string TextPath = "Text/";

	[SerializeField]
	private string m_TextFileName;		// 例 "common/num"
	[SerializeField]
	private int m_TextIndex;			// 行番号
	[SerializeField]
	private Text m_Text;

	private bool mIsDirectText = false;	// DirectSetTextで直接設定した
	private bool mIsLoaded = false;
	private SystemLanguage mLoadedLanguage;

	void OnEnable()
	{
		CheckLanguage();
	}

	void Update()
	{
		CheckLanguage();
	}

	// ファイル名と行番号を設定して読み込む
	public void setTextFileName( string fileName, int index )
	{
		m_TextFileName = fileName;
		m_TextIndex = index;
		mIsDirectText = false;
		SetLoadText();
	}
	// 行番号はそのまま
	public void setTextFileName( string fileName )
	{
		setTextFileName( fileName, m_TextIndex );
	}

	// 設定済みのファイルの指定行を読み込む
	public void LoadText( int index )
	{
		setTextFileName( m_TextFileName, index );
	}
	public void LoadText( int index, string fileName )
	{
		setTextFileName( fileName, index );
	}

	// ファイルを使わずに文字列をそのまま表示する
	public void DirectSetText( string text )
	{
		mIsDirectText = true;
		SetText( text );
	}

	// ファイルの先頭行を表示言語で取得する
	public static string GetLocalizationText( string fileName )
	{
		return ReadLine( fileName, 0 );
	}

	//==========================================================================
	// 内部処理
	//==========================================================================
	private void CheckLanguage()
	{
		if( mIsDirectText || string.IsNullOrEmpty( m_TextFileName ) ) {
			return;
		}
		// This runs every frame, so a language switch reloads the text within one frame; mIsLoaded
		// forces the first load even though mLoadedLanguage starts at its default value.
		if( !mIsLoaded || mLoadedLanguage != LanguageManager.Instance.inLanguage ) {
			SetLoadText();
		}
	}

	private void SetLoadText()
	{
		mLoadedLanguage = LanguageManager.Instance.inLanguage;
		mIsLoaded = true;
		SetText( ReadLine( m_TextFileName, m_TextIndex ) );
	}

	private void SetText( string text )
	{
		if( m_Text == null ) {
			m_Text = GetComponent<Text>();
		}
		if( m_Text == null ) {
			Debug.LogWarning( name + ": AutoTextSetter に Text がありません" );
			return;
		}
		m_Text.text = text;
	}

	private static string ReadLine( string fileName, int index )
	{
		if( string.IsNullOrEmpty( fileName ) ) {
			return string.Empty;
		}
		string path = TextPath + LanguageManager.Instance.inLanguage.ToString() + "/" + fileName;
		TextAsset asset = Resources.Load<TextAsset>( path );
		if( asset == null ) {
			Debug.LogWarning( "AutoTextSetter: " + path + " がありません" );
			return string.Empty;
		}
		string[] lines = asset.text.Split( '\n' );
		if( index < 0 || index >= lines.Length ) {
			Debug.LogWarning( "AutoTextSetter: " + path + " に" + index + "行目がありません" );
			return string.Empty;
		}
		// Trims the carriage return that CRLF files leave after splitting on '\n', then turns the
		// two characters backslash-n into a real line break.
		return lines[index].TrimEnd( '\r' ).Replace( "\\n", "\n" );
	}
}
