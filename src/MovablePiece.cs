/*
 * Slides the GamePiece on the same object to a grid cell by interpolating its world position over
 * a given time.
 */
using System.Collections;
using UnityEngine;

public class MovablePiece : MonoBehaviour
{
    GamePiece piece;
    IEnumerator moveCoroutine;

    void Awake() {
        piece = GetComponent<GamePiece>();
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Move(int newX, int newY, float time)
    {
        // A new move stops the running one, so two coroutines never write the position together.
        if(moveCoroutine != null) {
            StopCoroutine(moveCoroutine);
        }
        moveCoroutine = MoveCoroutine(newX, newY, time);
        StartCoroutine(moveCoroutine);
    }

    public IEnumerator MoveCoroutine(int newX, int newY, float time) {
        // Grid coordinates change at once, before the visual move ends.
        piece.X = newX;
        piece.Y = newY;
        Vector3 startPos = transform.position;
        Vector3 endPos = piece.GridRef.GetWorldPosition(newX, newY);

        // Progress is elapsed/time. With time 0.5 and 0.2 per frame, the loop runs at 0, 0.2 and
        // 0.4 and stops short of the end.
        for(float t = 0; t <= 1 * time; t += Time.deltaTime) {
            piece.gameObject.transform.position = Vector3.Lerp(startPos, endPos, t / time);
            yield return 0;
        }

        // Snapping to the exact cell covers the progress the loop never reaches.
        piece.gameObject.transform.position = piece.GridRef.GetWorldPosition(newX, newY);
    }

}
