/*
 * Spins a loader icon: every delay seconds the object snaps back to no rotation and tweens half a
 * turn about its z axis over duration seconds.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class LoaderAnimator : MonoBehaviour {

	[SerializeField] private float duration = 0.3f;
	/// <summary>
	/// With the defaults it turns for 0.3 s and then rests for 1.7 s.
	/// </summary>
	[SerializeField] private float delay = 2f;

	private void Start () {
		StartCoroutine(Animation());
	}

	private IEnumerator Animation () {
		while (true) {
			transform.localRotation = Quaternion.identity;
			transform.DOLocalRotate(-180 * Vector3.forward, duration);
			yield return new WaitForSeconds(delay);
		}
	}

}
