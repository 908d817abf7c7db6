/*
 * Centres rows of tk2d sprites horizontally on a marker point. Each StringSpriteData pairs a row
 * of sprites with a Transform whose local x marks the row's centre. SetAligned is called from
 * outside and lays out every row in turn.
 */
using UnityEngine;

public class StringSprite : MonoBehaviour {
	
	///UI表示用
	//データ格納用
	[System.Serializable]
	private class StringSpriteData
	{
		//説明文
		[SerializeField]
		public tk2dSprite[] descriptionLine;
		
		//中央位置
		[SerializeField]
		public Transform   descriptionLinePoint;
	}
	
	//説明文を格納
	[SerializeField]
	private StringSpriteData[] stringSpriteData;
	
	//中央寄せのメソッド
	public void SetAligned()
	{
		foreach(StringSpriteData spData in stringSpriteData)
		{
			SetCenterAligned(spData.descriptionLine, spData.descriptionLinePoint.localPosition);
		}
	}
	
	//中央寄せの処理
	private void SetCenterAligned(tk2dSprite[] target_sprite, Vector3 markPoint)
	{
		//中央位置
		float horizontal_pos = markPoint.x;
		
		//長さを取っておく
		float horizontal_size = 0;
		
		//自身の描画文字を横に並べる
		foreach( tk2dSprite sp in target_sprite)
		{
			// Null, inactive and unrendered sprites are skipped in both passes; the two filters
			// must match, or the measured width will differ from the laid-out width.
			if( sp == null )
			{
				continue;
			}
		
			//非表示になっているものは対象外
			if( ! sp.gameObject.activeInHierarchy )
			{
				continue;
			}
		
			if( ! sp.gameObject.GetComponent<Renderer>().enabled )
			{
				continue;
			}
		
			horizontal_size += sp.GetBounds().size.x;
		}
		
			// The left edge is the centre minus half the total width. With widths 10, 20 and 30
			// and a centre of 0, the row starts at −30 and the sprite centres land at −25, −10 and
			// 15.
			horizontal_pos -= (horizontal_size / 2);

		
		//自身の描画文字を横に並べる
		foreach( tk2dSprite sp in target_sprite)
		{
			if( sp == null )
			{
				continue;
			}
			
			//非表示になっているものは対象外
			if( ! sp.gameObject.activeInHierarchy )
			{
				continue;
			}
			if( ! sp.gameObject.GetComponent<Renderer>().enabled )
			{
				continue;
			}
		
			// Each sprite's local x is set to its own centre, and its y and z are kept.
			sp.gameObject.transform.localPosition = 
				new Vector3(sp.GetBounds().size.x  / 2 + horizontal_pos, 
					sp.gameObject.transform.localPosition.y, sp.gameObject.transform.localPosition.z);
			
			horizontal_pos += sp.GetBounds().size.x;
		}
	}
}
