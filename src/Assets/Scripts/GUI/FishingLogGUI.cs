/*
 * Fills a fixed row of FishData slots with the player's caught fish, starting at nowPage. The
 * slots are refreshed when the panel opens and after each arrow press. Each press moves nowPage by
 * oneTouchMove and wraps it around the fish count.
 */
using UnityEngine;

public class FishingLogGUI : GUIBase {

    [SerializeField]
    private FishData[] fishData;
    private int nowPage;
    [SerializeField]
    private int oneTouchMove = 3;
    [SerializeField]
    private int dispAllOnePage = 7;

    public override void OpenStart() {
		SortFishData();
    }

    public void TouchArrowUp() {

        int count = Singleton<PlayerManager>.Instance.getFishList().Count;
        nowPage += oneTouchMove;
        // Example: with 10 fish, nowPage 9 plus 3 gives 12, which wraps to 12 % 10 = 2. With an
        // empty list, nowPage becomes 0.
        if ( nowPage >= count ) nowPage = ( count > 0 ) ? nowPage % count : 0;

        SortFishData();
    }

    public void TouchArrowDown() {

        int count = Singleton<PlayerManager>.Instance.getFishList().Count;
        nowPage -= oneTouchMove;
        // C# % keeps the sign, so count is added back. Example: with 10 fish, 1 - 3 = -2, and (-2
        // % 10 + 10) % 10 = 8.
        if ( nowPage < 0 ) nowPage = ( count > 0 ) ? ( ( nowPage % count ) + count ) % count : 0;

        SortFishData();
    }

    // 図鑑でリストSORTした時に実行
    private void SortFishData() {
		System.Collections.Generic.List<PlayerManager.PlayerGetFishList> list = Singleton<PlayerManager>.Instance.getFishList();
		string langStr = (LanguageManager.Instance.inLanguage == SystemLanguage.Japanese)? "jp" : "en";
		for (int i = 0; i < fishData.Length; i++) {
			if(fishData[i] != null) {
				// nowPage から順に釣った魚を表示 (FishLogGUI と同じ時刻・単位)
				int index = nowPage + i;
				// Slots past the end of the list are hidden, not wrapped, so a window near the end
				// shows fewer fish.
				fishData[i].gameObject.SetActive(index < list.Count);
				if(index >= list.Count) continue;
				float weight = list[index].weight;
				float length = list[index].length;
				// When CheckLanguage is true, weight and length are divided by the Bass3Define
				// unit constants. The name key follows this pattern: fishType 3 in English gives
				// "fish_name_common_03_en".
				if( Singleton<GameManager>.Instance.CheckLanguage() ) {
					weight /= Bass3Define.OneLbs;
					length /= Bass3Define.OneInch;
				}
				fishData[i].SetFishData (list[index].hourTime, list[index].minuteTime, weight, length, "fish_name_common_" + ((int)list[index].fishType).ToString("D2") + "_" + langStr);
			}
		}
    }

}
