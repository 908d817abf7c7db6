/*
 * Places four tk2d frame sprites at the corners of a rectangle scaled to the current native
 * resolution. InitPos runs on enable and again in every Update, so the positions follow any change
 * in resolution or item flag. X offsets are scaled by a rod coefficient chosen by whether item
 * flag 6 is set. Y offsets always use the rod height coefficient.
 */
using UnityEngine;

public class HitBoxFrameGUI : MonoBehaviour
{
    [SerializeField]
    tk2dSprite[] mFightFrame;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        InitPos();
    }

    void OnEnable()
    {
        // Positions are set before the first frame drawn after enabling.
        InitPos();
    }

    public void InitPos()
    {
        Vector2 nativeResolution = Singleton<AppInfo>.Instance.NativeResolution;
        // 元の幅と現デバイスの幅の倍比を求める
        float divideX = nativeResolution.x / Bass3Define.OriginalWidth;
        float divideY = nativeResolution.y / Bass3Define.OriginalHeight;

        float arrayGameCoefficient = Bass3Define.RodHeightCoefficient;
        // The two branches differ only in the X coefficient; their Y lines are identical.
        if (Singleton<ItemManager>.Instance.FlagCheckNum(6))
        {
            float normalRodCoefficient = Bass3Define.ProfessionalRodCoefficient;
            // ロッド一本
            mFightFrame[0].transform.SetLocalPositionX(Bass3Define.NormalRodFreamX[0] * divideX * normalRodCoefficient);
            mFightFrame[1].transform.SetLocalPositionX(Bass3Define.NormalRodFreamX[1] * divideX * normalRodCoefficient);
            mFightFrame[2].transform.SetLocalPositionX(Bass3Define.NormalRodFreamX[1] * divideX * normalRodCoefficient);
            mFightFrame[3].transform.SetLocalPositionX(Bass3Define.NormalRodFreamX[0] * divideX * normalRodCoefficient);

            // Sprites 0 and 1 share the first Y offset, and 2 and 3 share the second, so 0, 1, 2
            // and 3 go round the rectangle in order.
            mFightFrame[0].transform.SetLocalPositionY(Bass3Define.NormalRodFreamY[0] * divideY * arrayGameCoefficient);
            mFightFrame[1].transform.SetLocalPositionY(Bass3Define.NormalRodFreamY[0] * divideY * arrayGameCoefficient);
            mFightFrame[2].transform.SetLocalPositionY(Bass3Define.NormalRodFreamY[1] * divideY * arrayGameCoefficient);
            mFightFrame[3].transform.SetLocalPositionY(Bass3Define.NormalRodFreamY[1] * divideY * arrayGameCoefficient);

        }
        else
        {
            float normalRodCoefficient = Bass3Define.NormalRodCoefficient;
            // ロッド一本
            mFightFrame[0].transform.SetLocalPositionX(Bass3Define.NormalRodFreamX[0] * divideX * normalRodCoefficient);
            mFightFrame[1].transform.SetLocalPositionX(Bass3Define.NormalRodFreamX[1] * divideX * normalRodCoefficient);
            mFightFrame[2].transform.SetLocalPositionX(Bass3Define.NormalRodFreamX[1] * divideX * normalRodCoefficient);
            mFightFrame[3].transform.SetLocalPositionX(Bass3Define.NormalRodFreamX[0] * divideX * normalRodCoefficient);

            mFightFrame[0].transform.SetLocalPositionY(Bass3Define.NormalRodFreamY[0] * divideY * arrayGameCoefficient);
            mFightFrame[1].transform.SetLocalPositionY(Bass3Define.NormalRodFreamY[0] * divideY * arrayGameCoefficient);
            mFightFrame[2].transform.SetLocalPositionY(Bass3Define.NormalRodFreamY[1] * divideY * arrayGameCoefficient);
            mFightFrame[3].transform.SetLocalPositionY(Bass3Define.NormalRodFreamY[1] * divideY * arrayGameCoefficient);
        }
    }
}
