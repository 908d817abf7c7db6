/*
 * Credits a fixed coin amount after each of six purchases, with one handler per slot of the
 * inspector's coinNums list. Each handler adds its amount through AddCoin, which also saves the
 * game, and writes a debug log line.
 */
using UnityEngine;

public class CoinStoreMenu : MonoBehaviour
{
	/// <summary>
	/// Needs at least six entries; handler N reads index N, and a shorter array throws when that
	/// handler runs.
	/// </summary>
	[SerializeField]
	private int[] coinNums;

	public void OnPurchasedCoin0()
	{
		AddCoin(coinNums[0]);
		Singleton<DebugManager>.Instance.DebugLog("OnPurchasedCoin0");
	}

	public void OnPurchasedCoin1()
	{
		AddCoin(coinNums[1]);
		Singleton<DebugManager>.Instance.DebugLog("OnPurchasedCoin1");
	}

	public void OnPurchasedCoin2()
	{
		AddCoin(coinNums[2]);
		Singleton<DebugManager>.Instance.DebugLog("OnPurchasedCoin2");
	}

	public void OnPurchasedCoin3()
	{
		AddCoin(coinNums[3]);
		Singleton<DebugManager>.Instance.DebugLog("OnPurchasedCoin3");
	}

	public void OnPurchasedCoin4()
	{
		AddCoin(coinNums[4]);
		Singleton<DebugManager>.Instance.DebugLog("OnPurchasedCoin4");
	}

	public void OnPurchasedCoin5()
	{
		AddCoin(coinNums[5]);
		Singleton<DebugManager>.Instance.DebugLog("OnPurchasedCoin5");
	}

	/// <summary>
	/// Saving right after adding keeps the new balance in the saved data.
	/// </summary>
	private void AddCoin(int coin)
	{
		Singleton<GameManager>.Instance.AddPlayerMoney(coin);
		Singleton<GameManager>.Instance.Save();
	}
}
