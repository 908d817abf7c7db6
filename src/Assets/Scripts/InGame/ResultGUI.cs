/*
 * Result screen that sets its three counters to 10 and the guide icon to the second configured
 * sprite name when opened, so guidIconName needs at least two entries; NextScene sends the weekly
 * fish data before loading MainMenu.
 */
using UnityEngine;

public class ResultGUI : GUIBase {
	[SerializeField]
	private NumberCounter CoinNumber;
	[SerializeField]
	private NumberCounter minutesNumber;
	[SerializeField]
	private NumberCounter seconsNumber;
	//案内ボタンのアイコン
	[SerializeField]
	private tk2dSprite guidIcon;
	[SerializeField]
	private string[] guidIconName;
	
	public override void OpenStart()
	{
		CoinNumber.SetNum(10);
		minutesNumber.SetNum(10);
		seconsNumber.SetNum(10);
		guidIcon.SetSprite(guidIconName[1]);
	}
	
	//だたスコアを集計するのでネクストシーン
	public void NextScene()
	{
		Singleton<GameManager>.Instance.SendWeeklyFishData();
		Singleton<GameManager>.Instance.LoadNextScene("MainMenu");
	}
}
