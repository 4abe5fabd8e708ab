/*
 * Each frame copies the image's raycastTarget onto emptyGraphic, so both accept or ignore pointer
 * hits together.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButtonEmptyGraphic : MonoBehaviour
{
    [SerializeField]
    Image image;

    [SerializeField]
    EmptyGraphic emptyGraphic;
    
    void Update()
    {
        emptyGraphic.raycastTarget = image.raycastTarget;
    }
}
