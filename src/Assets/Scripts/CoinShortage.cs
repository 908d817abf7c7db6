/*
 * Hides this object's window after setting two flags on shared managers, then plays a button
 * sound.
 */
using UnityEngine;

public class CoinShortage : MonoBehaviour
{

    void closeCoinShortageWindow()
    {
        Singleton<GameManager>.Instance.NpcPauseFlag = true;
        Singleton<StageFlow>.Instance.IsTimeTimer = true;
        // Deactivating the GameObject also disables this component until something reactivates it.
        transform.gameObject.SetActive(false);
        Singleton<SoundManager>.Instance.PlaySE("seButton");
    }
}
