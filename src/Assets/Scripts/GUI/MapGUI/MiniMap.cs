/*
 * Shows the minimap sprite for the current course, named "g_map" plus the course type as a
 * two-digit number, such as "g_map03".
 */
using UnityEngine;

public class MiniMap : MonoBehaviour
{
	[SerializeField]
	private tk2dSprite m_MiniMap;

	private void Start()
	{
		if (m_MiniMap)
		{
			m_MiniMap.SetSprite("g_map" + ((int)Singleton<GameManager>.Instance.getCourseType()).ToString("D2"));
		}
	}

	private void Update()
	{
	}
}
