/*
 * Each frame, colors the gauge segments by the player's appeal point, then decays that value and
 * clamps it to 0 through 20.
 */
using UnityEngine;

public class AppealGauge : MonoBehaviour {

    private const float MaxAppealPoint = 20.0F;         /// 最大アピール値
    private const float MinAppealPoint = 0.0F;          /// 最小アピール値
    private const float SubAppealPoint = 4.0F;          /// 減らすアピール値
    [SerializeField]
    private GameObject[] m_ColorBarSprite;              /// 色の部分

    // private 
    private readonly UnityEngine.Color32 mDefaultColor = new UnityEngine.Color32(198, 198, 198, 255);
    private readonly UnityEngine.Color32[] mColorType = new UnityEngine.Color32[]{
      new UnityEngine.Color32(253, 255, 0, 255),
      new UnityEngine.Color32(255, 192, 0, 255),
      new UnityEngine.Color32(255, 126, 0, 255),
      new UnityEngine.Color32(255, 54, 0, 255),
      new UnityEngine.Color32(255, 0, 0, 255),
    };                                                  /// 色の種類

    void Start()
    {
    }

    /// <summary>
    /// アピール値に応じてゲージの色を更新し、アピール値を減らす.
    /// </summary>
    void Update()
    {
        int colormaxindex = 0;
        for(int i = 0;i < m_ColorBarSprite.Length;i++)
        {
            // Each segment covers 20 divided by the segment count, and it is lit when its start is
            // below the appeal point. With 10 segments and appeal 7, segments 0 to 3 light, and
            // i/2 gives them colors 0, 0, 1 and 1.
            if (i * (MaxAppealPoint / m_ColorBarSprite.Length) < Singleton<PlayerManager>.Instance.Player.AppealPoint)
            {
                colormaxindex = i / (int)(MaxAppealPoint / m_ColorBarSprite.Length);
                m_ColorBarSprite[i].GetComponent<tk2dSprite>().color = mColorType[colormaxindex];
            }
            else
            {
                m_ColorBarSprite[i].GetComponent<tk2dSprite>().color = mDefaultColor;
            }
        }
        // At 10 or more, appeal decays by 60 percent per second, so 15 loses 9 per second. Below
        // 10, it drops a fixed 4 per second.
        if (Singleton<PlayerManager>.Instance.Player.AppealPoint >= 10)
        {
            Singleton<PlayerManager>.Instance.Player.AppealPoint -= Singleton<PlayerManager>.Instance.Player.AppealPoint * 0.6f * Time.deltaTime;
        }
        else
        {
            Singleton<PlayerManager>.Instance.Player.AppealPoint -= 4.0f * Time.deltaTime;
        }
        // Clamping runs after decay, so any value raised past 20 elsewhere is held at the maximum.
        if (Singleton<PlayerManager>.Instance.Player.AppealPoint >= 20)
        {
            Singleton<PlayerManager>.Instance.Player.AppealPoint = 20;
        }
        if(Singleton<PlayerManager>.Instance.Player.AppealPoint <= 0)
        {
            Singleton<PlayerManager>.Instance.Player.AppealPoint = 0;
        }
    }
}
