using UnityEngine;

/// <summary>
/// ステージカメラの基底
/// StageCameraManager が CameraType 毎に持ち、切り替える
/// </summary>
public class CameraBase : MonoBehaviour
{
	[SerializeField]
	private bool	m_IsUnderWaterCamera;		// 水中を映すカメラか

	/// <summary>
	/// カメラの有効・無効
	/// </summary>
	public void SetActive(bool isActive)
	{
		gameObject.SetActive(isActive);
	}

	/// <summary>
	/// カメラ切替時の初期化
	/// </summary>
	public virtual void PhaseInit()
	{
	}

	/// <summary>
	/// すぐに目標の位置へ
	/// </summary>
	public virtual void UpdateImmediately()
	{
	}

	/// <summary>
	/// 回転角度を戻す
	/// </summary>
	public virtual void ResetRotation(float rotation)
	{
	}

	/// <summary>
	/// カメラを揺らす
	/// </summary>
	public virtual void cameraSwing()
	{
	}

	/// <summary>
	/// target を from 側へ distance 離れ、height 上から映す (ルアーや魚を追うカメラ)
	/// </summary>
	protected void LookFromSide(Vector3 target, Vector3 from, float distance, float height)
	{
		Vector3 dir = from - target;
		dir.y = 0.0f;
		dir.Normalize();
		transform.position = target + dir * distance + Vector3.up * height;
		transform.LookAt(target);
	}

	public bool IsUnderWaterCamera
	{
		get { return m_IsUnderWaterCamera; }
	}
}
