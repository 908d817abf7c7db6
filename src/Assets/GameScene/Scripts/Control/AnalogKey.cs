/*
 * Drives an on-screen analog stick that steers the player's kart. The pad button's down event
 * starts the UpdateChaseTouchPoint coroutine. Each frame, the coroutine moves the knob sprite to
 * the touch position relative to the screen centre, clamps it to a circle and maps the offset to a
 * Player.Direction. On Android and iPhone it ends when no touches remain or the up event has
 * cleared touchFlg. On other platforms it ends when "Fire1" is released. EndTouch recentres the
 * knob, sets the direction back to Front and clears the tracked touch once every finger is gone.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// アナログキー
/// </summary>
public class AnalogKey : MonoBehaviour {
	/// <summary>
	/// Set when a press starts the coroutine and cleared on button-up or in EndTouch, so a second
	/// press cannot start a second coroutine while one is running.
	/// </summary>
	private	bool	touchFlg = false;			// タッチフラグ
	/// <summary>
	/// Index into Input's touch list for the finger driving the stick; -1 means no finger is
	/// tracked.
	/// </summary>
	private	int		touchIndex = -1;			// タッチ番号
	/// <summary>
	/// Stored at press time so that the coroutine can find the same finger again after other
	/// touches shift the indices.
	/// </summary>
	private	int		touchFingerId = -1;			// タッチの指ID
	
    [SerializeField] private tk2dButton analogPad = null;
    [SerializeField] private tk2dSprite analogKey = null;
    [SerializeField] private tk2dCamera viewCamera = null;//カメラ
    /// <summary>
    /// Holds half the screen width and height, which is the screen centre in pixels.
    /// </summary>
    private Vector2 screenSize;//スクリーンサイズ
    private Vector3 startPoint;//始め座標
    private float moveRadius;//キーが動く範囲

    /// <summary>
    /// 初期化
    /// </summary>
    void Start () {
        analogPad.ButtonDownEvent += new tk2dButton.ButtonHandlerDelegate(TouchAnalogKey);
        analogPad.ButtonUpEvent += new tk2dButton.ButtonHandlerDelegate(TouchEndAnalogKey);

		//AnalogKeyの開始地点を見つける
        startPoint = analogKey.gameObject.transform.position;
		//スクリーンの中心点の生成
        screenSize.x = UnityEngine.Screen.width / 2;
        // Integer halves: a 1080x1920 screen gives a centre of (540, 960).
        screenSize.y = UnityEngine.Screen.height / 2;

		//移動する半径の計算
        tk2dSprite spr = this.gameObject.GetComponent<tk2dSprite>();
        // Half the pad's bounds diagonal minus half the knob's. For example, a 200x200 pad (141.4)
        // and an 80x80 knob (56.6) give a radius of about 84.9.
        this.moveRadius = spr.GetBounds().size.magnitude / 2 - 
            analogKey.GetBounds().size.magnitude / 2;
    }
	
	/// <summary>
	/// 更新
	/// </summary>
	void Update () {
	}
    
    /// <summary>
    /// バンボカート操作処理
    /// </summary>
    public void TouchAnalogKey(tk2dButton source) {
        if (this.touchFlg == false) {
            // A new index is only taken when there is exactly one touch or nothing is tracked.
            // touchCount - 1 picks the last touch. With no touches (mouse input) it becomes -1 and
            // no fingerId is read.
            if(Input.touchCount == 1 || touchIndex == -1) {//touchCountが1の時と、touchIndexが-1の時はif文に入る （マルチタッチ防止の処置）
                touchIndex = Input.touchCount - 1;//touchIndexをInput.touchCount - 1の値に入れ替え　（マルチタッチ防止の処置）
                if (touchIndex >= 0) {
                    touchFingerId = Input.GetTouch(touchIndex).fingerId;
                }
            }
            // Set even when the index branch was skipped, so the coroutine then follows the
            // previously stored fingerId.
            this.touchFlg = true;
            // Started by name so that EndTouch can stop it by the same name.
            this.StartCoroutine("UpdateChaseTouchPoint");//UpdateChaseTouchPointコルーチンを呼び出し
            Singleton<DebugManager>.Instance.DebugLog("TouchAnalogKey TOUCH touchIndex:"+touchIndex);
        }
    }

	/// <summary>
	/// バンボカート操作処理終了
	/// </summary>
	public void TouchEndAnalogKey(tk2dButton source){
		if (this.touchFlg == true) {
			this.touchFlg = false;
		}
	}

	/// <summary>
	/// バンボカート操作処理
	/// </summary>
	private IEnumerator UpdateChaseTouchPoint(){//コルーチン
		
		Player player = Singleton<PlayerManager>.Instance.Player;
		while (true) {
            Vector3 touchPos = Vector3.zero;

            // With one touch, index 0 is read whatever finger it is. With no touches, touchPos
            // stays at zero.
            if(Input.touchCount == 1){
				touchPos = Common.GetTouchPosition(0);//開始位置がINput.Touch(0)のところ
			}
			else if(Input.touchCount > 1) {
                // If the stored finger is not found, touchIndex keeps its old value. The bounds
                // check below stops it from indexing past the current touches.
                for (int i = 0; i < Input.touchCount; i++) {
                    if (Input.GetTouch(i).fingerId == touchFingerId) {
                        touchIndex = i;
                        break;
                    }
                }
                if (touchIndex >= 0 && touchIndex < Input.touchCount) {
                    touchPos = Common.GetTouchPosition(touchIndex);
                }
			}

			// Example: a touch at (640, 300) with centre (540, 960) and startPoint (-400, -700, 0)
			// gives (100, -660) - (-400, -700) = (500, 40).
			analogKey.gameObject.transform.localPosition = touchPos - new Vector3(screenSize.x, screenSize.y) - startPoint;//タッチ位置 - 中心点 - 始め座標

            // Compares squared lengths. An offset past the radius keeps its direction but is
            // scaled to the radius, so (500, 40) with r = 84.9 becomes about (84.6, 6.8).
            if (this.analogKey.gameObject.transform.localPosition.sqrMagnitude 
                > this.moveRadius * this.moveRadius) {
                this.analogKey.gameObject.transform.localPosition 
                    = this.analogKey.gameObject.transform.localPosition.normalized * this.moveRadius;
            }
            // Puts z back to startPoint.z, because the subtraction and scaling above also changed
            // z.
            this.analogKey.gameObject.transform.localPosition 
                = new Vector3(analogKey.gameObject.transform.localPosition.x, 
                               analogKey.gameObject.transform.localPosition.y, 
                               startPoint.z);

            //経過中、カートの進行方向を決める。
            if (this.analogKey.gameObject.transform.localPosition.y >= this.moveRadius * 0.3f) {
                // The upper row needs y at or above 30% of the radius. In either row, x at or
                // above 0.3r means right, x at or below -0.3r means left, and anything between
                // means straight ahead. With r = 84.9 the threshold is about 25.5, so (84.6, 6.8)
                // gives Right.
                if (this.analogKey.gameObject.transform.localPosition.x >= this.moveRadius * 0.3f) {
                    player.SetRitriaveDirection(Player.Direction.RightUp);
                } else if (this.analogKey.gameObject.transform.localPosition.x 
                        <= -this.moveRadius * 0.3f) {
                    player.SetRitriaveDirection(Player.Direction.LeftUp);
                } else {
                    player.SetRitriaveDirection(Player.Direction.FrontUp);
                }
            } else {
                // There are no downward directions: any y below 0.3r, including pulling down, maps
                // to Right, Left or Front.
                if (this.analogKey.gameObject.transform.localPosition.x >= this.moveRadius * 0.3f) {
                    player.SetRitriaveDirection(Player.Direction.Right);
                } else if (this.analogKey.gameObject.transform.localPosition.x 
                        <= -this.moveRadius * 0.3f) {
                    player.SetRitriaveDirection(Player.Direction.Left);
                } else {
                    player.SetRitriaveDirection(Player.Direction.Front);
                }
            }

            //プラットフォーム別に終了を判定
            switch(Application.platform) {
            case RuntimePlatform.Android :
            case RuntimePlatform.IPhonePlayer :
                // On mobile, lifting every finger or the button-up event (which cleared touchFlg)
                // ends steering.
                if (Input.touchCount == 0 || !touchFlg) {               
                    EndTouch();
                    yield break;
                }
                break;
            default:
                // On other platforms, touchFlg is not checked; only releasing "Fire1" ends
                // steering.
                if(!Input.GetButton("Fire1")) {
                    EndTouch();
                    yield break;
                }
                break;
            }
			// Resumes on the next frame.
			yield return 0;
		}
	}

    /// <summary>
    /// カート終了時操作処理
    /// </summary>
    private void EndTouch(){
		this.StopCoroutine("UpdateChaseTouchPoint");
		// The knob goes back to local (0, 0, -1), not to startPoint.
		this.analogKey.gameObject.transform.localPosition = new Vector3(0,0,-1f);
		Singleton<PlayerManager>.Instance.Player.SetRitriaveDirection(Player.Direction.Front); // キーから手を離した時
		this.touchFlg = false;
		// With fingers still down, touchIndex keeps its value. The next press then only re-picks a
		// finger if exactly one touch exists.
		if (Input.touchCount == 0) {//1本指操作してなかったら
			touchIndex = -1;//touchIndexを-1の値に入れ替え　（マルチタッチ防止の処置）
		}
    } 
	
    /// <summary>
    /// EndTouchAnimationWait
    /// </summary>
    private IEnumerator EndTouchAnimationWait() {
        // Waits half a second, then sets the player's motion speed to 0.
        yield return new WaitForSeconds(0.5f);
        Singleton<PlayerManager>.Instance.Player.SetMotionSpeed(0);
    }


}
