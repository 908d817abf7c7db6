/*
 * Draws a row of small icons for active items, ordered by remaining time. mUseItemParam holds one
 * entry per active item, and entry i is drawn by icon slot i. OnEnable rebuilds the list. Update
 * adds newly active items, refreshes each timer from ItemManager, sorts with the longest time
 * first, shows live entries and removes expired ones. Icons below 3.0 remaining blink through a
 * clamped sine alpha. Finally Update places every slot with one of two layouts chosen by
 * mDrawItemIconFlag, scaled by screen resolution.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemIconGUI : MonoBehaviour {

	/// <summary>
	/// alpha is an accumulating phase passed to Mathf.Sin, not an opacity itself.
	/// </summary>
	[System.Serializable]
	public class UseItemParam
	{
		public int		index;// 取得できるアイテムのインデックス
		public float	time;// 経過時間
		public float	alpha;// アルファ値情報
	};


    [SerializeField]
    private tk2dSprite[] m_ItemIcon;
	private List<UseItemParam> mUseItemParam;
	/// <summary>
	/// True gives the fight layout and false the boat-move layout. SetPosFight and SetPosBoatMove
	/// set it.
	/// </summary>
	private bool mDrawItemIconFlag;

	void Start () {
	}

	/// <summary>
	/// Hides every slot first, so only entries that pass the redraw below become visible again
	/// after re-enabling.
	/// </summary>
	void OnEnable()
	{
		if( mUseItemParam == null)
		{
			mUseItemParam = new List<UseItemParam>();
		}

		for( int i = 0; i < Bass3Define.DrawItemCount; i++  )
		{
            m_ItemIcon[i].gameObject.SetActive(false);
		}

		int itemIndex = 0;
		for( int i = 0; i < Bass3Define.DrawItemCount; i++ )
		{
			itemIndex = Bass3Define.DrawIconID[i];
			

			// アイテムがあるなら
			if (ItemManager.Instance.FlagCheckNum(itemIndex))
			{
				bool b = false;
				for( int j = 0; j <  mUseItemParam.Count; j++ )
				{
					if( itemIndex ==  mUseItemParam[j].index )
					{
						 b = true;
					}
				}
				// List内に入ってなかったら
				if( b == false )
				{
					UseItemParam m = new UseItemParam();
					m.index = itemIndex;
					m.time = (float)ItemManager.Instance.ReturnItemTimer(itemIndex);
					m.alpha = 1.0f;
					mUseItemParam.Add (m);
				}
			}
			else
			{
				// もし、使用中の中にアイテムがあったら
				for( int j = 0; j <  mUseItemParam.Count; j++ )
				{
					if( itemIndex ==  mUseItemParam[j].index )
					{
						m_ItemIcon[j].color = new Color(m_ItemIcon[j].color.r, m_ItemIcon[j].color.g, m_ItemIcon[j].color.b, 1.0f);
                        m_ItemIcon[j].gameObject.SetActive(false);
						mUseItemParam.RemoveAt(j);
					}
				}
			}
		}
		
		if (mUseItemParam != null)
		{
			// 時間更新
			for( int i = 0; i < mUseItemParam.Count; i++ )
			{
				mUseItemParam[i].time = (float)ItemManager.Instance.ReturnItemTimer(mUseItemParam[i].index);
			}
			
			// ソートと表示するものだけ表示
			mUseItemParam.Sort(SortTime);
			mUseItemParam.Reverse();
			for( int i = 0; i < mUseItemParam.Count; i++ )
			{
				
				if( mUseItemParam[i].time > 0.0f )
				{
                    // Sprite names use the two-digit item index, e.g. index 7 gives
                    // item_icon_s_07.
                    m_ItemIcon[i].SetSprite("item_icon_s_" + mUseItemParam[i].index.ToString("D2"));
                    m_ItemIcon[i].gameObject.SetActive(true);
				}
				else
				{
                    m_ItemIcon[i].gameObject.SetActive( false );
					mUseItemParam.RemoveAt(i);
				}
			}
		}	
	}


	/// <summary>
	/// Ascending comparison on time: returns 1 when a has more time, -1 when it has less, and 0 on
	/// a tie.
	/// </summary>
	static int SortTime( UseItemParam a, UseItemParam b )
	{
		if( a.time > b.time)
		{
			return 1;
		}
		else if( a.time < b.time )
		{
			return -1;
		}
		return 0;
	}

	/// <summary>
	/// Each frame repeats the add, refresh, sort and draw steps of OnEnable. A newly added item
	/// starts at full opacity.
	/// </summary>
	void Update () {
		
		
		//////////////////////// アイテム効果付き.
		int itemIndex = 0;
		for( int i = 0; i < Bass3Define.DrawItemCount; i++ )
		{
			itemIndex = Bass3Define.DrawIconID[i];

			// アイテムがあるなら
			if (ItemManager.Instance.FlagCheckNum(itemIndex))
			{
				bool b = false;
				for( int j = 0; j <  mUseItemParam.Count; j++ )
				{
					if( itemIndex ==  mUseItemParam[j].index )
					{
						b = true;
					}
				}
				// List内に入ってなかったら
				if( b == false )
				{
					UseItemParam m = new UseItemParam();
					m.index = itemIndex;
					m.time = (float)ItemManager.Instance.ReturnItemTimer(itemIndex);
					m.alpha = 1.0f;
					mUseItemParam.Add (m);
					
					m_ItemIcon[i].color = new Color(m_ItemIcon[i].color.r, m_ItemIcon[i].color.g, m_ItemIcon[i].color.b, 1.0f);

				}
			}
		}

		if (mUseItemParam != null)
		{
			// 時間更新
			for( int i = 0; i < mUseItemParam.Count; i++ )
			{
				mUseItemParam[i].time = (float)ItemManager.Instance.ReturnItemTimer(mUseItemParam[i].index);
			}
			
			// ソートと表示するものだけ表示
			mUseItemParam.Sort(SortTime);
			mUseItemParam.Reverse();
			for( int i = 0; i < mUseItemParam.Count; i++ )
			{
				if( mUseItemParam[i].time > 0.0f )
				{
                    m_ItemIcon[i].SetSprite("item_icon_s_" + mUseItemParam[i].index.ToString("D2"));
                    m_ItemIcon[i].gameObject.SetActive(true);

					m_ItemIcon[i].color = new Color(m_ItemIcon[i].color.r, m_ItemIcon[i].color.g, m_ItemIcon[i].color.b, 1.0f);
				}
				else
				{
					m_ItemIcon[i].color = new Color(m_ItemIcon[i].color.r, m_ItemIcon[i].color.g, m_ItemIcon[i].color.b, 1.0f);

                    m_ItemIcon[i].gameObject.SetActive(false);
					mUseItemParam.RemoveAt(i);
				}
			}
		}



		// アイテムが切れる一定時間でアルファ値をアニメーションさせる.
		if (mUseItemParam != null)
		{
			// アルファ値分岐.
			for( int i = 0; i < mUseItemParam.Count; i++ )
			{
				mUseItemParam[i].time = (float)ItemManager.Instance.ReturnItemTimer(mUseItemParam[i].index);
			}
			for( int i = 0; i < mUseItemParam.Count; i++ )
			{
				if( mUseItemParam[i].time > 0.0f &&
				   ItemManager.Instance.FlagCheckNum(mUseItemParam[i].index))
				{
					m_ItemIcon[i].gameObject.SetActive(true);

					// Below 3.0 remaining, the phase grows by rate × deltaTime and opacity follows
					// its sine. Example: from 1.0 the sine is about 0.84, peaks near 1.57, then
					// falls, so the icon pulses. The result is clamped to GameManager's min and
					// max.
					if( mUseItemParam[i].time < 3.0f )
					{
						mUseItemParam[i].alpha += Singleton<GameManager>.Instance.UseItemIconAlphaAnimaTime * Time.deltaTime;
						m_ItemIcon[i].color = new Color(m_ItemIcon[i].color.r, m_ItemIcon[i].color.g, m_ItemIcon[i].color.b, Mathf.Sin (mUseItemParam[i].alpha));

						// 指定した値に下げてしまうとアニメーションにならないので指定値以上にはならないようにする.
						if(m_ItemIcon[i].color.a > Singleton<GameManager>.Instance.UseItemIconAlphaMax)
						{
							m_ItemIcon[i].color = new Color(m_ItemIcon[i].color.r, m_ItemIcon[i].color.g, m_ItemIcon[i].color.b, Singleton<GameManager>.Instance.UseItemIconAlphaMax);
						}
						// 指定した値に下げてしまうとアニメーションにならないので指定値以下にはならないようにする.
						else if(m_ItemIcon[i].color.a < Singleton<GameManager>.Instance.UseItemIconAlphaMin)
						{
							m_ItemIcon[i].color = new Color(m_ItemIcon[i].color.r, m_ItemIcon[i].color.g, m_ItemIcon[i].color.b, Singleton<GameManager>.Instance.UseItemIconAlphaMin);
						}
							
					}
				}
				else
				{
					m_ItemIcon[i].color = new Color(m_ItemIcon[i].color.r, m_ItemIcon[i].color.g, m_ItemIcon[i].color.b, 1.0f);
                    m_ItemIcon[i].gameObject.SetActive( false );
					mUseItemParam.RemoveAt(i);
				}
			}
		}	
		


		
		
		//位置調整
		Vector2 iconPos = Singleton<AppInfo>.Instance.ResolutionScale;
		if( mDrawItemIconFlag )
		{
			Vector2 pos = new Vector2(0.0f,0.0f);
			for( int i  = 0; i < Bass3Define.DrawItemCount; i++ )
			{
				pos.x = iconPos.x * Bass3Define.ItemIconFightX[i];// 画面の解像度によってかわる
				pos.y = iconPos.y * Bass3Define.ItemIconFightY;

                m_ItemIcon[i].transform.SetLocalPositionX(pos.x);
                m_ItemIcon[i].transform.SetLocalPositionY(pos.y);
			}
		}
		else
		{
			Vector2 pos = new Vector2(0.0f,0.0f);
			for( int i  = 0; i < Bass3Define.DrawItemCount; i++ )
			{
				pos.x = iconPos.x * Bass3Define.ItemIconBoatMoveX[i];// 画面の解像度によってかわる
				pos.y = iconPos.y * Bass3Define.ItemIconBoatMoveY;

                m_ItemIcon[i].transform.SetLocalPositionX(pos.x);
                m_ItemIcon[i].transform.SetLocalPositionY(pos.y);
			}
		}
	}
	//ボートを動かしてる自分視点で移動
	public void SetPosBoatMove()
	{
		mDrawItemIconFlag = false;
	}
	// バスと戦っている.
	public void SetPosFight()
	{
		mDrawItemIconFlag = true;
	}
}
