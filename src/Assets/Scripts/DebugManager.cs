/*
 * Draws an IMGUI debug panel and passes logging through the settings held in a serialized
 * DebugParams object. Each OnGUI pass scales a 960×640 layout to the current screen and shows a
 * Debug toggle. While that toggle is on, a column of cheat buttons edits GameManager player data,
 * sends tournament and profile data through NCMBEventManager, and flips language, ad and
 * DebugParams flags, each button gated by its own DebugParams switch. In the Game scene a second
 * toggle opens a fishing panel whose public flags and Time.timeScale changes are the state other
 * code can read. The logging helpers forward to Unity's Debug calls only when IsDebugLogMode is
 * set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Purchasing;

/// <summary>
/// デバッグ関連のクラス
/// </summary>
public class DebugManager : Singleton<DebugManager>
{
    /// <summary>
    /// Inspector-assigned settings object; every gate in this class reads it through the singleton
    /// instance, so it must be assigned before Start or OnGUI runs.
    /// </summary>
    [SerializeField]
    DebugParams debugParams;
    /// <summary>
    /// Fish size picked by the size cycler button; public so other code can read it. It starts at
    /// None and the button steps it forward, wrapping back to None.
    /// </summary>
    public SchoolChild.SizeType debugSizeType = SchoolChild.SizeType.None;

    private bool debugParams_DebugBlurSimulation;

    // 広告表示テキスト
    string debugadDispString = "Disp = false";

    /// <summary>
    /// Shows the main cheat column while true. Once set, the column keeps drawing even if
    /// IsDebugMode is later turned off, because the check below looks only at this flag.
    /// </summary>
    private bool debugButtonFlag = false;
    /// <summary>
    /// Shows the fishing panel. It can only be switched on in the Game scene, but the panel checks
    /// only this flag, so it stays visible after a scene change until cancelled.
    /// </summary>
    private bool debugButtonFishingFlag = false;
    /// <summary>
    /// Public toggles flipped by the fishing panel buttons; each button inverts its flag on every
    /// click.
    /// </summary>
    public bool debugBoatSpdUp = false;
    public bool debugReelParfect = false;
    public bool debugHookGaugeStop = false;
    public bool debugMugenTimer = false;
    public bool debugTimeUp = false;
    /// <summary>
    /// Button captions. The three above and the fishing-point caption are overwritten on each
    /// toggle so the text follows the current flag state; the rest stay fixed.
    /// </summary>
    private string debugReelParfectString = "Parfect";
    private string debugHookGaugeStopString = "HookStop";
    private string debugMugenTimerString = "TimeStop";
    private string debugSendTournamentDummyData = "トーナメント0";
    private string debugSendTournamentDummyDataNext = "トーナメント1";
    private string debugSendProfileDummyDataNext = "プロフィール";
    private string debugAllFishingPointActive = "AllFishPointActive_false";
    private string debugFishingPointRenge_Plus = "FishingPointRenge_Plus";
    private string debugFishingPointRenge_Minus = "FishingPointRenge_Minus";
    private string debugFishingPointRenge_Reset = "debugFishingPointRenge_Reset";
    private string debugBonusDay = "ボーナス-1日" + "\n";
    private string LanguageChange = "言語:";
    private string debugGameSpeedString = "GameSpeed";
    /// <summary>
    /// Inverted on each press of the game-speed button, together with a Time.timeScale change; see
    /// the handler below for the order.
    /// </summary>
    public bool debugGameSpeed = false;
    private string debugSendTournamentNpcData = "トーナメント用NPCデータ送信";

    private string debugInterstitialButtou = "Interstitialデバッグ用ボタン";
    private string debugAdmobIDFlag = "AdmobID flag = ";
    private string debugBoundaryLine = "境界";

    /// <summary>
    /// Backing field exposed only through IsCreateNCMBEventManagerFlag; nothing in this class sets
    /// it.
    /// </summary>
    bool mIsCreateNCMBEventManagerFlag = false;

    public DebugParams DebugParams
    {
        get { return debugParams; }
    }

    void Start()
    {
        // Reads through the singleton rather than this, so the message comes from whichever
        // instance the Singleton base holds.
        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
        {
            Singleton<DebugManager>.Instance.DebugLog("デバッグモードが有効になっています。");
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// デバッグログを表示する
    /// </summary>
    /// <param name="str">ログの文章</param>
    public void DebugLog(object str)
    {
        // Logging is gated by IsDebugLogMode, not IsDebugMode, so logs can be silenced while the
        // debug panel stays available, or the other way round.
        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugLogMode)
        {
            Debug.Log(str);
        }
    }

    /// <summary>
    /// Same gate as DebugLog, forwarding to Debug.LogError.
    /// </summary>
    public void DebugLogError(object str)
    {
        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugLogMode)
        {
            Debug.LogError(str);
        }
    }

    /// <summary>
    /// スタートからディレクションに向かって線を引く。
    /// </summary>
    public void DebugDrawRay(Vector3 start, Vector3 dir, Color color)
    {
        // Debug.DrawRay draws only in the Scene view, and here only while IsDebugLogMode is set.
        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugLogMode)
        {
            Debug.DrawRay(start, dir, color);
        }
    }

    public void DebugAssert(bool condition, string message)
    {
        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugLogMode)
        {
        }
    }

    /// <summary>
    /// OnGUI関数
    /// </summary>
    void OnGUI()
    {
        //画面の縦横取得
        float displayScaleWidth = (float)Screen.width / 960.0f;
        // Ratios against a 960×640 reference layout; every Rect below multiplies its reference
        // position and size by these. For example, on a 1920×1280 screen both are 2, so a button
        // placed at x=60 is drawn at x=120.
        float displayScaleHeight = (float)Screen.height / 640.0f;


        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
        {
            if (Singleton<DebugManager>.Instance.DebugParams.IsDebugFpsDisp)
            {
                // Instant rate from the last frame only, with no averaging; a deltaTime of 0.016
                // shows as 62.50.
                float fps = 1f / Time.deltaTime;
                GUIStyleState style = new GUIStyleState();
                style.textColor = Color.cyan;
                GUIStyle fontStyle = new GUIStyle();
                fontStyle.normal = style;
                // The style is rebuilt on every OnGUI call, and only the text colour is set, so
                // the label uses GUIStyle's default font size.
                GUI.Label(new Rect(250 * displayScaleWidth, 0 * displayScaleHeight, 100 * displayScaleWidth, 100 * displayScaleHeight), "■FPS" + fps.ToString("f2"), fontStyle);

            }
        }

        // デバッグON/OFFボタン
        if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
        {
            // The two branches swap one button in the same rectangle. Because the flag changes
            // inside the first branch, the second check can also pass in the same pass, drawing
            // the cancel button right after the click.
            if (!debugButtonFlag)
            {
                if (GUI.Button(new Rect(0f * displayScaleWidth, 100 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "Debug"))
                {
                    debugButtonFlag = true;
                }
            }
            if (debugButtonFlag)
            {
                if (GUI.Button(new Rect(0f * displayScaleWidth, 100 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "DebugCancel"))
                {
                    debugButtonFlag = false;
                }
            }
        }

        if (debugButtonFlag)
        {
            // Each section below checks its own DebugParams switch, so DebugParams decides which
            // cheats appear once the column is open.
            if (Singleton<DebugManager>.Instance.DebugParams.IsDebugPlayerLvMode)
            {
                if (GUI.Button(new Rect(60f * displayScaleWidth, 150 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "PlLvUp"))
                {
                    // Level is kept within 1–99: the up button does nothing at 99 and the down
                    // button does nothing at 1.
                    if (Singleton<GameManager>.Instance.PlayerLV != 99)
                    {
                        Singleton<GameManager>.Instance.PlayerLV++;
                        // EXP is reset to the table value for the new level, then updateRank runs
                        // on the new level and EXP, so the rank matches the changed level.
                        Singleton<GameManager>.Instance.PlayerEXP = Singleton<GameManager>.Instance.getPlayerExpInfoTbl(Singleton<GameManager>.Instance.PlayerLV);
                        Singleton<GameManager>.Instance.updateRank();
                    }
                }

                if (GUI.Button(new Rect(60f * displayScaleWidth, 180 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "PlLvDown"))
                {
                    if (Singleton<GameManager>.Instance.PlayerLV != 1)
                    {
                        Singleton<GameManager>.Instance.PlayerLV--;
                        Singleton<GameManager>.Instance.PlayerEXP = Singleton<GameManager>.Instance.getPlayerExpInfoTbl(Singleton<GameManager>.Instance.PlayerLV);
                        Singleton<GameManager>.Instance.updateRank();
                    }
                }
                GUIStyleState style = new GUIStyleState();
                style.textColor = Color.black;
                GUIStyle fontStyle = new GUIStyle();
                fontStyle.normal = style;
                fontStyle.fontSize = 30;
                // The label is drawn after the buttons, so a click shows the new level in the same
                // pass.
                GUI.Label(new Rect(170 * displayScaleWidth, 165 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "LV" + Singleton<GameManager>.Instance.PlayerLV.ToString("D"), fontStyle);
            }

            if (Singleton<DebugManager>.Instance.DebugParams.IsDebugLureLvMode)
            {
                if (GUI.Button(new Rect(60f * displayScaleWidth, 220 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "AllLureLvUp"))
                {
                    // Steps lure indices 0–9 one level each, skipping any lure already at
                    // Bass3Define.LureLvMax. Lures at different levels stay at different levels.
                    for (int i = 0; i < 10; i++)
                    {
                        int iLv = Singleton<GameManager>.Instance.PlayerData.getLureLv(i);
                        if (iLv != Bass3Define.LureLvMax)
                        {
                            Singleton<GameManager>.Instance.PlayerData.setLureLv(i, iLv + 1);
                        }
                    }
                }

                if (GUI.Button(new Rect(60f * displayScaleWidth, 250 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "AllLureLvDown"))
                {
                    for (int i = 0; i < 10; i++)
                    {
                        int iLv = Singleton<GameManager>.Instance.PlayerData.getLureLv(i);
                        // The lowest level is 1; lures already at 1 are left as they are.
                        if (iLv != 1)
                        {
                            Singleton<GameManager>.Instance.PlayerData.setLureLv(i, iLv - 1);
                        }
                    }
                }

                GUIStyleState style = new GUIStyleState();
                style.textColor = Color.black;
                GUIStyle fontStyle = new GUIStyle();
                fontStyle.normal = style;
                fontStyle.fontSize = 30;
                // Shows the level of lure 0 only, taken as the shared level once all lures have
                // been pushed to the same cap.
                GUI.Label(new Rect(170 * displayScaleWidth, 230 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "ALLLV" + Singleton<GameManager>.Instance.PlayerData.getLureLv(0).ToString("D"), fontStyle);
            }

            // 全ミッションリリースボタン
            if (Singleton<DebugManager>.Instance.DebugParams.isDebugAllMissionRelease)
            {
                if (GUI.Button(new Rect(60f * displayScaleWidth, 290 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "AllMission"))
                {
                    // Calls setCourseRelease for every mission index up to MissionMaxNum on every
                    // course, casting the loop index to CourseType.
                    for (int i = 0; i < Bass3Define.CourseNum; i++)
                    {
                        GameManager.CourseType eCourse = (GameManager.CourseType)i;
                        for (int n = 0; n < Bass3Define.MissionMaxNum; n++)
                        {
                            Singleton<GameManager>.Instance.setCourseRelease(eCourse, n);
                        }
                    }
                }
            }

            // アバター全室配ボタン
            if (Singleton<DebugManager>.Instance.DebugParams.isDebugAllAvatar)
            {
                if (GUI.Button(new Rect(60f * displayScaleWidth, 330 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "AllAvatar"))
                {
                    // 顔
                    for (int i = 0; i < 20; ++i)
                    {
                        Singleton<GameManager>.Instance.PlayerData.setFacePurchasedFlag(i, true);
                    }
                    // 服
                    for (int i = 0; i < 20; ++i)
                    {
                        Singleton<GameManager>.Instance.PlayerData.setClothesPurchasedFlag(i, true);
                    }
                    // ボート
                    for (int i = 0; i < 6; ++i)
                    {
                        Singleton<GameManager>.Instance.PlayerData.setBoatPurchasedFlag((BoatManager.BoatType)i, true);
                    }
                }
            }

            // アイテム全室配ボタン
            if (Singleton<DebugManager>.Instance.DebugParams.isDebugAllItemFull)
            {
                if (GUI.Button(new Rect(60f * displayScaleWidth, 370 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "AllItemFull"))
                {
                    // Adds 9 to every item kind on each press; how large a total may grow is left
                    // to addItemPossessionNum.
                    for (int i = 0; i < Bass3Define.ItemKindMax; i++)
                    {
                        // 消費アイテムも永久アイテムも一緒くたに
                        Singleton<GameManager>.Instance.PlayerData.addItemPossessionNum(i, 9);
                    }
                }
            }


            if (Singleton<DebugManager>.Instance.DebugParams.isDebugMoner)
            {
                if (GUI.Button(new Rect(60f * displayScaleWidth, 410 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "MonerUp"))
                {
                    // Money is clamped to 0–999999 after the change: 999500 + 1000 = 1000500
                    // becomes 999999, and 500 − 1000 = −500 becomes 0.
                    Singleton<GameManager>.Instance.PlayerData.Money += 1000;
                    if (999999 <= Singleton<GameManager>.Instance.PlayerData.Money)
                    {
                        Singleton<GameManager>.Instance.PlayerData.Money = 999999;
                    }
                }

                if (GUI.Button(new Rect(60f * displayScaleWidth, 440 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "MonerDown"))
                {
                    Singleton<GameManager>.Instance.PlayerData.Money -= 1000;
                    if (Singleton<GameManager>.Instance.PlayerData.Money < 0)
                    {
                        Singleton<GameManager>.Instance.PlayerData.Money = 0;
                    }
                }
                GUIStyleState style = new GUIStyleState();
                style.textColor = Color.black;
                GUIStyle fontStyle = new GUIStyle();
                fontStyle.normal = style;
                fontStyle.fontSize = 30;
                GUI.Label(new Rect(170 * displayScaleWidth, 435 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "Moner" + Singleton<GameManager>.Instance.PlayerData.Money.ToString("D"), fontStyle);
            }

            // チケット広告非表示切り替えボタン
            if (Singleton<DebugManager>.Instance.DebugParams.isDebugAdDisp)
            {
                // The caption always starts as "Disp = false", whatever the saved BuyUpgrade
                // value, and it only follows the state after the first press.
                if (GUI.Button(new Rect(60f * displayScaleWidth, 480 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), debugadDispString))
                {
                    // BuyUpgrade and IsBuyCoin always move together. Setting them false makes the
                    // caption read "Disp = true", and setting them true makes it read "Disp =
                    // false".
                    if (Singleton<GameManager>.Instance.PlayerData.BuyUpgrade == true)
                    {
                        Singleton<GameManager>.Instance.PlayerData.BuyUpgrade = false;
                        Singleton<GameManager>.Instance.IsBuyCoin = false;
                        debugadDispString = "Disp = true";
                    }
                    else if (Singleton<GameManager>.Instance.PlayerData.BuyUpgrade == false)
                    {
                        Singleton<GameManager>.Instance.PlayerData.BuyUpgrade = true;
                        Singleton<GameManager>.Instance.IsBuyCoin = true;
                        debugadDispString = "Disp = false";
                    }
                }
            }

            if (Singleton<DebugManager>.Instance.DebugParams.isDebugFishSize)
            {
                // 魚の大きさを求める
                string[] sizeString = new string[]{
                    "Monster",
                    "Big",
                    "Middle",
                    "Small"
                };
                string frame = string.Empty;
                if (debugSizeType != SchoolChild.SizeType.None)
                {
                    // The enum's integer value indexes sizeString, so values 0–3 map in order onto
                    // Monster, Big, Middle and Small.
                    frame = sizeString[(int)debugSizeType];
                }
                else
                {
                    frame = "None";
                }
                if (GUI.Button(new Rect(60f * displayScaleWidth, 520 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight),
                               frame))
                {
                    // Steps to the next enum value. Once the value reaches 4 or more it goes back
                    // to None; for example, from 3 (Small) the next press gives None.
                    debugSizeType += 1;
                    if ((int)debugSizeType >= 4)
                    {
                        debugSizeType = SchoolChild.SizeType.None;
                    }
                }
            }

            if (Singleton<DebugManager>.Instance.DebugParams.isDebugSendTournamentDummyData)
            {
                // Sending is a chain that takes several presses. If the event day has not been
                // fetched, the press only starts that fetch; if no profile id exists yet, it only
                // sends the profile. Only once both checks pass does a press send 20 dummy entries
                // for tournament 0.
                if (GUI.Button(new Rect(200f * displayScaleWidth, 160 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), debugSendTournamentDummyData))
                {
                    GUIStyleState style = new GUIStyleState();
                    style.textColor = Color.black;
                    GUIStyle fontStyle = new GUIStyle();
                    fontStyle.normal = style;
                    fontStyle.fontSize = 30;

                    if (Singleton<NCMBEventManager>.Instance.EventCourseDay <= 0) //取得完了しているか確認
                    {
                        Singleton<NCMBEventManager>.Instance.GetNiftyTime();
                        // A label drawn inside the click branch is drawn only in the OnGUI pass
                        // that handled the click.
                        GUI.Label(new Rect(200f * displayScaleWidth, 160 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "日付取得", fontStyle);
                        // Returning ends this OnGUI pass, so every button after this point,
                        // including the fishing panel, is skipped for this pass.
                        return;
                    } else {
                        if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null){ //プロフィール送信しているか確認
                            Singleton<NCMBEventManager>.Instance.SetProfileData(false);
                            GUI.Label(new Rect(200f * displayScaleWidth, 160 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "プロフィールデータ送信", fontStyle);
                            return;
                        } else {
                            // TournamentIndex is set before the loop, so all 20 dummy entries are
                            // sent with that index.
                            Singleton<GameManager>.Instance.TournamentIndex = 0;
                            for (int i = 0; i < 20; i++)
                            {
                                Singleton<NCMBEventManager>.Instance.SetTournamentDummyData();
                            }
                            GUI.Label(new Rect(200f * displayScaleWidth, 160 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "ダミーデータ送信", fontStyle);
                        }
                    }
                }
            }

            if (Singleton<DebugManager>.Instance.DebugParams.isDebugSendTournamentDummyData)
            {
                // Same three-step chain as the button above, but sets TournamentIndex to 1 before
                // sending.
                if (GUI.Button(new Rect(200f * displayScaleWidth, 200 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), debugSendTournamentDummyDataNext))
                {
                    GUIStyleState style = new GUIStyleState();
                    style.textColor = Color.black;
                    GUIStyle fontStyle = new GUIStyle();
                    fontStyle.normal = style;
                    fontStyle.fontSize = 30;

                    if (Singleton<NCMBEventManager>.Instance.EventCourseDay <= 0) //取得完了しているか確認
                    {
                        Singleton<NCMBEventManager>.Instance.GetNiftyTime();
                        GUI.Label(new Rect(200f * displayScaleWidth, 200 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "日付取得", fontStyle);
                        return;
                    } else {
                        if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null){ //プロフィール送信しているか確認
                            Singleton<NCMBEventManager>.Instance.SetProfileData(false);
                            GUI.Label(new Rect(200f * displayScaleWidth, 200 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "プロフィールデータ送信", fontStyle);
                            return;
                        } else {
                            Singleton<GameManager>.Instance.TournamentIndex = 1;
                            for (int i = 0; i < 20; i++)
                            {
                                Singleton<NCMBEventManager>.Instance.SetTournamentDummyData();
                            }
                            GUI.Label(new Rect(200f * displayScaleWidth, 200 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "ダミーデータ送信", fontStyle);
                        }
                    }
                }
            }
                    

            if (Singleton<DebugManager>.Instance.DebugParams.isDebugSendProfileDummyData)
            {
                // Uses the same date and profile checks, then calls SetProfileDummyData 20 times;
                // TournamentIndex is not changed here.
                if (GUI.Button(new Rect(200f * displayScaleWidth, 240 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), debugSendProfileDummyDataNext))
                {
                    GUIStyleState style = new GUIStyleState();
                    style.textColor = Color.black;
                    GUIStyle fontStyle = new GUIStyle();
                    fontStyle.normal = style;
                    fontStyle.fontSize = 30;

                    if (Singleton<NCMBEventManager>.Instance.EventCourseDay <= 0) //取得完了しているか確認
                    {
                        Singleton<NCMBEventManager>.Instance.GetNiftyTime();
                        GUI.Label(new Rect(200f * displayScaleWidth, 240 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "日付取得", fontStyle);
                        return;
                    } else {
                        if (Singleton<GameManager>.Instance.NiftyCloudData.ProfileId == null){ //プロフィール送信しているか確認
                            Singleton<NCMBEventManager>.Instance.SetProfileData(false);
                            GUI.Label(new Rect(200f * displayScaleWidth, 240 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "プロフィールデータ送信", fontStyle);
                            return;
                        } else {
                            for (int i = 0; i < 20; i++)
                            {
                                Singleton<NCMBEventManager>.Instance.SetProfileDummyData();
                            }
                            GUI.Label(new Rect(200f * displayScaleWidth, 240 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "ダミーデータ送信", fontStyle);
                        }
                    }
                }
            }

            if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
            {
                if (GUI.Button(new Rect(200f * displayScaleWidth, 280 * displayScaleHeight, 200 * displayScaleWidth, 30 * displayScaleHeight), debugAllFishingPointActive))
                {
                    GUIStyleState style = new GUIStyleState();
                    style.textColor = Color.black;
                    GUIStyle fontStyle = new GUIStyle();
                    fontStyle.normal = style;
                    fontStyle.fontSize = 30;

                    // Inverts isDebugAllActiveFishPoint and rewrites the caption to name the new
                    // value.
                    if (Singleton<DebugManager>.Instance.DebugParams.isDebugAllActiveFishPoint)
                    {
                        debugAllFishingPointActive = "AllFishPointActive_false";
                        Singleton<DebugManager>.Instance.DebugParams.isDebugAllActiveFishPoint = false;
                    }
                    else if (!Singleton<DebugManager>.Instance.DebugParams.isDebugAllActiveFishPoint)
                    {
                        debugAllFishingPointActive = "AllFishPointActive_true";
                        Singleton<DebugManager>.Instance.DebugParams.isDebugAllActiveFishPoint = true;
                    }
                }
            }

            // フィッシングエリア半径
            if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
            {
                if (GUI.Button(new Rect(200f * displayScaleWidth, 320 * displayScaleHeight, 200 * displayScaleWidth, 30 * displayScaleHeight), debugFishingPointRenge_Plus))
                {
                    GUIStyleState style = new GUIStyleState();
                    style.textColor = Color.black;
                    GUIStyle fontStyle = new GUIStyle();
                    fontStyle.normal = style;
                    fontStyle.fontSize = 30;

                    // The plus and minus buttons shift isDebugFishingPointActiveDistance by 5 per
                    // press, and reset sets it back to 0.
                    Singleton<DebugManager>.Instance.DebugParams.isDebugFishingPointActiveDistance += 5;
                }
                if (GUI.Button(new Rect(200f * displayScaleWidth, 360 * displayScaleHeight, 200 * displayScaleWidth, 30 * displayScaleHeight), debugFishingPointRenge_Minus))
                {
                    GUIStyleState style = new GUIStyleState();
                    style.textColor = Color.black;
                    GUIStyle fontStyle = new GUIStyle();
                    fontStyle.normal = style;
                    fontStyle.fontSize = 30;

                    Singleton<DebugManager>.Instance.DebugParams.isDebugFishingPointActiveDistance -= 5;
                }
                if (GUI.Button(new Rect(200f * displayScaleWidth, 400 * displayScaleHeight, 200 * displayScaleWidth, 30 * displayScaleHeight), debugFishingPointRenge_Reset))
                {
                    GUIStyleState style = new GUIStyleState();
                    style.textColor = Color.black;
                    GUIStyle fontStyle = new GUIStyle();
                    fontStyle.normal = style;
                    fontStyle.fontSize = 30;

                    Singleton<DebugManager>.Instance.DebugParams.isDebugFishingPointActiveDistance = 0;
                }
            }

            if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
            {
                if (GUI.Button(new Rect(200f * displayScaleWidth, 440 * displayScaleHeight, 200 * displayScaleWidth, 30 * displayScaleHeight),
                               debugBonusDay + Singleton<GameManager>.Instance.BonusDayTime))
                {
                    // Moves the stored bonus time one day earlier, then calls Save. The caption
                    // shows the value read before the click, so the new time appears on the next
                    // pass.
                    Singleton<GameManager>.Instance.BonusDayTime -= TimeSpan.FromDays(1);
                    Singleton<GameManager>.Instance.Save();
                }
            }

            if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
            {
                // Any language other than Japanese is shown as English.
                string strLanguage = LanguageManager.Instance.inLanguage == SystemLanguage.Japanese ? "日本語" : "英語";
                if (GUI.Button(new Rect(200f * displayScaleWidth, 480 * displayScaleHeight, 200 * displayScaleWidth, 30 * displayScaleHeight),
                               LanguageChange + strLanguage))
                {
                    LanguageManager.Instance.ChangeLanguage();
                    // Reloads the active scene by name so that its objects are created again after
                    // the language switch.
                    UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                }
            }

            // デバッグ用トーナメントNPCデータを送信ボタン
            if (Singleton<DebugManager>.Instance.DebugParams.IsTournamentNPCRegister)
            {
                // The result labels for this button use the rectangle at y=440, not the button's
                // own row.
                if (GUI.Button(new Rect(200f * displayScaleWidth, 500 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight),
                                debugSendTournamentNpcData))
                {
                    GUIStyleState style = new GUIStyleState();
                    style.textColor = Color.black;
                    GUIStyle fontStyle = new GUIStyle();
                    fontStyle.normal = style;
                    fontStyle.fontSize = 30;

                    // Needs only the fetched event day, with no profile check, and then sends NPC
                    // data for indices 0–9.
                    if (Singleton<NCMBEventManager>.Instance.EventCourseDay <= 0) //取得完了しているか確認
                    {
                        Singleton<NCMBEventManager>.Instance.GetNiftyTime();
                        GUI.Label(new Rect(200f * displayScaleWidth, 440 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "日付取得", fontStyle);
                        return;
                    } else {
                        for (int i = 0; i < 10; i++)
                        {
                            Singleton<NCMBEventManager>.Instance.SetNpcTournamentData(i);
                        }
                        GUI.Label(new Rect(200f * displayScaleWidth, 440 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "ダミーデータ送信", fontStyle);
                    }
                }
            }

            if (Singleton<DebugManager>.Instance.DebugParams.IsInterstitialStartButtonFlag)
            {
                // Calls show(false) on the interstitial manager directly. This button shares the
                // rectangle of the language button above, so both are drawn in the same place.
                if (GUI.Button(new Rect(200f * displayScaleWidth, 480 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), debugInterstitialButtou))
                {
                    // インタースティシャル広告
                    AdMobInterstitialManager.Instance.show(false);
                }
            }
            if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
            {
                // The caption appends IsAdMobIDFlag.ToString(), so it reads "True" or "False" and
                // changes on the next pass after a click.
                if (GUI.Button(new Rect(200f * displayScaleWidth, 520 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight),
                                debugAdmobIDFlag + Singleton<DebugManager>.Instance.DebugParams.IsAdMobIDFlag.ToString()))
                {
                    if (Singleton<DebugManager>.Instance.DebugParams.IsAdMobIDFlag == true)
                    {
                        Singleton<DebugManager>.Instance.DebugParams.IsAdMobIDFlag = false;
                    }
                    else
                    {
                        Singleton<DebugManager>.Instance.DebugParams.IsAdMobIDFlag = true;
                    }
                }
            }

            // アップグレードボタン
            if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
            {
                if (GUI.Button(new Rect(200f * displayScaleWidth, 560 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "BuyUpgrade"))
                {
                    // Only sets BuyUpgrade to true; IsBuyCoin and the ad caption above are left
                    // unchanged.
                    Singleton<GameManager>.Instance.PlayerData.BuyUpgrade = true;
                }
            }

            // 境界線を見えるようにできるか
            if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
            {
                // Captured before the button, so the caption shows the value at the start of this
                // pass; each click inverts IsChangeBoundaryLine.
                bool isDirty = Singleton<DebugManager>.Instance.DebugParams.IsChangeBoundaryLine;
                if (GUI.Button(new Rect(300f * displayScaleWidth, 160 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), debugBoundaryLine + isDirty.ToString()))
                {
                    GUIStyleState style = new GUIStyleState();
                    style.textColor = Color.black;
                    GUIStyle fontStyle = new GUIStyle();
                    fontStyle.normal = style;
                    fontStyle.fontSize = 30;

                    if (Singleton<DebugManager>.Instance.DebugParams.IsChangeBoundaryLine)
                    {
                        Singleton<DebugManager>.Instance.DebugParams.IsChangeBoundaryLine = false;
                    }
                    else
                    {
                        Singleton<DebugManager>.Instance.DebugParams.IsChangeBoundaryLine = true;
                    }
                }
            }
        }

        // The fishing toggle appears only while getCurrentScene returns "Game" and debug mode is
        // on.
        if (Singleton<GameManager>.Instance.getCurrentScene() == "Game")
        {
            if (Singleton<DebugManager>.Instance.DebugParams.IsDebugMode)
            {
                if (!debugButtonFishingFlag)
                {
                    if (GUI.Button(new Rect(800 * displayScaleWidth, 150 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "DebugFishing"))
                    {
                        debugButtonFishingFlag = true;
                    }
                }
                if (debugButtonFishingFlag)
                {
                    if (GUI.Button(new Rect(800 * displayScaleWidth, 150 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "DebugFishingCancel"))
                    {
                        debugButtonFishingFlag = false;
                    }
                }
            }
        }

        if (debugButtonFishingFlag)
        {
            {
                // Shown while isDebugBoatSpd is set; each click inverts debugBoatSpdUp.
                if (Singleton<DebugManager>.Instance.DebugParams.isDebugBoatSpd)
                {
                    if (GUI.Button(new Rect(850 * displayScaleWidth, 190 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), "BoatSpdUp"))
                    {
                        if (debugBoatSpdUp)
                        {
                            debugBoatSpdUp = false;
                        }
                        else if (!debugBoatSpdUp)
                        {
                            debugBoatSpdUp = true;
                        }
                    }
                }
                // The time-stop toggle is gated by isDebugFishSize, the same switch as the size
                // cycler, not by a switch of its own. When on, the caption reads "TimeStart".
                if (Singleton<DebugManager>.Instance.DebugParams.isDebugFishSize)
                {
                    if (GUI.Button(new Rect(850 * displayScaleWidth, 230 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), debugMugenTimerString))
                    {
                        if (debugMugenTimer)
                        {
                            debugMugenTimerString = "TimeStop";
                            debugMugenTimer = false;
                        }
                        else if (!debugMugenTimer)
                        {
                            debugMugenTimerString = "TimeStart";
                            debugMugenTimer = true;
                        }
                    }
                }
                if (Singleton<DebugManager>.Instance.DebugParams.isDebugHookGaugeStop)
                {
                    // When debugHookGaugeStop is on, the caption reads "HookStart", and when off
                    // it reads "HookStop".
                    if (GUI.Button(new Rect(850 * displayScaleWidth, 270 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), debugHookGaugeStopString))
                    {
                        if (debugHookGaugeStop)
                        {
                            debugHookGaugeStopString = "HookStop";
                            debugHookGaugeStop = false;
                        }
                        else if (!debugHookGaugeStop)
                        {
                            debugHookGaugeStopString = "HookStart";
                            debugHookGaugeStop = true;
                        }
                    }
                }
                if (Singleton<DebugManager>.Instance.DebugParams.isDebugReelParfect)
                {
                    if (GUI.Button(new Rect(850 * displayScaleWidth, 310 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), debugReelParfectString))
                    {
                        // When debugReelParfect is on, the caption reads "Normal", and when off it
                        // reads "Parfect".
                        if (debugReelParfect)
                        {
                            debugReelParfectString = "Parfect";
                            debugReelParfect = false;
                        }
                        else if (!debugReelParfect)
                        {
                            debugReelParfectString = "Normal";
                            debugReelParfect = true;
                        }
                    }
                }

                if (Singleton<DebugManager>.Instance.DebugParams.isDebugGameSpeed)
                {
                    if (GUI.Button(new Rect(850 * displayScaleWidth, 350 * displayScaleHeight, 100 * displayScaleWidth, 30 * displayScaleHeight), debugGameSpeedString))
                    {
                        // Builds a local caption string that is never shown; the button always
                        // keeps debugGameSpeedString as its caption.
                        string debugSpeedString = debugGameSpeedString;
                        // With the flag false at first, the first press sets timeScale to 1 and
                        // the flag to true. The next press sets timeScale to 10 and the flag back
                        // to false, and so on alternately.
                        if (debugGameSpeed)
                        {
                            debugSpeedString += "*10";

                            Time.timeScale = 10.0f;
                            debugGameSpeed = false;
                        }
                        else if (!debugGameSpeed)
                        {
                            debugSpeedString += "*1";

                            Time.timeScale = 1.0f;
                            debugGameSpeed = true;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plain read/write access to mIsCreateNCMBEventManagerFlag, with no side effects.
    /// </summary>
    public bool IsCreateNCMBEventManagerFlag
    {
        get { return mIsCreateNCMBEventManagerFlag; }
        set { mIsCreateNCMBEventManagerFlag = value; }
    }
}
