using UnityEngine;

/// <summary>
/// モデル回転スクリプト
/// </summary>
public class ModelRotation : MonoBehaviour
{
    /// <summary>
    /// Degrees per second on each axis. It is scaled by deltaTime so the spin does not depend on
    /// frame rate.
    /// </summary>
    [SerializeField]
    private Vector3 m_RotationValue;      // 回転角を設定

    /// <summary>
    /// スタート
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// アップデート
    /// </summary>
    void Update()
    {
        // モデルを回転させる
        transform.eulerAngles += (m_RotationValue * Time.deltaTime);
    }
}
