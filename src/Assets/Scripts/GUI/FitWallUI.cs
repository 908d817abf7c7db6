/*
 * Keeps a tk2d sprite pinned to one screen edge, chosen by fitDirect, by moving it there in
 * LateUpdate after other scripts have moved it that frame. Positions are compared against plus or
 * minus half of Screen.width or Screen.height, so world units are treated as pixels with the
 * origin at the screen centre. Start must run first so that mySprite is set.
 */
using UnityEngine;

public class FitWallUI : MonoBehaviour {
	
	private tk2dSprite mySprite;	
	
	enum Direction{
		Right,
		Down,
		Left,
		Up
	}
	
	[SerializeField]
	private Direction fitDirect = Direction.Left;	
	
	// Use this for initialization
	void Start () {
		mySprite = gameObject.GetComponent<tk2dSprite>();
	}
	
	// Update is called once per frame
	void LateUpdate () {
		Vector3 pos = Vector3.zero;
		switch(fitDirect){
			case Direction.Right:
				// Each case snaps to the edge only when the sprite is on the inner side of it; a
				// sprite already beyond the edge is left alone. Example for Right: Screen.width
				// 800 and a sprite 100 wide give an edge of 400 - 50 = 350, so x 200 becomes 350
				// and x 380 stays.
				if(gameObject.transform.position.x < Screen.width/2 - mySprite.GetBounds().size.x/2){
					pos = gameObject.transform.position;
					pos.x = Screen.width/2 - mySprite.GetBounds().size.x/2;
					gameObject.transform.position = pos;
				}
				break;
			case Direction.Down:
				if(gameObject.transform.position.y > -Screen.height/2 + mySprite.GetBounds().size.y/2){
					pos = gameObject.transform.position;
					pos.y = -Screen.height/2 + mySprite.GetBounds().size.y/2;
					gameObject.transform.position = pos;
				}
				break;
			case Direction.Left:
				if(gameObject.transform.position.x > -Screen.width/2 + mySprite.GetBounds().size.x/2){
					pos = gameObject.transform.position;
					pos.x = -Screen.width/2 + mySprite.GetBounds().size.x/2;
					gameObject.transform.position = pos;
				}
				break;
			case Direction.Up:
				if(gameObject.transform.position.y < Screen.height/2 - mySprite.GetBounds().size.y/2){
					pos = gameObject.transform.position;
					pos.y = Screen.height/2 - mySprite.GetBounds().size.y/2;
					gameObject.transform.position = pos;
				}
				break;
		}
	}
}
