/*
 * Mutable holder that shares one Vector2 touch position by reference.
 */
using UnityEngine;

public class TouchPositionContainer
{
    public Vector2 lastTouchPosition;
}
