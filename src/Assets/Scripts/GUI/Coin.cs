/*
 * Spins a pickup coin with iTween and, when a boat enters its trigger, adds coinNum to the
 * player's money, plays the "Coin" sound and destroys the coin once.
 */
using UnityEngine;
using System.Collections;
public class Coin : MonoBehaviour
{
    //回転する時間
    [SerializeField]
    private float rotateTime;
    //コインの回転の種類
    [SerializeField]
    private iTween.LoopType loopType;
    //回転時のイージングタイプ
    [SerializeField]
    private iTween.EaseType easeType;
    //コインの枚数
    [SerializeField]
    private int coinNum = 1;
    //回転角度
    [SerializeField]
    private float rotateAngle = 360.0f;
    //コインを取得したか
    private bool mIsGeted;

    // Use this for initialization
    void Start()
    {
        mIsGeted = false;

        // iTween reads these hashtable keys: rotate to rotateAngle degrees on Y over rotateTime
        // seconds, using the chosen loop and easing.
        Hashtable _Values = new Hashtable();
        _Values.Add("y", rotateAngle);
        _Values.Add("time", rotateTime);
        _Values.Add("looptype", loopType);
        _Values.Add("easetype", easeType);

        iTween.RotateTo(gameObject, _Values);
    }
    // ボートが触れたらコインを取得
    void OnTriggerEnter(Collider other)
    {
        // GetComponentInParent searches the collider's own object and then its parents, so a hit
        // on any child collider of a boat counts.
        if (other.GetComponentInParent<Boat>() != null)
        {
            GetCoin();
        }
    }
    public void GetCoin()
    {
        // Destroy only takes effect at the end of the frame, so this guard stops a second trigger
        // in the same frame from paying the coin again.
        if (mIsGeted)
        {
            return;
        }
        mIsGeted = true;
        Singleton<GameManager>.Instance.AddPlayerMoney(coinNum);
        Singleton<SoundManager>.Instance.PlaySE("Coin");
        Destroy(gameObject);
    }
}
