/*
 * Drives a horizontal volume slider made of a bar sprite and a cursor. Start scales the inspector
 * bounds by the ratio of native to base resolution width, so it must run before the scaled
 * properties are read. A tap or a held touch turns the touch X into a value from 0 to 1 and
 * redraws the bar and cursor from it; only the SE type stores the value.
 */
using UnityEngine;

/// <summary>
/// 音量コントローラー
/// </summary>
/// <remarks>
/// Operationシーンで使用している。
/// </remarks>
public class VolumeController : MonoBehaviour
{
	/// <summary>
	/// 音量種類
	/// </summary>
	public enum VolumeType
	{
		BGM,
		SE,
	};

	[SerializeField] private VolumeType		volumeType;
	[SerializeField] private tk2dSprite		barSprite;
	[SerializeField] private GameObject		cursorSprite;
	[SerializeField] private float			minPosX = -200;
	[SerializeField] private float			maxPosX = 200;
	[SerializeField] private float			maxBarScale = 25;
	private float							mResolutionScale;

	public float MinPosX { get { return minPosX * mResolutionScale; } }
	public float MaxPosX { get { return maxPosX * mResolutionScale; } }
	public float MaxBarScale { get { return maxBarScale * mResolutionScale; } }
	
	void Start ()
	{
		// ボタン初期化
		tk2dButton button = base.gameObject.GetComponent<tk2dButton>();
		button.ButtonDownEvent += ButtonDownController;
		button.ButtonAutoFireEvent += ButtonAutoFireController;

		// Until this runs, mResolutionScale is 0 and every scaled property reads 0. For example,
		// native 1536 over base 768 gives 2, which turns the default -200..200 into -400..400.
		mResolutionScale = Singleton<AppInfo>.Instance.NativeResolution.x / Singleton<AppInfo>.Instance.BaseResolution.x;

		// 音量をセット
		if(volumeType == VolumeType.BGM)
		{
			SetVolume(Singleton<GameManager>.Instance.BGMVolume);
		}
		else
		{
			SetVolume(Singleton<GameManager>.Instance.SEVolume);
		}
	}

	/// <summary>
	/// ボタンが押されたときに呼ばれる
	/// </summary>
	public void ButtonDownController(tk2dButton source)
	{
		SetVolumeFromPosition(Common.GetTouchPosition(0).x);
	}

	/// <summary>
	/// ボタンが押され続けているときに呼ばれる
	/// </summary>
	public void ButtonAutoFireController(tk2dButton sorce)
	{
		SetVolumeFromPosition(Common.GetTouchPosition(0).x);
	}

	/// <summary>
	/// 音量を設定
	/// </summary>
	public void SetVolume(float volume)
	{
		// バー
		barSprite.scale = new Vector3(MaxBarScale * volume, 1, 1);

		float n = Mathf.Abs(MaxPosX - MinPosX);
		Vector3 p = cursorSprite.transform.localPosition;
		// Volume 0 puts the cursor at MinPosX and 1 puts it at MaxPosX; 0.5 with -200..200 gives
		// 0.
		cursorSprite.transform.localPosition = new Vector3(MinPosX + n * volume, p.y, p.z);
	}

	/// <summary>
	/// 位置から音量を設定
	/// </summary>
	public void SetVolumeFromPosition(float posX){

		// Moves the origin to the screen centre so the value can be compared with
		// MinPosX..MaxPosX; on an 800-wide screen, x = 600 becomes 100.
		posX -= Screen.width * 0.5f;
		Singleton<DebugManager>.Instance.DebugLog("posX"+posX);

		float n = Mathf.Abs(MaxPosX - MinPosX);
		// With -200..200, posX 100 gives (100 + 200) / 400 = 0.75; a value outside either bound is
		// clamped just below.
		float value = (posX - MinPosX) / n;
		Singleton<DebugManager>.Instance.DebugLog("posX"+posX);
		Singleton<DebugManager>.Instance.DebugLog("volume"+value);

		if(posX > MaxPosX)
		{
			value = 1.0f;
		}
		else if(posX < MinPosX)
		{
			value = 0.0f;
		}

		// ポジション
		Vector3 p = cursorSprite.transform.localPosition;

		// バー
		barSprite.scale = new Vector3(MaxBarScale * value, 1, 1);

		// カーソル
		cursorSprite.transform.localPosition = new Vector3(MinPosX + n * value, p.y, p.z);
		SetTargetVolume(value);

	}

	/// <summary>
	/// 音量を設定   
	/// </summary>
	public void SetTargetVolume(float volume)
	{
		// BGMはタイトルのみなので音量変更はしない
		// SEのみ
		if(volumeType == VolumeType.BGM)
		{

		}
		else
		{
			Singleton<GameManager>.Instance.SEVolume = volume;
			Singleton<SoundManager>.Instance.SEVolume = volume;
		}
	}
}
