/*
 * Places a shadow under the equipped lure every frame, after movement has run. It casts a ray
 * straight down onto the Ground layer from a point raised above the lure root. When ground lies
 * within 2 units of that point, it sets the object just above the hit and tilts it to the surface
 * normal. It also turns the object along the player-to-lure direction, taking scale and offset per
 * lure type from Bass3Define tables. Start must run first to cache the renderer and mask.
 */
using UnityEngine;

public class RoundShadow : MonoBehaviour {
	[SerializeField] float raycastOffsetHeight;
	private MeshRenderer mMeshRenderer;
	private int mLayerMask;
	[SerializeField]
	public Vector3 mScale;
	[SerializeField]
	public Vector3 mRayPos;

	void Start () {
		mMeshRenderer = transform.GetComponentInChildren<MeshRenderer>();
		if(mMeshRenderer == null){
			Debug.LogError("no MeshRenderer in " + gameObject.name );	
		}
		// The mask has only the Ground layer bit set; if Ground were layer 8, the mask would be
		// 256.
		mLayerMask = 1 << LayerMask.NameToLayer("Ground");
	}
	
	// LateUpdate is called once per frame
	void LateUpdate () {
		if(this.transform.parent == null){
			mMeshRenderer.enabled = false;
			Debug.LogError("no parent!");
			return;
		}
		
 		var currentLureRoot = Singleton<PlayerManager>.Instance.CurrentEquipLureRoot;
 		var rayStart = currentLureRoot.transform.position;
		rayStart.y += raycastOffsetHeight; 

		RaycastHit hit;
		bool isRayHit = false;
		isRayHit = Physics.Raycast(rayStart,-Vector3.up, out hit,float.PositiveInfinity ,mLayerMask);
	
		// The lure enum value indexes both LureShadowOffsetScale and LureShadowOffsetPosZ, so each
		// table needs an entry for every lure value.
		var bassLureType = (int)(Singleton<PlayerManager>.Instance.Player.CurrentEquipBassLure);
		if(isRayHit){
			// Distance counts from the raised start, so with an offset of 0.5 the ground must lie
			// within 1.5 below the lure root.
			if(hit.distance < 2f){

				Vector3 pos = new Vector3(0,0,0);
				pos = hit.point;

				transform.localScale = Bass3Define.LureShadowOffsetScale[bassLureType];
				Vector3 hitNormal = hit.normal;
				
				Vector3 playerToLure = Singleton<PlayerManager>.Instance.Player.transform.position;
				Vector3 lureToPlayer = Singleton<PlayerManager>.Instance.SummaryLure.transform.position;

				playerToLure.y = 0;
				lureToPlayer.y = 0;
				Vector3 cross = Singleton<PlayerManager>.Instance.SummaryLure.transform.position - Singleton<PlayerManager>.Instance.Player.transform.position;
				cross.y = hitNormal.y;

				Vector3.Normalize(hitNormal);
				Vector3.Normalize(cross);

				Vector3 crossCross = Vector3.Cross(hitNormal,cross);
				Vector3.Normalize(crossCross);
				Vector3 crossCrossCross = Vector3.Cross(hitNormal,crossCross);
				Vector3.Normalize(crossCrossCross);
				Debug.DrawRay(hit.point, crossCross * 100f, Color.red);
				Debug.DrawRay(hit.point, hitNormal * 100f, Color.blue);
				Debug.DrawRay(hit.point, crossCrossCross * 100f, Color.green);
				Debug.DrawRay(hit.point, -crossCross * 100f, Color.white);

				crossCross.y = 0;

				// The right-hand rotation applies first and turns local right toward the flattened
				// cross vector; the left one then tilts local up onto the surface normal.
				transform.rotation = Quaternion.FromToRotation(Vector3.up, hitNormal) *Quaternion.FromToRotation(Vector3.right, crossCross);

				
				Vector3 playerToSummaryLure = Singleton<PlayerManager>.Instance.SummaryLure.transform.position - Singleton<PlayerManager>.Instance.Player.transform.position ;
				playerToSummaryLure.y=0;
				playerToSummaryLure = Vector3.Normalize(playerToSummaryLure);

				// The ray points straight down, so this is hit.point.y plus 0.02; with a start y
				// of 3 and a distance of 1.5, the shadow sits at 1.52.
				pos.y = rayStart.y  - (hit.distance - 0.02f);
				// Shifts the shadow back toward the player along the flat unit direction by the
				// per-lure distance.
				transform.position = pos   -  playerToSummaryLure * Bass3Define.LureShadowOffsetPosZ[bassLureType];

				if(Singleton<FishManager>.Instance.IsFighting){
					mMeshRenderer.enabled = false;
				}
				else{
					mMeshRenderer.enabled = true;
				}
				Debug.DrawRay(rayStart, -Vector3.up * hit.distance, Color.red);
			}
			else{
				mMeshRenderer.enabled = false;
		 		Debug.DrawRay(rayStart, -Vector3.up * hit.distance, Color.yellow);
			}
		}
		else{
			mMeshRenderer.enabled = false;
			Debug.DrawRay(rayStart, -Vector3.up * hit.distance, Color.red);			
		}
	}
}
