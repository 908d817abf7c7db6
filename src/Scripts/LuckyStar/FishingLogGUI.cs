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
		foreach (var data in fishData) {
			if(data != null) {
				data.SetFishData (10, 10, 10.0f, 10.0f,"fish_name_common_00_en");
			}
		}
    }

    public void TouchArrowUp() {

        nowPage += oneTouchMove;
        if ( nowPage >= fishData.Length ) nowPage -= fishData.Length;

        SortFishData();
    }

    public void TouchArrowDown() {

        nowPage -= oneTouchMove;
        if ( nowPage < 0 ) nowPage += fishData.Length;

        SortFishData();
    }

    // 図鑑でリストSORTした時に実行
    private void SortFishData() {
    }

}
