/*
 * Draws the fishing line between the rod tip and the lure as a bent polyline of 30 points, and
 * keeps its shape in the LineInfo held by the PlayerManager singleton. Start registers the rod tip
 * as end 0 and this object as end 1. Each LateUpdate, LineMain refreshes both ends and adjusts the
 * sag vector hari from the line mode and player input. It then fills mLinePos with offsets from
 * the rod tip. LineDraw copies rod tip plus offset into the LineRenderer. GlLineDraw can draw the
 * same points with GL lines.
 */
using UnityEngine;

/**
 * ロッド（釣竿）とルアー間のライン（糸）を描く。
 */
public class Line : MonoBehaviour
{
    /**
     * 描画された糸がどういう状態かを識別するために使用。
     */
    public enum Mode
    {
        Wait,
        Casting,
        Ritriave,
        LandingDemo,
        Fishing,
        Wall,
    }

    private bool isParentFind = false;  //--- Is ParentFind ---//

    /**
     * 描画された糸は、30個の折れ線から構成される。
     */
    private const int LinePoints = 30;

    /**
     * 糸の状態に応じて引力を変える場合に使用。
     * ※メリ鰹専用だった名残で、まだ残ってる。他種鰹では未使用。
     */
    private const float RitriaveMinStretch = -2.0f;
    private const float RitriaveMaxStretch = 0.0f;
    /// <summary>
    /// In Fishing mode these limits are scaled by 0.15 where they are used, so the sag there stays
    /// between -0.3 and 0.
    /// </summary>
    private const float FightMinStretch = -2.0f;
    private const float FightMaxStretch = 0.0f;

    /**
     * GlLineDrawでの描画に使用するマテリアル。
     */
    [SerializeField]
    private Material _Material;

    /**
     * このオブジェクトは、ロッドとルアーのそれぞれの座標を
     * このオブジェクトの座標とする必要がある。
     * Inspectorで設定する。
     */
    [SerializeField]
    private GameObject _RodTip;

    /**
     * 遠くに見える釣り糸の見栄えを制御するパラメータ。初期状態。
     */
    [SerializeField]
    private float _FarLineLengthBase;

    /// <summary>
    /// LineMain divides the squared camera-to-rod-tip distance by _FarLineLengthBase and scales
    /// this value by the ratio. A zero length base gives an infinite or NaN ratio, not an
    /// exception.
    /// </summary>
    [SerializeField]
    private float _FarLineWidthBase;

    /**
     * Prefab参照
     */
    [SerializeField]
    private GameObject mLure;

    /**
     * FieldCastingに配置しているCastingGUIを確認するために使用。
     */
    [SerializeField]
    private GameObject mCastingGUI;

    /**
     * 実はこのスクリプトは、LineRendererにアタッチされる。
     * 同じオブジェクトであるため、Sceneのload前後では参照が変わる恐れがある。
     * Gameオブジェクトをクリーンにしたいため、Inspector上からアタッチではなく、
     * Codingの上で参照をとるようにしている。
     */
    private LineRenderer mLineRenderer;

    private float mCastPointLength = 0.0f;

    //--- Line private ---//
    //--- Line private変数 ---//
    private float _Width = 0.0015f;
    /// <summary>
    /// Offsets from the rod tip, not world positions. Index 0 is never written and stays zero,
    /// which puts the first point on the rod tip. The last index holds the full rod-to-lure vector.
    /// </summary>
    private Vector3[] mLinePos = new Vector3[LinePoints];

    // Use this for initialization
    void Start()
    {
        // Start only logs and carries on. A missing rod tip then throws when setLineObj reads its
        // transform.
        if (_Material == null)
        {
            Debug.LogError(gameObject.name + ": _Material is not found");
        }

        if (_RodTip == null)
        {
            Debug.LogError(gameObject.name + ": _RodTip is not found");
        }

        mLineRenderer = GetComponent<LineRenderer>();
        // Must equal LinePoints so that LineDraw's indices 0 to 29 fit the renderer.
        mLineRenderer.SetVertexCount(LinePoints);

        // End 0 is the origin that every mLinePos offset is measured from.
        setLineObj(0, _RodTip, new Vector3(0, 0, 0));

        // LineRendererの糸のもう一方は、ロッドではなく、ルアーに繋げる。
        setLineObj(1, gameObject, new Vector3(0, 0, 0));
    }

    // Update is called once per frame
    void LateUpdate()
    {
        // LineMain must run first, because LineDraw reads the mLinePos it fills. LateUpdate runs
        // after every Update, so both ends have already moved this frame.
        LineMain();

        LineDraw();	//釣糸の描画

        //--- CastingGUI表示中は糸を非表示にする ---//
        if (mCastingGUI.activeSelf)
        {
            mLineRenderer.enabled = false;
        }
        else
        {
            mLineRenderer.enabled = true;
        }
    }

    /// <summary>
    /// Stores the end object, its current world position, and the extra offset in pos2. LineMain
    /// later refreshes pos from obj every frame.
    /// </summary>
    private void setLineObj(int no, GameObject obj, Vector3 pos)
    {
        Singleton<PlayerManager>.Instance.LineInfo.line[no].obj = obj;
        Singleton<PlayerManager>.Instance.LineInfo.line[no].pos = obj.transform.position;
        Singleton<PlayerManager>.Instance.LineInfo.line[no].pos2 = pos;
    }

    private void LineMain()
    {
        //--- Set Singleton ---//
        //--- Singleton登録 ---//
        //--- Player ---//
        Player player = Singleton<PlayerManager>.Instance.Player;
        Player.Phase phase = player.CurrentPhase;
        if (phase == Player.Phase.gamestart)
        {
            Singleton<PlayerManager>.Instance.LineInfo.isVisible = false;
            // isVisible is cleared here so that GlLineDraw skips drawing during this phase.
            return;	//後は、フィールドシーンが起動後の初期化が終わってから。
        }

        // If either end is missing, the method returns early and isVisible keeps whatever it held
        // the frame before.
        if (Singleton<PlayerManager>.Instance.LineInfo.line[0].obj == null ||
            Singleton<PlayerManager>.Instance.LineInfo.line[1].obj == null)
        {
            //--- Linerendererで描かれるさかなとルアーの位置が、ラインの端点
            return;
        }

        Singleton<PlayerManager>.Instance.LineInfo.isVisible = true;

        Vector3 distance = Singleton<PlayerManager>.Instance.LineInfo.line[0].pos - Singleton<StageCameraManager>.Instance.getCurrentCamera().transform.position;
        float par = distance.sqrMagnitude / _FarLineLengthBase;
        float width = _FarLineWidthBase * par;
        mLineRenderer.SetWidth(_Width, _Width);

        Singleton<PlayerManager>.Instance.LineInfo.line[0].pos = Singleton<PlayerManager>.Instance.LineInfo.line[0].obj.transform.position;
        Singleton<PlayerManager>.Instance.LineInfo.line[1].pos = Singleton<PlayerManager>.Instance.LineInfo.line[1].obj.transform.position;

        // hari is added to each point, scaled by a sine weight, so its y bends the line off the
        // straight chord; negative values let it sag. Casting has no case and leaves hari
        // unchanged.
        switch (Singleton<PlayerManager>.Instance.LineInfo.mode)
        {
            //--- Case Linemode is wait or wall ---//
            //--- Line Modeがwaitおよびwallのとき ---//
            case Mode.Wait:
            case Mode.Wall:
                // A fixed 0.5 lifts the middle of the line above the chord.
                Singleton<PlayerManager>.Instance.LineInfo.hari.y = 0.5f;
                break;

            case Mode.Ritriave:

                //--- Line drop ---//
                //--- 糸の弛み制御 ---//
                if (Singleton<PlayerManager>.Instance.Player.ReelIn ||
                    Singleton<PlayerManager>.Instance.getLureStateInfo().IsAction)
                {
                    // At 2 per second, reeling moves the sag from -2 back to straight (0) in one
                    // second.
                    Singleton<PlayerManager>.Instance.LineInfo.hari.y += 2.0f * Time.deltaTime;
                }
                else
                {
                    Singleton<PlayerManager>.Instance.LineInfo.hari.y += -2.0f * Time.deltaTime;		//下方向に糸を伸ばす
                }

                //--- 釣竿から見て、糸が弛まない範囲を制御している。 ---//
                if (Singleton<PlayerManager>.Instance.LineInfo.hari.y <= RitriaveMinStretch)
                {
                    Singleton<PlayerManager>.Instance.LineInfo.hari.y = RitriaveMinStretch;
                }
                if (Singleton<PlayerManager>.Instance.LineInfo.hari.y >= RitriaveMaxStretch)
                {
                    Singleton<PlayerManager>.Instance.LineInfo.hari.y = RitriaveMaxStretch;
                }
                break;

            case Mode.LandingDemo:
                // Reads the tension written at the end of LineMain during the retrieve phases, so
                // the last retrieve sag carries into the landing demo. Negative values are cut to
                // 0.
                float hariY = Singleton<PlayerManager>.Instance.CastingInfo.tension;
                if (hariY < 0)
                {
                    hariY = 0;
                }
                Singleton<PlayerManager>.Instance.LineInfo.hari.y = hariY;
                break;
            case Mode.Fishing:		//--- Fishing ---//
                RodButtonGUI rodButtonGUI = Singleton<FishManager>.Instance.getRodButtonGUI();
                // Input is tested before the jump check, so reeling during a jump still raises the
                // line. The rate is 20 × 0.15 = 3 per second up, against 0.15 per second down.
                if (Singleton<PlayerManager>.Instance.Player.ReelIn ||
                    rodButtonGUI.IsLeftPressedEvent ||
                    rodButtonGUI.IsRightPressedEvent ||
                    rodButtonGUI.IsUpLeftButtonPress)
                {
                    //多分、ドラグを締めているわけではなく、完全にリールをまいている場合
                    Singleton<PlayerManager>.Instance.LineInfo.hari.y += 20.0f * Time.deltaTime * 0.15f;
                }
                else if (Singleton<FishManager>.Instance.IsJump)
                {
                    Singleton<PlayerManager>.Instance.LineInfo.hari.y = 0.0f;
                }
                else if (!Singleton<PlayerManager>.Instance.Player.ReelIn)
                {
                    Singleton<PlayerManager>.Instance.LineInfo.hari.y += -1.0f * Time.deltaTime * 0.15f;		//下方向に糸を伸ばす
                }

                // The clamp keeps the sag between -0.3 and 0, so raising stops at a straight line.
                if (Singleton<PlayerManager>.Instance.LineInfo.hari.y <= FightMinStretch * 0.15f)
                {
                    Singleton<PlayerManager>.Instance.LineInfo.hari.y = FightMinStretch * 0.15f;
                }
                if (Singleton<PlayerManager>.Instance.LineInfo.hari.y >= FightMaxStretch)
                {
                    Singleton<PlayerManager>.Instance.LineInfo.hari.y = FightMaxStretch;
                }
                break;
        }

        //この先、ロッドからにょろっとのびる糸の角度を生成している。（mLinePos配列へ格納）
        Vector3 dist = Singleton<PlayerManager>.Instance.LineInfo.line[1].pos - Singleton<PlayerManager>.Instance.LineInfo.line[0].pos;

        mLinePos[LinePoints - 1] = dist;

        //おそらく、投げフェーズの終盤でどれだけねじれるのか
        int end;
        if (phase == Player.Phase.WaitRitriave ||
            phase == Player.Phase.Ritriave)
        {
            Vector3 vec = Singleton<PlayerManager>.Instance.LineInfo.line[0].pos - Singleton<PlayerManager>.Instance.LineInfo.line[1].pos;
            float mag = vec.magnitude;
            end = (int)((Singleton<PlayerManager>.Instance.LineInfo.len - mag) / (Singleton<PlayerManager>.Instance.LineInfo.len / LinePoints));
            Singleton<PlayerManager>.Instance.CastingInfo.tension = Singleton<PlayerManager>.Instance.LineInfo.len - mag;
            float ff = Singleton<PlayerManager>.Instance.CastingInfo.tension * 0.2f;
            if (ff > 0)
            {
                ff *= -1;
            }
            // After this step the tension holds the current sag, which the LandingDemo case reads
            // back.
            Singleton<PlayerManager>.Instance.CastingInfo.tension = Singleton<PlayerManager>.Instance.LineInfo.hari.y;
        }
        // With 30 points, Wait gives end 21 (30 × 0.7) and every other phase gives end 6 (30 ×
        // 0.2). Fishing then overrides this with 24.
        end = (int)(LinePoints * ((phase == Player.Phase.Wait) ? 0.7f : 0.2f));

        //--- Fishingの場合だけ、折れ線の数を変えている。 ---//
        if (Singleton<PlayerManager>.Instance.LineInfo.mode == Mode.Fishing)
        {
            end = 24;
        }

        float ss;
        // The weight rises as sin(π/2 · i/end). For example, with end 6 and i 3 it is sin(π/4) ≈
        // 0.707, reaching 1 at index end.
        for (int i = 1; i < end; i++)		//0は初期値なので無視
        {
            ss = Mathf.Sin(Mathf.PI / 2f * i / end);
            mLinePos[i] = dist * i / LinePoints + Singleton<PlayerManager>.Instance.LineInfo.hari * ss;
        }
        int rest = LinePoints - end;
        // The weight falls from 1 at index end toward the lure. With end 6 (rest 24), i = 28 gives
        // sin(π/48) ≈ 0.065, so the sag peaks at end and fades at both ends.
        for (int i = end; i < LinePoints - 1; i++)	//最後は初期値なので無視
        {
            ss = Mathf.Sin(Mathf.PI / 2f * (LinePoints - i) / rest);		//←この数値が大きくなると急激に変化する
            mLinePos[i] = dist * i / LinePoints + Singleton<PlayerManager>.Instance.LineInfo.hari * ss;
        }

        Singleton<PlayerManager>.Instance.LineInfo.trans = Singleton<PlayerManager>.Instance.LineInfo.line[0].pos;
        // Keeps this object at its parent's origin every frame.
        transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Camera.current decides the skip: GUI-tagged cameras, disabled cameras, and a hidden line
    /// draw nothing.
    /// </summary>
    private void GlLineDraw()
    {
        if (Camera.current.tag == "GUICamera")
        {
            return;
        }
        if (!Camera.current.isActiveAndEnabled)
        {
            return;
        }
        if (!Singleton<PlayerManager>.Instance.LineInfo.isVisible)
        {
            return;
        }

        // The material pass must be set before GL.Begin, or the lines draw without this material.
        _Material.SetPass(0);
        GL.PushMatrix();
        {
            GL.Begin(GL.LINES);
            // There are 29 segments, each given as its own vertex pair in GL.LINES, joining point
            // i to point i+1 in world space.
            for (int i = 0; i < LinePoints - 1; i++)
            {
                Vector3 p1 = Singleton<PlayerManager>.Instance.LineInfo.line[0].pos + mLinePos[i];
                Vector3 p2 = Singleton<PlayerManager>.Instance.LineInfo.line[0].pos + mLinePos[i + 1];
                GL.Vertex3(p1.x, p1.y, p1.z);
                GL.Vertex3(p2.x, p2.y, p2.z);
            }
            GL.End();
        }
        GL.PopMatrix();
    }

    private void LineDraw()
    {
        // Each inner vertex is written twice with the same value. The result is that every index
        // from 0 to 29 ends up at rod tip + mLinePos[i].
        for (int i = 0; i < LinePoints - 1; i++)
        {
            Vector3 p1 = Singleton<PlayerManager>.Instance.LineInfo.line[0].pos + mLinePos[i];
            Vector3 p2 = Singleton<PlayerManager>.Instance.LineInfo.line[0].pos + mLinePos[i + 1];

            mLineRenderer.SetPosition(i, p1);
            mLineRenderer.SetPosition(i + 1, p2);
        }
    }
}
