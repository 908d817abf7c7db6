/*
 * Plays a short camera pan and player turn on the first-start screen, then steps the player
 * through setup text, name entry and the handoff to the tutorial. Start shows the text window and
 * records the starting angles. Update then moves the camera through the Init, Move and End phases.
 * TouchFilter and TouchOkButton share mTouchCount. The second touch opens name entry, OK returns
 * to the text without changing the count, and the next touch (the third) hides this object, clears
 * the non-equipped purchase flags and shows the tutorial.
 */
using UnityEngine;

public class NameEditGUI : MonoBehaviour {

	public enum CameraMovePhase
	{
		Wait = 0,		//何もしない
		Init,			//初期化中
		Move,			//移動中
		End				//終了
	}
	
	
	[SerializeField]
	TextInput mTextInput;					// 名前入力画面
	[SerializeField]
	GameObject mNameEditWindow;				// 名前入力画面
	[SerializeField]
	GameObject mTextWindow;					// テキスト表示
	[SerializeField]
	AutoTextSetter mText;					// テキストを流し込むやつ
	[SerializeField]
	tk2dButton mFilter;						// タッチを防ぐ
	int mTouchCount;						// タッチカウント
	[SerializeField]
	tk2dButton mEditButton;					// 通常ならタッチすると名前入力が開く
	/// <summary>
	/// TouchFilter compares against these values after incrementing, so the first touch only loads
	/// setting text 01, the second opens the name window and the third ends the screen.
	/// </summary>
	const int OpenNameEditWindowNum = 2;	// ウインドウを出すタッチの番号
	const int OpenNextSecne		 = 3;		// 次のシーンへ


	[SerializeField] GameObject mMainCamera;						// メインカメラ
	[SerializeField] Camera m_Main3DCamera;						// メインカメラ
	[SerializeField] GameObject m_Player;						// プレイヤー
	[SerializeField] GameObject mTitleTutorialGUI;					//チュートリアルオブジェクト
	
	readonly Vector3 NextCameraPos	 = new Vector3(81.8f,1.7f,-78.6f);
	readonly Vector3 NextCameraAngle = new Vector3(0f, 110f, 0f);
	readonly Vector3 NextPlayerAngle = new Vector3(0f, 360f, 0f);
	public const int MaxAvatarNum = 20;

	/// <summary>
	/// Start sets this to Init, and Update advances it to Move and then to End. Nothing shown sets
	/// it back to Wait or Init.
	/// </summary>
	CameraMovePhase m_CameraMovePhase;//カメラが動くフェーズ

	/// <summary>
	/// Used as the Lerp t value. It rises by 2 per second, so the move lasts about half a second,
	/// or roughly 30 frames at 60 fps.
	/// </summary>
	float mCameraMoveDamping;		//カメラ移動ダンピング
	Vector3 tempAngle;
	Vector3 playerRot;


	// Use this for initialization
	void Start () 
	{
		mTouchCount = 0;
		mNameEditWindow.SetActive(false);
		mTextWindow.SetActive(true);
		m_CameraMovePhase = CameraMovePhase.Init;
		// カメラを回転させます
		tempAngle.x = mMainCamera.transform.localRotation.x;
		// The start yaw is fixed at 110, the same as NextCameraAngle.y, so the angle lerp changes
		// only x and z.
		tempAngle.y = 110;
		tempAngle.z = mMainCamera.transform.localRotation.z;
		
		playerRot.x = m_Player.transform.localEulerAngles.x;
		playerRot.y = m_Player.transform.localEulerAngles.y;
		playerRot.z = m_Player.transform.localEulerAngles.z;
	}

	// Update is called once per frame
	void Update () 
	{
		switch(m_CameraMovePhase)
		{
		case CameraMovePhase.Wait:
			break;
		case CameraMovePhase.Init:
			mCameraMoveDamping = 0f;
			m_CameraMovePhase = CameraMovePhase.Move;
			break;
		case CameraMovePhase.Move:
			// The position lerps from the camera's current position each frame, so it eases in.
			// The angles lerp from the fixed start values, so they move linearly.
			mMainCamera.transform.position = Vector3.Lerp(mMainCamera.transform.position, NextCameraPos, mCameraMoveDamping);
			Vector3 tempPlayerRot = Vector3.Lerp(playerRot, NextPlayerAngle, mCameraMoveDamping);
			Vector3 angleLarp = Vector3.Lerp(tempAngle, NextCameraAngle, mCameraMoveDamping);
			Vector3 nowAngle;
			nowAngle.x = angleLarp.x;
			nowAngle.y = angleLarp.y;
			nowAngle.z = angleLarp.z;
			mMainCamera.transform.eulerAngles = nowAngle;
			m_Player.transform.localEulerAngles = tempPlayerRot;
			// The check comes before the increment, so one extra frame runs with t at or above 1.
			// Lerp clamps t, so that frame lands exactly on the targets.
			if(mCameraMoveDamping>=1f)
			{
				m_CameraMovePhase = CameraMovePhase.End	;
			}
			mCameraMoveDamping += 2 * Time.deltaTime;
			break;
		case CameraMovePhase.End:
			break;
		}	
	}

	// タッチしてフィルター使えなかったらフィルター使えるようにする
	void TouchFilter()
	{
		mTouchCount++;
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		if(mTouchCount == OpenNameEditWindowNum)
		{
			mFilter.gameObject.SetActive(false);
			mNameEditWindow.SetActive(true);
			mTextWindow.SetActive(false);
			mEditButton.gameObject.SetActive(false);
		}
		else if(mTouchCount == OpenNextSecne)
		{
			this.gameObject.SetActive(false);
			// Each index from 0 to MaxAvatarNum-1 gets its face and clothes purchase flags cleared
			// unless it is the equipped one. Only the equipped face and clothes stay owned.
			for(int i=0; i<MaxAvatarNum; ++i)
			{
				// 装備している物以外は2週目装備となります。（本来は保有していないので0）
				if(Singleton<GameManager>.Instance.PlayerData.getEquipFace() != i)
				{
					Singleton<GameManager>.Instance.PlayerData.setFacePurchasedFlag(i, false);
				}
				if(Singleton<GameManager>.Instance.PlayerData.getEquipClothes() != i)
				{
					Singleton<GameManager>.Instance.PlayerData.setClothesPurchasedFlag(i, false);
				}
			}
			mTitleTutorialGUI.SetActive(true);					
		}
		else
		{
			// Appends the touch count padded to two digits. For example, touch 1 loads
			// "firststart/setting_text01".
			mText.setTextFileName("firststart/setting_text" + mTouchCount.ToString("D2"), 5);
		}
	}
	// okボタンが押された時の処理
	void TouchOkButton()
	{
		Singleton<SoundManager>.Instance.PlaySE("seButton");
		mNameEditWindow.SetActive(false);
		mTextWindow.SetActive(true);
		// mTouchCount is still 2 here, so this reloads "firststart/setting_text02". Turning the
		// filter back on lets the next touch reach 3.
		mText.setTextFileName("firststart/setting_text" + mTouchCount.ToString("D2"), 5);
		mFilter.gameObject.SetActive(true);
	}
}
