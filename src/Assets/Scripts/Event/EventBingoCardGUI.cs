/*
 * Draws the event bingo card from GameManager's per-cell bingo types and hole flags, and can
 * generate a fresh random card. DrawBingoCard runs on every OnEnable. It splits each cell's
 * BingoType into a fish number (value / 3) and a size tier (value % 3), then shows and counts each
 * line whose three cells are all holed. CreateRandomBingoCard chooses nine fish types, gives each
 * cell a size while steering three counters, clears every hole flag and saves through GameManager.
 * m_FishTypeList is scratch space for one generation and is emptied before that method returns.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// イベントビンゴカードGUI
/// </summary>
public class EventBingoCardGUI : MonoBehaviour {

    /// <summary>
    /// Three consecutive values per fish in Small, Middle, Big order. CreateRandomBingoCard
    /// computes values as fish type times 3 plus tier, so this order must line up with
    /// FishManager.FishType.
    /// </summary>
    public enum BingoType
    {
        LargeMouthBass_Small = 0,
        LargeMouthBass_Middle,
        LargeMouthBass_Big,

        SmallMouthBass_Small,
        SmallMouthBass_Middle,
        SmallMouthBass_Big,

        BlueGill_Small,
        BlueGill_Middle,
        BlueGill_Big,

        Catfish_Small,
        Catfish_Middle,
        Catfish_Big,

        Crappie_Small,
        Crappie_Middle,
        Crappie_Big,

        StripedBass_Small,
        StripedBass_Middle,
        StripedBass_Big,

        RainbowTrout_Small,
        RainbowTrout_Middle,
        RainbowTrout_Big,

        Carp_Small,     
        Carp_Middle,    
        Carp_Big,      

        Pike_Small,
        Pike_Middle,
        Pike_Big,       

        Tilapia_Small,  
        Tilapia_Middle, 
        Tilapia_Big,    

        Walleye_Small,
        Walleye_Middle,
        Walleye_Big, 

        Snakehead_Small,
        Snakehead_Middle,
        Snakehead_Big   
        
    };

    const int BigSizeNum = 3;
    /// <summary>
    /// Caps of 3 applied to middleCount and bigCount when CreateRandomBingoCard rebalances sizes.
    /// </summary>
    const int MiddleSizeNum = 3;
    const int AllSizeNum = 3;

    /// <summary>
    /// All cell arrays are indexed by card cell, 0 to BingoMax - 1.
    /// </summary>
    [SerializeField] private GameObject[] m_FishAndSizeDesignation;
    [SerializeField] private tk2dSprite[] m_FishAndSizeDesignationIcon;
    [SerializeField] private tk2dSprite[] m_FishAndSizeDesignationSizeOverIcon;
    [SerializeField] private AutoTextSetter[] m_FishAndSizeDesignationAutoText;

    [SerializeField] private GameObject[] m_FishDesignation;
    [SerializeField] private tk2dSprite[] m_FishDesignationIcon;
    [SerializeField] private AutoTextSetter[] m_FishDesignationAutoText;

    [SerializeField] private tk2dSprite[] m_BingoFrame;
    
    [SerializeField] private tk2dSprite m_BingoLineNum;
    [SerializeField] private GameObject[] m_BingoLine;

    /// <summary>
    /// Holds the fish chosen for each cell during CreateRandomBingoCard; cell i reads entry i.
    /// </summary>
    private List<FishManager.FishType> m_FishTypeList = new List<FishManager.FishType>();

	// Use this for initialization
	void Awake () 
    {
	    
	}
	// Use this for initialization
	void Start () 
    {
	    
	}

    void OnEnable()
    {
        DrawBingoCard();
    }

    void DrawBingoCard()
    {
        // 初期化
        for (int i = 0; i < Bass3Define.BingoMax; ++i)
        {
            // 画像部分
            m_FishAndSizeDesignation[i].SetActive(false);
            m_FishDesignation[i].SetActive(false);
        }

        for (int i = 0; i < Bass3Define.BingoLineMax; ++i)
        {
            m_BingoLine[i].SetActive(false);
        }

        for (int i = 0; i < Bass3Define.BingoMax; i++)
        {
            // For example, type 7 gives fish number 2 and tier 1, showing "fish_icon_02" with the
            // middle size overlay.
            int fishNumber = ((int)Singleton<GameManager>.Instance.getBingoType(i) / 3);
            // Size overlays use "jp" sprites for Japanese and "en" for every other language.
            string path = (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)? "jp":"en";

            // Tier 0 uses the fish-only layout with no size overlay.
            if ((int)Singleton<GameManager>.Instance.getBingoType(i) % 3 == 0)
            {
                m_FishDesignation[i].SetActive(true);
                m_FishDesignationIcon[i].SetSprite("fish_icon_" + fishNumber.ToString("D2"));
                m_FishDesignationAutoText[i].setTextFileName("common/fish_name_" + fishNumber.ToString("D2"));
            }
            else if ((int)Singleton<GameManager>.Instance.getBingoType(i) % 3 == 1)
            {
                m_FishAndSizeDesignation[i].SetActive(true);
                m_FishAndSizeDesignationIcon[i].SetSprite("fish_icon_" + fishNumber.ToString("D2"));
                m_FishAndSizeDesignationSizeOverIcon[i].SetSprite("bingo_size_middle_" + path);
                m_FishAndSizeDesignationAutoText[i].setTextFileName("common/fish_name_" + fishNumber.ToString("D2"));
            }
            else if ((int)Singleton<GameManager>.Instance.getBingoType(i) % 3 == 2)
            {
                m_FishAndSizeDesignation[i].SetActive(true);
                m_FishAndSizeDesignationIcon[i].SetSprite("fish_icon_" + fishNumber.ToString("D2"));
                m_FishAndSizeDesignationSizeOverIcon[i].SetSprite("bingo_size_big_" + path);
                m_FishAndSizeDesignationAutoText[i].setTextFileName("common/fish_name_" + fishNumber.ToString("D2"));
            }

            //穴が開いているならスプライト画像変える
            if (Singleton<GameManager>.Instance.getHoleBingo(i))
            {
                // Holed cells get the "_hole" frame variant.
                m_BingoFrame[i].SetSprite("bingo_frame01_hole");
            }
            else
            {
                m_BingoFrame[i].SetSprite("bingo_frame01");
            }
        }

        //ライン判定
        int bingoLineNum = 0;

        //ビンゴしている数を数える
        for (int i = 0; i < Bass3Define.BingoLineMax; ++i)
        {
            // Each row of BingoLineIndex lists three cell indexes; a line counts only when all
            // three are holed.
            if (Singleton<GameManager>.Instance.getHoleBingo(Bass3Define.BingoLineIndex[i, 0]) &&
                Singleton<GameManager>.Instance.getHoleBingo(Bass3Define.BingoLineIndex[i, 1]) &&
                Singleton<GameManager>.Instance.getHoleBingo(Bass3Define.BingoLineIndex[i, 2]))
            {
                //線を追加する
                m_BingoLine[i].SetActive(true);
                //線の本数を増やす
                ++bingoLineNum;
            }
        }

        // ビンゴ本数数字
        m_BingoLineNum.SetSprite("num_b_" + bingoLineNum.ToString());
    }


    public void CreateRandomBingoCard()
    {
        // Random.Range with int bounds excludes the maximum, so this is 0 to 8. It is the list
        // position where LargeMouthBass is inserted.
        int nonSameCharNum = UnityEngine.Random.Range(0, 9);
        //まず使用する魚を決める
        for (int i = 0; i < 99999; ++i)
        {
            // Draws fish types 1 to 11.
            FishManager.FishType fishType = (FishManager.FishType)UnityEngine.Random.Range(1, 12);
            bool isSame = true;

            //過去のデータと照らし合わせて同じデータであるならfalse
            for (int j = 0; j < m_FishTypeList.Count; ++j)
            {
                if (fishType == m_FishTypeList[j])
                {
                    isSame = false;
                    break;
                }
            }
            //isSameがtrueである場合、既存の項目にある値とは異なる
            if (nonSameCharNum == m_FishTypeList.Count)
            {
                m_FishTypeList.Add(FishManager.FishType.LargeMouthBass);
            }
            else if (isSame)
            {
                m_FishTypeList.Add(fishType);
            }
            //一つでもMAXに達したらループを抜ける
            if (m_FishTypeList.Count == 9)
            {
                break;
            }
        }

        int smallCount = 0;
        int middleCount = 0;
        int bigCount = 0;

        //大きさも決める
        for (int i = 0; i < Bass3Define.BingoMax; ++i)
        {
            BingoType bingoSize;

            //ラージマウスバスは必ずBig
            if ((int)m_FishTypeList[i] == (int)FishManager.FishType.LargeMouthBass)
            {
                bingoSize = BingoType.LargeMouthBass_Big;
            }
            else
            {
                //大きさをランダムに決定する
                bingoSize = (BingoType)UnityEngine.Random.Range((int)(m_FishTypeList[i]) * 3, (int)(m_FishTypeList[i]) * 3 + 3);
            }

            //大きさのインデックス
            int sizeId = (int)bingoSize - (int)m_FishTypeList[i] * 3;

            // An offset-2 draw increments smallCount. From the third such draw it moves down one
            // tier while middleCount is under 3, otherwise down two while bigCount is under 3.
            if (sizeId == 2)
            {
                //大きくないのにBigを引いた場合
                if ((int)m_FishTypeList[i] != (int)(FishManager.FishType.LargeMouthBass))
                {
                    smallCount++;

                    if (smallCount > 2)
                    {
                        if (middleCount < MiddleSizeNum)
                        {
                            bingoSize = bingoSize - 1;
                            middleCount++;
                        }
                        else if (bigCount < AllSizeNum)
                        {
                            bingoSize = bingoSize - 2;
                            bigCount++;
                        }
                    }
                }
            }
            else if (sizeId == 1)
            {
                middleCount++;

                if (middleCount > MiddleSizeNum)
                {
                    if (smallCount < 2)
                    {
                        bingoSize = bingoSize + 1;
                        smallCount++;
                    }
                    else if (bigCount < AllSizeNum)
                    {
                        bingoSize = bingoSize - 1;
                        bigCount++;
                    }
                }
            }
            else
            {
                bigCount++;

                if (bigCount > AllSizeNum)
                {
                    if (smallCount < 2)
                    {
                        bingoSize = bingoSize + 2;
                        smallCount++;
                    }
                    else if (middleCount < AllSizeNum)
                    {
                        bingoSize = bingoSize + 1;
                        middleCount++;
                    }
                }
            }

            Singleton<GameManager>.Instance.setBingoType(i, bingoSize);
        }

        // Every cell starts un-holed, both the saved flag and the temporary one.
        for (int i = 0; i < Bass3Define.BingoMax; ++i)
        {
            //穴を見えないようにする
            Singleton<GameManager>.Instance.setHoleBingo(i, false);
            Singleton<GameManager>.Instance.setTempIsBingoHole(i, false);
        }

        //データ保存
        m_FishTypeList.Clear();
        // Clearing first lets the next card start from an empty list; Save then persists the new
        // types and cleared holes.
        Singleton<GameManager>.Instance.Save();
    }

    void Update()
    {

    }


    private void CloseBingoGUI()
    {
        // Closing only deactivates the object; OnEnable redraws the card the next time it is
        // shown.
        gameObject.SetActive(false);
    }

}
