using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.signal.impl;
using strange.extensions.mediation.impl;
using strange.extensions.command.impl;

public class Grid : MonoBehaviour
{
    public float width;
    public int xDim;
    public Vector2 rescale;
    public float timer;
    public float timeInSeconds;
    public int selectionSummationValue;
    public SoundService soundService;
    public List<GamePiece> pressedPieces;
    public Vector3 GetWorldPositionOfGridTopEdge() => default;
    public Vector2 GetWorldPosition(float x, float y) => default;
    public void eliminateCubes(int count) { }
    public void restartCubesSelection() { }
    public void EnterPiece(GamePiece piece) { }
    public void PressPiece(GamePiece piece) { }
    public void ReleasePiece() { }
    public void removeFromPressedPiecesArray(GamePiece piece) { }
    public enum PieceType
    {
        NORMAL,
    }
}
