/*
 * Starts a cast from the in-game casting screen and moves the player left or right before it.
 * startCasting resets fight state held by the fish, player and in-game GUI singletons, switches to
 * the casting camera and starts the player's cast loop. It also hides the casting GUI, the equip
 * window and the pause button. In the tutorial it additionally hides the tutorial GUI and forces a
 * fish to move. ItemWindowOpen shows the item window and hides the listed GUI objects.
 */
using UnityEngine;

/// <summary>
/// :CastingGUI
/// 　投げた直後に表示されるGUI
/// </summary>
public class CastingGUI : GUIBase
{
    GameObject mainInfo;
    GameObject limitInfo;
    NumberCounter limitMinutes;
    NumberCounter limitSeconds;
    tk2dSprite targetName;
    NumberCounter targetWeight;
    NumberCounter totalWeightDenominator;
    NumberCounter totalWeightNumberrator;
    NumberCounter totalNumDenominator;
    NumberCounter totalNumNumberrator;
    GameObject guideWindow;//左右のガイド
	[SerializeField] GameObject m_FishingGUI;	//釣りGUIに戻る為に必要
	[SerializeField] GameObject m_CastingGUI;	//投げ終わったら非表示にする必要がある
	[SerializeField] GameObject m_EquipWindow;	//投げ終わったら表示して、また投げる準備が必要
	[SerializeField] GameObject m_ItemWindow;	//アイテム窓
	[SerializeField] GameObject[] m_HideGUI;	//アイテム窓を開くボタンを押したら
	[SerializeField] GameObject	m_PauseButton;	//ポーズボタン
    [SerializeField] GameObject m_TutorialGUI;  //チュートリアルでのみ使うのでセットする


    /// <summary>
    /// GUIを開く前の処理
    /// </summary>
    public override void OpenStart()
    {
    }

    /// <summary>
    /// GUIを閉じる開始時の処理
    /// </summary>
    public override void CloseStart()
    {
    }

    /// <summary>
    /// プレイヤーを左に移動させる
    /// </summary>
    public void PlayerLeftMove()
    {
        // The move is skipped when no player exists.
        Player player = Singleton<PlayerManager>.Instance.Player;
        if (player != null)
        {
            player.LeftMove();
        }
    }
    /// <summary>
    /// プレイヤーを右に移動させる
    /// </summary>
    public void PlayerRightMove()
    {
        Player player = Singleton<PlayerManager>.Instance.Player;
        if (player != null)
        {
            player.RightMove();
        }
    }
	
	/// <summary>
	/// ゲーム開始処理
	/// </summary>
	public void startCasting()
	{
		// Does nothing while this object is inactive in the hierarchy, so a hidden casting screen
		// cannot start a cast.
		if(!this.gameObject.activeInHierarchy){
			return;
		}
		//プレビュー中はSEを鳴らさない
		if(Singleton<GameManager>.Instance.GameStatus != GameManager.GameStatusNum.Preview)
		{
			// The button sound is skipped during the preview status.
			Singleton<SoundManager>.Instance.PlaySE("seButton");
		}
		//反応回数を初期化
		Singleton<InGameGUIManager>.Instance.ReStartFightNum = 0;
		Singleton<FishManager>.Instance.IsJump = false;
		Singleton<VirtualPad>.Instance.setInitAnalogKeyPoint();
		Singleton<PlayerManager>.Instance.Player.StartCastLoop();
		// Both reel flags and the fight fish are cleared, so nothing from the previous fight
		// carries into the new cast.
		Singleton<PlayerManager>.Instance.Player.ReelIn = false;
		Singleton<PlayerManager>.Instance.Player.ReelOut = false;
		//キャストターゲットを取得
		Singleton<FishManager>.Instance.FightFish = null;
		//戦闘中のリトリーブGUIが出現しているならば非表示にする
		Singleton<InGameGUIManager>.Instance.hideRitriaveGameObject();
		//キャスティングカメラに変更
		Singleton<StageCameraManager>.Instance.ChangeCamera(StageCameraManager.CameraType.CastingMoveCamera);
		//キャスティングGUIを非表示/表示
		m_CastingGUI.SetActive(false);
		//ギアチェンジボタンを非表示にする
		Singleton<InGameGUIManager>.Instance.hideButton();
		//装備画面を非表示にする
		m_EquipWindow.SetActive(false);
		//キャスティング回数を増やす
		Singleton<PlayerManager>.Instance.Player.AddCastingNum();
		//使用ルアーを記録する
		string usedLure = string.Empty;
		switch(Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure)
		{
		case BassLure.LureType.CurlyTail:		usedLure += "Curley Tail";break;
		case BassLure.LureType.DeepCrank:		usedLure += "Deep Crank";break;
		case BassLure.LureType.DoublesAcmeShah:	usedLure += "Double Swisher";break;
		case BassLure.LureType.FloatingMinnow:	usedLure += "Floating Minnow";break;
		case BassLure.LureType.JiggingSpoon:	usedLure += "Jigging Spoon";break;
		case BassLure.LureType.PencilBait:		usedLure += "Pencil Bait";break;
		case BassLure.LureType.RubberJig:		usedLure += "Rubber Jig";break;
		case BassLure.LureType.ShallowCrank:	usedLure += "Shallow Crank";break;
		case BassLure.LureType.SpinnerBait:		usedLure += "Spinner Bait";break;
		case BassLure.LureType.SuspendMinnow:	usedLure += "Suspend Minnow";break;
		}

		//プレイヤーのポーズボタンを非表示にする
		m_PauseButton.SetActive(false);

        // Tutorial only: hides the tutorial GUI and has the fish manager move a fish by force.
        if (Singleton<GameManager>.Instance.GameStatus == GameManager.GameStatusNum.Tutorial) {
            m_TutorialGUI.SetActive(false);
            Singleton<FishManager>.Instance.TutorialForcedMoveFish();
        }

		//近くの魚がゲーム開始するときにマイナス設定ならば
		if(Singleton<FishManager>.Instance.NoticeProbabilityFlag)
		{
			//一度だけ反映
			Singleton<FishManager>.Instance.NoticeProbabilityFlag = false;
		}
	}
	//アイテム窓の演出開始
	void ItemWindowOpen()
	{
		// Each object in m_HideGUI is hidden while the item window opens; nothing here shows them
		// again.
		m_ItemWindow.SetActive(true);
		//隠さなければいけないGUIを非表示にする
		for( int i = 0; i < m_HideGUI.Length; i++ )
		{
			m_HideGUI[i].SetActive(false);
		}
		//SEを鳴らす
		Singleton<SoundManager>.Instance.PlaySE("seButton");
	}
}
