/*
 * Validates and stores the player's display name entered through the on-screen keyboard. OnEnable
 * seeds the label and the edit buffer from the game manager's player data, DispKeyboard opens the
 * keyboard, and Update polls it each frame. When input is finished, WordChack runs its static
 * checks in a fixed order and either records an error code or lets the name be trimmed by
 * RemoveOutLength and written back to PlayerData.Name. A recorded error is handled on the
 * following frame: Update loads a message into slot 0 of the text setter, clears the code and
 * opens the error pop-up.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class TextInput : MonoBehaviour {
    TouchScreenKeyboard keyboard;
    /// <summary>
    /// Edit buffer, prefilled into the keyboard when it opens and replaced by the typed text when
    /// it closes. If that text fails a check, the buffer is reset to the stored name.
    /// </summary>
    private string inputtedName = "Test";
    [SerializeField]
    private Text nameText;

    private bool keyboardOpenFlg = false; //キーボードを開いたら立てる

    /// <summary>
    /// Result of WordChack. Only the first failing check is recorded, and None means either that
    /// the name passed or that the last error has already been shown.
    /// </summary>
    public enum InputErrorInfo
    {
        None = 0,
        LengthError,
        SpaceError,
        HalfKatakana,
        NGWord
    }
    /// <summary>
    /// Written by WordChack at the end of Update and read at the start of the next Update, so the
    /// error pop-up appears one frame after the keyboard closes.
    /// </summary>
    InputErrorInfo inputErrorInfo = InputErrorInfo.None;

    [SerializeField]
    private AutoTextSetter autoTextSetter;
    [SerializeField]
    private string lengthErrorTextFileName;
    [SerializeField]
    private string spaceErrorTextFileName;
    [SerializeField]
    private string halfKatakanaErrorTextFileName;
    [SerializeField]
    private string nGWordErrorTextFileName;

    [SerializeField]
    private PopUp errorPopUp;

    // 入力できる数
    [SerializeField]
    private int MaxLengthAllHalfSize = 10;
    [SerializeField]
    private int MaxLengthDontHalfSize = 6;
    [SerializeField]
    private int MixLength = 2;

    /// <summary>
    /// While true, Update keeps the label in step with PlayerData.Name every frame. OnEnable sets
    /// it, and SetUpDateFlag lets other code turn it off.
    /// </summary>
    private bool mUpdateFlag = false;

    void OnEnable()
    {
        // A player with no name yet gets "Angler" plus a four-digit suffix: a roll of 42 yields
        // Angler0042. The integer upper bound 10000 is exclusive, so the suffix runs from 0000 to
        // 9999.
        if (Singleton<GameManager>.Instance.PlayerName == string.Empty)
        {
            Singleton<GameManager>.Instance.PlayerName = "Angler" + Random.Range(0, 10000).ToString("D4");
        }
        nameText.text = Singleton<GameManager>.Instance.PlayerData.Name;
        inputtedName = Singleton<GameManager>.Instance.PlayerData.Name;
        mUpdateFlag = true;
    }

    /// <summary>
    /// Opens a single-line, non-secure keyboard with autocorrection off, prefilled with the current
    /// name. Raising keyboardOpenFlg lets Update process the finished text exactly once.
    /// </summary>
    void DispKeyboard()
    {
        // แสดง
        Singleton<SoundManager>.Instance.PlaySE("Decide");

        TouchScreenKeyboard.hideInput = false; //テキストを隠さない
        keyboard = TouchScreenKeyboard.Open(
            this.inputtedName,
            TouchScreenKeyboardType.Default,
            false,  //autocorrection
            false,//multiline
            false,  //secure
			false//alert
		);
        keyboardOpenFlg = true;
    }

    void OnGUI()
    {
    }

    public InputErrorInfo GetInputErrorInfo()
    {
        return inputErrorInfo;
    }
    public void ResetInputErrorInfo()
    {
        Singleton<DebugManager>.Instance.DebugLog("ResetInputErrorInfo 値をリセットしました");
        inputErrorInfo = InputErrorInfo.None;
    }

    void Update()
    {
        // Loads the message for the pending error into slot 0 of the text setter. An unset or
        // empty file name skips loading, but the pop-up below still opens.
        switch (inputErrorInfo)
        {
            case InputErrorInfo.None:
                break;
            case InputErrorInfo.LengthError:
                if (lengthErrorTextFileName != null && lengthErrorTextFileName.Length > 0)
                {
                    autoTextSetter.LoadText(0, lengthErrorTextFileName);
                }
                break;
            case InputErrorInfo.SpaceError:
                if (spaceErrorTextFileName != null && spaceErrorTextFileName.Length > 0)
                {
                    autoTextSetter.LoadText(0, spaceErrorTextFileName);
                }
                break;
            case InputErrorInfo.HalfKatakana:
                if (halfKatakanaErrorTextFileName != null && halfKatakanaErrorTextFileName.Length > 0)
                {
                    autoTextSetter.LoadText(0, halfKatakanaErrorTextFileName);
                }
                break;
            case InputErrorInfo.NGWord:
                if (nGWordErrorTextFileName != null && nGWordErrorTextFileName.Length > 0)
                {
                    autoTextSetter.LoadText(0, nGWordErrorTextFileName);
                }
                break;
        }

        // Clearing the code before opening the pop-up makes each error show once instead of on
        // every frame.
        if (inputErrorInfo != InputErrorInfo.None)
        {
            ResetInputErrorInfo();
            if (errorPopUp != null)
            {
                errorPopUp.Open();
            }
        }

        if( mUpdateFlag )
        {
            if( nameText.text != Singleton<GameManager>.Instance.PlayerData.Name )
            {
                nameText.text = Singleton<GameManager>.Instance.PlayerData.Name;
            }
        }

        if (this.keyboard != null)
        {
            // done stays true after the keyboard closes, so keyboardOpenFlg is lowered below to
            // handle each keyboard session's result only once.
            if (this.keyboard.done && keyboardOpenFlg)
            {
                Singleton<DebugManager>.Instance.DebugLog("this.keyboard.done 判定がtrue");
                inputtedName = this.keyboard.text;
                // A true result means the text was rejected and inputErrorInfo now names the
                // reason. The buffer then reverts to the stored name, and PlayerData is left
                // unchanged.
                if (WordChack(inputtedName, ref inputErrorInfo))
                {
                    inputtedName = Singleton<GameManager>.Instance.PlayerData.Name;
                }
                else
                {
                    // Accepted text is cut to its length limit before it reaches the label and
                    // PlayerData. Both arguments are the same string here.
                    inputtedName = RemoveOutLength(inputtedName, inputtedName);
                    nameText.text = inputtedName;
                    Singleton<GameManager>.Instance.PlayerData.Name = nameText.text;
                }
                keyboardOpenFlg = false;
            }
        }
    }

    public void SetUpDateFlag(bool valFlag)
    {
        mUpdateFlag = valFlag;
    }

    /// <summary>
    /// Runs the checks in order and stops at the first failure, returning true and setting
    /// inputErrorInfo. False means every check passed, and inputErrorInfo is left as it was.
    /// Example: "a b" passes the two-character minimum but fails the space check, giving
    /// SpaceError.
    /// </summary>
    public static bool WordChack(string word, ref InputErrorInfo inputErrorInfo)
    {
        if (IsLengthCheck(word))
        {
            inputErrorInfo = InputErrorInfo.LengthError;
            return true;
        }
        if (IsSpace(word))
        {
            inputErrorInfo = InputErrorInfo.SpaceError;
            return true;
        }
        if (IsHalfKatakana(word))
        {
            inputErrorInfo = InputErrorInfo.HalfKatakana;
            return true;
        }
        // Hiragana, full-width katakana and kanji are also rejected here. They are reported with
        // the same HalfKatakana code, so Update shows the same message file for them.
        if (IsHiragana(word) || IsFullwidthKatakana(word) || IsKanji(word))
        {
            inputErrorInfo = InputErrorInfo.HalfKatakana;
            return true;
        }
        if (IsNGWord(word))
        {
            inputErrorInfo = InputErrorInfo.NGWord;
            return true;
        }
        return false;
    }

    // 文字数が最小文字数の２文字未満か判定する関数
    // 入力された文字数が最小文字数未満の場合trueを返す
    // それ以外はfalse
    public static bool IsLengthCheck(string word)
    {
        int MinLength = 2;
        // An empty string has length 0 and so reports LengthError.
        if (word.Length < MinLength)
        {
            Singleton<DebugManager>.Instance.DebugLog("最小の文字数未満になっている");
            Singleton<DebugManager>.Instance.DebugLog("現在の文字数 : " + word.Length);
            Singleton<DebugManager>.Instance.DebugLog("最小の文字数 : " + MinLength);
            return true;
        }
        return false;
    }

    // 半角、全角スペースが含まれているか判定する関数
    // 含まれているならtrue
    // 含まれてなければfalse
    public static bool IsSpace(string word)
    {
        // 半角
        if (word.IndexOf(' ') >= 0)
        {
            Singleton<DebugManager>.Instance.DebugLog("半角スペースが含まれている");
            return true;
        }

        // 全角
        if (word.IndexOf("\u3000") >= 0)
        {
            Singleton<DebugManager>.Instance.DebugLog("全角スペースが含まれている");
            return true;
        }
        return false;
    }

    // 半角カナ
    // 65381 〜 65439
    public static bool IsHalfKatakana(string word)
    {
        for (int index = 0; index < word.Length; ++index)
        {
            if (65381 <= word[index] && word[index] <= 65439)
            {
                Singleton<DebugManager>.Instance.DebugLog("半角カタカナが含まれている");
                return true;
            }
        }
        return false;
    }

    // NGワードが含まれていないか判定する関数
    // 含まれていたらtrue
    // 含まれていなかったらfalse
    // 両言語を判定
    public static bool IsNGWord(string word)
    {
        // 日本語
        for (int index = 0; index < NGWord.Japanese.Length; ++index)
        {
            // Japanese entries use IndexOf(string) with its default culture-sensitive comparison,
            // while the English loop below uses an ordinal, case-insensitive search. Any substring
            // match counts, not only whole words.
            if (word.IndexOf(NGWord.Japanese[index]) >= 0)
            {
                Singleton<DebugManager>.Instance.DebugLog("NGワードが含まれている（日本語）");
                Singleton<DebugManager>.Instance.DebugLog("NGワード : " + NGWord.Japanese[index]);
                return true;
            }
        }

        // 英語
        for (int index = 0; index < NGWord.English.Length; ++index)
        {
            // 大文字、小文字を区別しない
            if (word.IndexOf(NGWord.English[index], System.StringComparison.OrdinalIgnoreCase) >= 0)
            {
                Singleton<DebugManager>.Instance.DebugLog("NGワードが含まれている（英語）");
                Singleton<DebugManager>.Instance.DebugLog("NGワード : " + NGWord.English[index]);
                return true;
            }
        }
        return false;
    }

    // 全角判定
    // ひらがなか
    // 12353 〜 12447
    // 12540
    // 12448
    public static bool IsHiragana(string word)
    {
        for (int index = 0; index < word.Length; ++index)
        {
            if ((12353 <= word[index] && word[index] <= 12447) ||
                 word[index] == 12540 || word[index] == 12448)
                return true;
        }
        return false;
    }

    // カタカナか
    // 12448 〜 12543
    // 12784 〜 12799
    // 12441 〜 12444
    public static bool IsFullwidthKatakana(string word)
    {
        for (int index = 0; index < word.Length; ++index)
        {
            if ((12448 <= word[index] && word[index] <= 12543) ||
                (12784 <= word[index] && word[index] <= 12799) ||
                 12441 <= word[index] && word[index] <= 12444)
                return true;
        }
        return false;
    }

    // 漢字か
    // 19968 〜 40911
    // 63744 〜 64255
    // 13312 〜 19903
    public static bool IsKanji(string word)
    {
        for (int index = 0; index < word.Length; ++index)
        {
            if ((19968 <= word[index] && word[index] <= 40911) ||
                (63744 <= word[index] && word[index] <= 64255) ||
                (13312 <= word[index] && word[index] <= 19903))
                return true;
        }
        return false;
    }

    // 全角アルファベットか
    // 65313 〜 65338
    public static bool IsFullAlphabet(string word)
    {
        for (int index = 0; index < word.Length; ++index)
        {
            if (65313 <= word[index] && word[index] <= 65338)
                return true;
        }
        return false;
    }

    // 全角数字か
    // 65296 〜 65305
    public static bool IsFullNumber(string word)
    {
        for (int index = 0; index < word.Length; ++index)
        {
            if (65296 <= word[index] && word[index] <= 65305)
                return true;
        }
        return false;
    }

    // 全角か
    public static bool IsFullwidth(string word)
    {
        // Returns true if any single character falls in one of the five ranges, so one full-width
        // character in an otherwise half-width name is enough.
        if (IsHiragana(word)) return true;
        if (IsFullwidthKatakana(word)) return true;
        if (IsKanji(word)) return true;
        if (IsFullAlphabet(word)) return true;
        if (IsFullNumber(word)) return true;
        return false;
    }

    // 制限外を省く
    public static string RemoveOutLength(string word, string inputtedName)
    {
        // The limit is 10 characters, or 6 when any full-width character is present, and
        // String.Remove(MaxLength) keeps the first MaxLength characters. Example: "abcdefghijkl"
        // (12 half-width characters) becomes "abcdefghij", and seven full-width letters are cut to
        // six.
        int AllHalfSize = 10;
        int DontHalfSize = 6;
        string returnString = word;
        int MaxLength = AllHalfSize;
        if (IsFullwidth(word))
        {
            MaxLength = DontHalfSize;
        }
        // The length tested is that of inputtedName, while the cut is made on word. Update passes
        // the same string for both.
        if (inputtedName.Length > MaxLength) 
        {
            returnString = word.Remove(MaxLength);
        }
        return returnString;
    }

}
