/*
 * Shows a time limit and a stroke count on two NumberCounter displays, packing minutes and seconds
 * into one integer read as mm·ss.
 */
using UnityEngine;

public class GameLimitNumbers : MonoBehaviour
{
    [SerializeField]
    tk2dSprite titleSprite;
    [SerializeField]
    NumberCounter timeNumbers;
    [SerializeField]
    NumberCounter strokeNumbers;
    [SerializeField]
    string timeTitleSpriteName;
    [SerializeField]
    string strokeTitleSpriteName;
    [SerializeField]
    GameObject timeComma;

    public void SetTime(float time)
    {
        float minite = time / 60.0f;
        float second = time % 60.0f;

        // Minutes times 100 plus seconds: 125 seconds gives 2 and 5, so 205 is sent.
        int sendNum = (int)minite * 100 + (int)second;

        timeNumbers.SetNum(sendNum);
    }

    public void SetClearTime(float time, float timeLimit)
    {
        // Counts down: the remaining time is shown, not the elapsed time.
        float nLastTime = timeLimit - time;
 
        float minite = nLastTime / 60.0f;
        float second = nLastTime % 60.0f;

        int sendNum = (int)minite * 100 + (int)second;

        // 1秒でなるといやなので加算
        timeNumbers.SetNum(sendNum + 1);
    }

    public void SetStroke(int num)
    {
        strokeNumbers.SetNum(num);
    }
}
