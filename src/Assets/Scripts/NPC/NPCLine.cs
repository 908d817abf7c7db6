/*
 * Draws an NPC's fishing line as 30 points between the rod tip and this object. LateUpdate first
 * runs LineMain, which refreshes both end positions and sets or clamps the sag vector hari from
 * the shared line mode. LineMain then stores each point as an offset from the rod tip, and
 * LineDraw adds the rod-tip position back and writes the points into the LineRenderer. GlLineDraw
 * draws the same offsets with immediate-mode GL lines.
 */
using UnityEngine;

public class NPCLine : MonoBehaviour
{
    //リトリーブとは釣り用語で「仕掛けを上げる行動」の事です
    [SerializeField] private Material	_Material;
	[SerializeField] private GameObject	_RodTip;
	private LineRenderer                mLineRenderer;
	[SerializeField] private float      _FarLineLengthBase;
	[SerializeField] private float      _FarLineWidthBase;
	private bool isParentFind;

	public enum NpcMode
	{
		Wait,
		Casting,
		Ritriave,
		LandingDemo,
		Fishing,
		Wall,
	}
	
	/// <summary>
	/// Vertex count of the renderer; mLinePos holds one offset per vertex, measured from the rod
	/// tip.
	/// </summary>
	private const int LinePoints = 30;
	/// <summary>
	/// Clamp ranges for the vertical sag hari.y: it may hang down as far as -2 but is never allowed
	/// above 0.
	/// </summary>
	private const float RitriaveMinStretch = -2.0f;
	private const float RitriaveMaxStretch = 0.0f;
	private const float FightMinStretch = -2.0f;
	private const float FightMaxStretch = 0.0f;

	private float       mCastPointLength;

	private Vector3[] mLinePos = new Vector3[LinePoints];

	[SerializeField] private GameObject mLure;
	[SerializeField] private GameObject		mCastingGUI;
	private const float		_Width = 0.0023f;
	[SerializeField] private NPCInformation	m_NPCInformation;

	public static object Mode { get; private set; }

	void Start()
	{
		if( _Material == null )
		{
			Debug.LogError( gameObject.name + ": _Material is not found" );
		}
		if( _RodTip == null )
		{
			Debug.LogError( gameObject.name + ": _RodTip is not found" );
		}

		mLineRenderer = gameObject.GetComponent<LineRenderer>();
		// Must match LinePoints, because LineDraw writes indices 0 to 29.
		mLineRenderer.SetVertexCount( LinePoints );

		// Slot 0 is the rod-tip end and slot 1 is the end at this object.
		setLineObj( 0, _RodTip, new Vector3( 0.0f, 0.0f, 0.0f ) );
		setLineObj( 1, gameObject, new Vector3( 0.0f, 0.0f, 0.0f ) );
	}

	void LateUpdate()
	{
		LineMain();
		LineDraw();
	}
	private void setLineObj(int no, GameObject obj, Vector3 pos )
	{
		m_NPCInformation.LineInfo.line[no].obj  = obj;
		m_NPCInformation.LineInfo.line[ no ].pos  = obj.transform.position;
		m_NPCInformation.LineInfo.line[ no ].pos2 = pos;
	}

	private void LineMain()
	{
		// Without both ends, the point offsets and isVisible keep their previous values.
		if( m_NPCInformation.LineInfo.line[ 0 ].obj == null || m_NPCInformation.LineInfo.line[ 1 ].obj == null )
		{
			return;
		}
		m_NPCInformation.LineInfo.isVisible = true;
		mLineRenderer.SetWidth( _Width, _Width );

		m_NPCInformation.LineInfo.line[ 0 ].pos = m_NPCInformation.LineInfo.line[ 0 ].obj.transform.position;
		m_NPCInformation.LineInfo.line[ 1 ].pos = m_NPCInformation.LineInfo.line[ 1 ].obj.transform.position;

		switch( m_NPCInformation.LineInfo.mode )
		{

		case Line.Mode.Wait:
		case Line.Mode.Wall:
			m_NPCInformation.LineInfo.hari.y = 0.5f;

			break;

		// Retrieve only clamps the sag: a Wait value of 0.5 becomes 0 and a value of -3 becomes
		// -2.
		case Line.Mode.Ritriave:
			if( m_NPCInformation.LineInfo.hari.y <= RitriaveMinStretch )
			{
				m_NPCInformation.LineInfo.hari.y = RitriaveMinStretch;
			}
			if( m_NPCInformation.LineInfo.hari.y >= RitriaveMaxStretch )
			{
				m_NPCInformation.LineInfo.hari.y = RitriaveMaxStretch;
			}
			break;
		case Line.Mode.LandingDemo:
			float landingTop = 0;
			if( landingTop < 0.0f )
			{
				landingTop = 0.0f;
			}
			// landingTop is always 0 here, so the landing demo draws a straight line.
			m_NPCInformation.LineInfo.hari.y = landingTop;
			break;

		case Line.Mode.Fishing:
			RodButtonGUI rodButtonGUI = Singleton<FishManager>.Instance.getRodButtonGUI();
			if( m_NPCInformation.LineInfo.mode == Line.Mode.Fishing )
			{
				// Sag rises 2 units per second and is then clamped, so it climbs from -2 to 0 in
				// one second and stays there.
				m_NPCInformation.LineInfo.hari.y += 2.0f * Time.deltaTime;
			}
			if( m_NPCInformation.LineInfo.hari.y <= FightMinStretch )
			{
				m_NPCInformation.LineInfo.hari.y = FightMinStretch;
			}
			if( m_NPCInformation.LineInfo.hari.y >= FightMaxStretch )
			{
				m_NPCInformation.LineInfo.hari.y = FightMaxStretch;
			}
			break;
		}

		Vector3 diff = m_NPCInformation.LineInfo.line[ 1 ].pos - m_NPCInformation.LineInfo.line[ 0 ].pos;
		// The last point lands exactly on the far end; index 0 is never written and stays zero, so
		// the first point sits at the rod tip.
		mLinePos[ 29 ] = diff;
		const int Num30 = 20;
		int i;
		// Points 1 to 19 ramp the sag up with a quarter sine: at i 10, s is sin(pi/4), about 0.71.
		for( i = 1; i < Num30; i++ )
		{
			float s = Mathf.Sin( ( Mathf.PI / 2.0f ) * i / Num30 );
			mLinePos[ i ] = diff * i / 30.0f + m_NPCInformation.LineInfo.hari * s;
		}
		const int Num30_10 = LinePoints - Num30;
		// Points 20 to 28 ramp the sag back down: s is 1 at i 20 and about 0.31 at i 28. The
		// deepest sag is two thirds of the way along, and there is none at the far end.
		for( ; i < ( LinePoints - 1 ); i++ )
		{
			float s = Mathf.Sin( ( Mathf.PI / 2.0f ) * ( LinePoints - i ) / Num30_10 );
			mLinePos[ i ] = diff * i / 30.0f + m_NPCInformation.LineInfo.hari * s;
		}
		m_NPCInformation.LineInfo.trans = m_NPCInformation.LineInfo.line[ 0 ].pos;
	}

	private void GlLineDraw()
	{
		// Camera.current is set only while a camera renders, so this must run from a render
		// callback; GUICamera-tagged and inactive cameras are skipped.
		if( Camera.current.tag == "GUICamera" || !Camera.current.isActiveAndEnabled )
		{
			return;
		}
		if( m_NPCInformation.LineInfo.isVisible == false )
		{
			return;
		}

		_Material.SetPass( 0 );
		GL.PushMatrix();
		GL.Begin( GL.LINES );
		for( int i = 0; i < ( LinePoints - 1 ); i++ )
		{
			Vector3 a = m_NPCInformation.LineInfo.line[ 0 ].pos + mLinePos[ i ];
			Vector3 b = m_NPCInformation.LineInfo.line[ 0 ].pos + mLinePos[ i + 1 ];
			GL.Vertex3( a.x, a.y, a.z );
			GL.Vertex3( b.x, b.y, b.z );
		}
		GL.End();
		GL.PopMatrix();
	}
	/// <summary>
	/// Each pass writes both ends of a segment, so inner vertices are set twice with the same
	/// absolute position (rod tip plus offset).
	/// </summary>
	private void LineDraw()
	{
		for( int i = 0; i < ( LinePoints - 1 ); i++ )
		{
			Vector3 a = m_NPCInformation.LineInfo.line[ 0 ].pos + mLinePos[ i ];
			Vector3 b = m_NPCInformation.LineInfo.line[ 0 ].pos + mLinePos[ i + 1 ];
			mLineRenderer.SetPosition( i, a );
			mLineRenderer.SetPosition( i + 1, b );
		}
	}
}
