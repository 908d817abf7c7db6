/*
 * Draws an integer or fixed-point value across a row of tk2dSprite digit images, one sprite per
 * decimal place, most significant first. SetNum and SetLineNum split the value by repeated
 * division starting at mDivisionBase, name each sprite as a font prefix plus the digit, hide
 * leading zeros unless the layout is ZeroAligned, then shift the digits left or recentre them
 * depending on align. The font prefix comes from CalcRunkUpFontName, which reads nowNum, so the
 * setters store the value before choosing it. mDispNum keeps the last value so SetActive can
 * re-hide the same leading places later.
 */
using UnityEngine;

public class NumberCounter : MonoBehaviour
{
    /// <summary>
    /// 配置タイプ
    /// </summary>
    public enum Type
    {
        RightAligned,	//!< 右寄せ
        LeftAligned,	//!< 左寄せ
        CenterAligned,	//!< 中央寄せ
        /// <summary>
        /// With this layout the digit pass never changes sprite visibility, so every sprite keeps
        /// its current active state and leading zeros are drawn as "0" images.
        /// </summary>
        ZeroAligned,	//!< 指定桁寄せ
        Num
    }

    /// <summary>
    /// One font tier: spriteName is the digit prefix used once the shown value reaches rankNum.
    /// </summary>
    [System.Serializable]
    private class RankUpChangeFontName
    {
        [SerializeField]
        public string spriteName;
        [SerializeField]
        public int rankNum;
    }

    [SerializeField]
    private string baseSpriteName;                  // ベースのファイル名
    /// <summary>
    /// Prefix that the digit is appended to, for example a prefix plus 7 for the digit seven;
    /// recomputed on every set call.
    /// </summary>
    private string nowSpriteName;                   // 今のファイル名
    private int nowNum;                             // 現在の値

    [SerializeField]
    private RankUpChangeFontName[] rankUpChangeFontName;             // ランクが上がったら名前を変更

    [SerializeField]
    private tk2dSprite[] numbers;                   // 数字の表示に使う画像
    [SerializeField]
    private int decimalPoint;                       // 小数点の使用の有無

    [SerializeField]
    private Type align;                             // 配置タイプ

    /// <summary>
    /// 割る回数
    /// </summary>
    private int mDivisionBase;
    /// <summary>
    /// 表示された数字
    /// </summary>
    private int mDispNum;		

    /// <summary>
    /// Computes mDivisionBase up front; the public setters also recompute it while it is still 0,
    /// in case they run before Awake.
    /// </summary>
    private void Awake()
    {
        // 割る回数計算
        CalcDivision();
    }

    /// <summary>
    /// 数値設定(小数点有)
    /// </summary>
    /// <param name="num">数値</param>
    public void SetNum(float num)
    {
        // 表示文字数
        int digit = 1;

        // 指定した小数点以下を表示できるように設定
        for (int i = 0; i < decimalPoint; ++i)
        {
            digit *= 10;
        }

        // The cast truncates toward zero, so with decimalPoint 2 a value of 1.239 becomes 123.
        SetNum((int)(num * digit));
    }

    /// <summary>
    /// 数値設定(小数点無)
    /// </summary>
    /// <param name="num">数値</param>
    public void SetNum(int num)
    {
        // 割る回数が0の場合は計算し直し
        if (mDivisionBase == 0)
        {
            CalcDivision();
        }

        mDispNum = num;
        nowNum = num;

        CalcRunkUpFontName();

        int div = mDivisionBase;

        // 指定桁数の数字のスプライトを有効化
        foreach (tk2dSprite sprite in numbers)
        {
            // Digit for this place. With 3 sprites and 42: div 100 gives 0 with remainder 42, div
            // 10 gives 4 with remainder 2, div 1 gives 2.
            int id = num == 0 ? 0 : num / div;

            // 数字のスプライトを設定
            sprite.SetSprite(nowSpriteName + id);

            // 次の桁数に
            num = num == 0 ? 0 : num % div;

            // 指定桁数寄せでないなら数表示設定を行う
            if (align != Type.ZeroAligned)
            {
                // Hides a place only when the whole value is below it and it is not the ones
                // place, so 42 in three slots hides the hundreds sprite, and 0 still shows a
                // single "0".
                if (id == 0 && mDispNum < div && div >= 10)
                {
                    // 表示しない
                    sprite.gameObject.SetActive(false);
                    sprite.gameObject.GetComponent<Renderer>().enabled = false;

                }
                else
                {
                    // 表示する
                    sprite.gameObject.SetActive(true);
                    sprite.gameObject.GetComponent<Renderer>().enabled = true;
                }
            }

            div /= 10;
        }

        // 左寄せの場合は表示をずらす
        if (align == Type.LeftAligned)
        {
            // Index i of the first visible sprite equals the number of hidden leading places;
            // every sprite id is moved i slots left and the last i slots are hidden. For 42 in
            // three slots, i is 1: slot 0 shows 4, slot 1 shows 2 and slot 2 is hidden.
            for (int i = 0; i < numbers.Length; ++i)
            {
                if (numbers[i].gameObject.activeSelf)
                {
                    // 1桁目なら表示をずらさず抜ける
                    if (i == 0)
                    {
                        break;
                    }

                    // nullでなく、最後の配列が入っていれば空に設定
                    for (int j = 0; j < numbers.Length; ++j)
                    {
                        if (j + i < numbers.Length)
                        {
                            numbers[j].gameObject.SetActive(true);
                            numbers[j].gameObject.GetComponent<Renderer>().enabled = true;
                            // Slots are filled in ascending order, so the source slot j + i is
                            // always read before it gets overwritten.
                            numbers[j].SetSprite(numbers[j + i].spriteId);
                        }
                        else
                        {
                            numbers[j].gameObject.SetActive(false);
                            numbers[j].gameObject.GetComponent<Renderer>().enabled = false;
                        }
                    }

                    break;
                }
            }
        }

        // アクティブ数、総合座標、オフセット値、表示中最大幅
        int active = 0;
        // Centring uses the mean local position of all sprites as the centre and the widest
        // visible sprite as a uniform step. With 2 visible sprites 10 units wide, offset is -10 +
        // 5 = -5, so they land at -5 and +5 around the centre and hidden sprites are parked on it.
        // The moved positions average back to the same centre, so repeated calls do not drift.
        Vector3 allPos = Vector3.zero;
        float offset = 0f;
        float dopos = 0f;
        float maxSize = 0f;

        // 中央寄せの場合
        if (align == Type.CenterAligned)
        {
            // 総合座標を取得
            foreach (tk2dSprite sprite in numbers)
            {
                if (sprite.gameObject.activeSelf == true)
                {
                    ++active;

                    if (maxSize < sprite.GetBounds().size.x)
                    {
                        maxSize = sprite.GetBounds().size.x;
                    }
                }

                allPos += sprite.transform.localPosition;
            }

            if (active >= 0)
            {
                // 平均座標を算出し、中央座標を求める
                allPos /= numbers.Length;
            }

            offset = -(maxSize / 2 * active) + maxSize / 2;
            dopos = maxSize;

            int dispCnt = 0;
            // 中央寄せのオフセットをずらす
            for (int i = 0; i < numbers.Length; ++i)
            {
                if (numbers[i].gameObject.activeSelf)
                {
                    Vector3 tmp = allPos;
                    tmp.x += offset + dopos * dispCnt;
                    numbers[i].transform.localPosition = tmp;

                    ++dispCnt;
                }
                else
                {
                    numbers[i].transform.localPosition = allPos;
                }
            }
        }
    }

    /// <summary>
    /// Same as SetNum(int), except the first sprite is first shown for values of 100 or more and
    /// hidden below that. The digit pass overrides this for every layout except ZeroAligned, where
    /// it is the only visibility change that sprite gets.
    /// </summary>
    public void SetLineNum(int num)
    {
        if (num >= 100)
        {
            numbers[0].gameObject.SetActive(true);
        }
        else
        {
            numbers[0].gameObject.SetActive(false);
        }

        // 割る回数が0の場合は計算し直し
        if (mDivisionBase == 0)
        {
            CalcDivision();
        }

        mDispNum = num;
        nowNum = num;

        CalcRunkUpFontName();

        int div = mDivisionBase;

        // 指定桁数の数字のスプライトを有効化
        foreach (tk2dSprite sprite in numbers)
        {
            int id = num == 0 ? 0 : num / div;

            // 数字のスプライトを設定
            sprite.SetSprite(nowSpriteName + id);

            // 次の桁数に
            num = num == 0 ? 0 : num % div;

            // 指定桁数寄せでないなら数表示設定を行う
            if (align != Type.ZeroAligned)
            {
                if (id == 0 && mDispNum < div && div >= 10)
                {
                    // 表示しない
                    sprite.gameObject.SetActive(false);
                    sprite.gameObject.GetComponent<Renderer>().enabled = false;

                }
                else
                {
                    // 表示する
                    sprite.gameObject.SetActive(true);
                    sprite.gameObject.GetComponent<Renderer>().enabled = true;
                }
            }

            div /= 10;
        }

        // 左寄せの場合は表示をずらす
        if (align == Type.LeftAligned)
        {
            for (int i = 0; i < numbers.Length; ++i)
            {
                if (numbers[i].gameObject.activeSelf)
                {
                    // 1桁目なら表示をずらさず抜ける
                    if (i == 0)
                    {
                        break;
                    }

                    // nullでなく、最後の配列が入っていれば空に設定
                    for (int j = 0; j < numbers.Length; ++j)
                    {
                        if (j + i < numbers.Length)
                        {
                            numbers[j].gameObject.SetActive(true);
                            numbers[j].gameObject.GetComponent<Renderer>().enabled = true;
                            numbers[j].SetSprite(numbers[j + i].spriteId);
                        }
                        else
                        {
                            numbers[j].gameObject.SetActive(false);
                            numbers[j].gameObject.GetComponent<Renderer>().enabled = false;
                        }
                    }

                    break;
                }
            }
        }

        // アクティブ数、総合座標、オフセット値、表示中最大幅
        int active = 0;
        Vector3 allPos = Vector3.zero;
        float offset = 0f;
        float dopos = 0f;
        float maxSize = 0f;

        // 中央寄せの場合
        if (align == Type.CenterAligned)
        {
            // 総合座標を取得
            foreach (tk2dSprite sprite in numbers)
            {
                if (sprite.gameObject.activeSelf == true)
                {
                    ++active;

                    if (maxSize < sprite.GetBounds().size.x)
                    {
                        maxSize = sprite.GetBounds().size.x;
                    }
                }

                allPos += sprite.transform.localPosition;
            }

            if (active >= 0)
            {
                // 平均座標を算出し、中央座標を求める
                allPos /= numbers.Length;
            }

            offset = -(maxSize / 2 * active) + maxSize / 2;
            dopos = maxSize;

            int dispCnt = 0;
            // 中央寄せのオフセットをずらす
            for (int i = 0; i < numbers.Length; ++i)
            {
                if (numbers[i].gameObject.activeSelf)
                {
                    Vector3 tmp = allPos;
                    tmp.x += offset + dopos * dispCnt;
                    numbers[i].transform.localPosition = tmp;

                    ++dispCnt;
                }
                else
                {
                    numbers[i].transform.localPosition = allPos;
                }
            }
        }
    }

    /// <summary>
    /// Starts from the first entry's name, then each entry whose rankNum is at most nowNum
    /// overwrites it, so the last qualifying entry in array order wins. If the entries are sorted
    /// by ascending rankNum, this is the highest tier reached. If nothing qualifies the first
    /// entry's name stays, and with no entries the base name is used.
    /// </summary>
    public void CalcRunkUpFontName()
    {
        if (rankUpChangeFontName != null && rankUpChangeFontName.Length > 0)
        {
            nowSpriteName = rankUpChangeFontName[0].spriteName;

            foreach(RankUpChangeFontName font in rankUpChangeFontName)
            {
                if(font.rankNum <= nowNum)
                {
                    nowSpriteName = font.spriteName;
                }
            }
        }
        else
        {
            nowSpriteName = baseSpriteName;
        }
    }

    /// <summary>
    /// 無限画像の設定
    /// </summary>
    public void SetInfinity()
    {
        // Refreshes nowSpriteName from the previous nowNum, although the image below is built from
        // baseSpriteName.
        CalcRunkUpFontName();

        // 指定桁数の数字のスプライトを無効化
        foreach (tk2dSprite sprite in numbers)
        {
            sprite.gameObject.SetActive(false);
        }

        // 1桁目のスプライトを有効化
        numbers[0].gameObject.GetComponent<Renderer>().enabled = true;
        numbers[0].gameObject.SetActive(true);
        // Only the first slot stays visible. Its renderer is re-enabled above because a number
        // setter may have turned it off.
        numbers[0].SetSprite(baseSpriteName + "mugen");
    }

    /// <summary>
    /// Shows the given sprite name alone in the first slot and hides the rest. mDispNum is not
    /// changed, so a later SetActive still uses the last number's digit count.
    /// </summary>
    public void SetSpecial(string spriteName)
    {
        CalcRunkUpFontName();

        // 指定桁数の数字のスプライトを無効化
        foreach (tk2dSprite sprite in numbers)
        {
            sprite.gameObject.SetActive(false);
        }

        // 1桁目のスプライトを有効化
        numbers[0].gameObject.GetComponent<Renderer>().enabled = true;
        numbers[0].gameObject.SetActive(true);
        numbers[0].SetSprite(spriteName);
    }

    /// <summary>
    /// 表示状態を変更する
    /// </summary>
    /// <param name="active"></param>
    public void SetActive(bool active)
    {
        // 割る回数が0の場合は計算し直し
        if (mDivisionBase == 0)
        {
            CalcDivision();
        }

        int div = mDivisionBase;
        // 指定桁数の数字のスプライトを有効化
        foreach (tk2dSprite sprite in numbers)
        {
            // Applies the requested state to every sprite, then, except for ZeroAligned, hides the
            // places above mDispNum again using the same place-value test as the setters. Renderer
            // enable flags are left as they are.
            sprite.gameObject.SetActive(active);

            if (align != Type.ZeroAligned)
            {
                if (mDispNum < div && div >= 10)
                {
                    sprite.gameObject.SetActive(false);
                }
            }

            div /= 10;
        }
    }

    /// <summary>
    /// 割る回数の計算
    /// </summary>
	private void CalcDivision()
	{
		// Place value of the first sprite, 10 to the power of numbers.Length - 1; 4 sprites give
		// 1000, and a single sprite gives 1.
		mDivisionBase = 1;
		for( int i = 0; i < (numbers.Length-1); ++i )
		{
			mDivisionBase *= 10;
		}
	}

    /// <summary>
    /// Changing the base name does not redraw anything. It is used on the next CalcRunkUpFontName
    /// when no tiers are configured, and on the next SetInfinity.
    /// </summary>
    public string BaseSpriteName
    {
        get
        {
            return baseSpriteName;
        }
        set
        {
            baseSpriteName = value;
        }
    }
}
