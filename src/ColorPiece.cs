using UnityEngine;

/// <summary>
/// Marks a game piece that carries a colour (the game only checks for its presence).
/// </summary>
public class ColorPiece : MonoBehaviour
{
}
