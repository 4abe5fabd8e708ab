/*
 * Sizes the attached box collider once, at Start, to cover the main camera's orthographic view.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class CameraColliderConfigurator : MonoBehaviour
{
	void Start ()
	{
		// Height is twice orthographicSize and width is that height times aspect. For example,
		// size 5 at aspect 1.6 gives 16 by 10.
		GetComponent<BoxCollider2D>().size = new Vector2(
			Camera.main.orthographicSize * 2 * Camera.main.aspect,
			Camera.main.orthographicSize * 2);
	}
}
