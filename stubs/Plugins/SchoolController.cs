// Stand-in for the Fish Flocking asset's SchoolController (Unluck Software) as the game customised it: a school's spawn area and the group a fishing point sets.
using UnityEngine;

public class SchoolController : MonoBehaviour
{
	// 魚を配置する層 (DebugParams' setting; GameManager counts catches for four of them)
	public enum PositionType
	{
		None,
		Top,
		Middle,
		Bottom,
	}

	public float _spawnSphere = 3f;			// 出現範囲 (x)
	public float _spawnSphereDepth = 3f;	// 出現範囲 (z)

#pragma warning disable 414
	[SerializeField] SchoolChild.SizeType m_FishSize = SchoolChild.SizeType.None;
	[SerializeField] Vector3 m_BasePosition;
	[SerializeField] float m_Area;
#pragma warning restore 414

	// 出現範囲内のランダムな位置
	public Vector3 GetRandomBasePosition()
	{
		Vector3 pos = transform.position;
		pos.x += Random.Range(-_spawnSphere, _spawnSphere);
		pos.z += Random.Range(-_spawnSphereDepth, _spawnSphereDepth);
		return pos;
	}

	// 群れのサイズ、位置、範囲
	public void SetFishScaleNum(SchoolChild.SizeType size, Vector3 basePosition, float area)
	{
		m_FishSize = size;
		m_BasePosition = basePosition;
		m_Area = area;
	}
}
