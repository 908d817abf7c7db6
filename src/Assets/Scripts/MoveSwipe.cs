/*
 * Handles mouse down, drag and up events with empty bodies.
 */
using UnityEngine;

public class MoveSwipe : MonoBehaviour {

	Vector3 touchPoint = Vector3.zero;


	void OnMouseDown()
	{
	}
	void OnMouseUp()
	{
	}

	void OnMouseDrag()
	{
	}
}
