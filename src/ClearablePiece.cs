/*
 * Makes a piece play its clear animation and then remove itself. Clear sets the IsBeingCleared
 * flag and starts a coroutine that plays clearAnimation on the Animator, waits the clip's length
 * in seconds and destroys the GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClearablePiece : MonoBehaviour
{
    public AnimationClip clearAnimation;
    private bool isBeingCleared = false;
    public bool IsBeingCleared
    {
        get { return isBeingCleared; }
    }
    protected GamePiece piece;
    private void Awake ()
    {
        // Cached once, so the GamePiece must sit on the same GameObject.
        piece = GetComponent<GamePiece>();
    }

    // Start is called before the first frame update
    void Start ()
    {
        
    }

    // Update is called once per frame
    void Update ()
    {
        
    }

    public virtual void Clear ()
    {
        isBeingCleared = true;
        StartCoroutine (ClearCoroutine ());
    }

    private IEnumerator ClearCoroutine ()
    {
        // Without an Animator the coroutine ends at once, so the object is not destroyed and
        // IsBeingCleared stays true.
        Animator animator = GetComponent<Animator>();
        if (animator)
        {
            animator.Play (clearAnimation.name);
            yield return new WaitForSeconds (clearAnimation.length);
            Destroy (gameObject);
        }
    }
}
