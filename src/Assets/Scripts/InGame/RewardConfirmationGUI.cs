using UnityEngine;
using UnityEngine.UI;

public class RewardConfirmationGUI : MonoBehaviour
{
    //外部属性：コイン枚数のテキスト
	[SerializeField]
	private Text[] m_CoinNum;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	//クラスのオブジェクトがアクティブになったら呼ばれる
	private void OnEnable()
	{
		// There is one text per reward tier. TournamentRewardCoin needs at least as many entries
		// as m_CoinNum. The texts are refreshed each time the window is enabled.
		for( int i = 0; i < m_CoinNum.Length; ++i )
		{
			m_CoinNum[i].text = "×" + Bass3Define.TournamentRewardCoin[i].ToString();
		}
	}

	//閉じるボタンを押したらウインドウを消す
	private void CloseRewardConfirmationGUI()
	{
		Singleton<SoundManager>.Instance.PlaySE("seCancel" );
		gameObject.SetActive( false );
	}
}
