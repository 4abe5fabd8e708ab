using System;
using System.Collections.Generic;
using UnityEngine;
using static GamePlayControllerScript;

/// <summary>
/// The board of the Gameplay scene: xDim columns of at most yDim GamePieces, row 0 at the bottom.
/// The pieces of a column always rest on one another from row 0 up. A new row enters from the
/// bottom every timeInSeconds and pushes every column up; a full column pushed up fails the level.
/// </summary>
public class Grid : MonoBehaviour
{
    public enum PieceType
    {
        NORMAL,
    }

    // Serialized: the piece prefab (GamePiece, MovablePiece, ClearablePiece, ...) and the matching
    // animation prefab placed where a piece is cleared.
    public GameObject piecePrefab;
    public GameObject matchingAnimationPrefab;

    public int xDim = 5;
    public int yDim = 7;
    // Rows filled when the level starts.
    public int startingRows = 3;
    // World width of the board; GamePiece.Init sizes the pieces to width / xDim.
    public float width = 5f;
    // Seconds a piece takes to move one step (fall, push, enter).
    public float fillTime = 0.1f;

    public Vector2 rescale;
    public float timer;
    public float timeInSeconds;
    public int selectionSummationValue;
    public SoundService soundService;
    public List<GamePiece> pressedPieces = new List<GamePiece>();

    private GamePiece[,] pieces;
    private bool isHolding;

    void Start()
    {
        GamePlayControllerScript.instance.grid = this;
        GamePlayControllerScript.instance.initializeGamePlay();
        GamePlayControllerScript.instance.GetNextNumbertoMatch();

        // GetLevelSpecs also sets the level's number of turns, which initializeGamePlay cleared.
        string[] levelSpecs = GamePlayControllerScript.instance.GetLevelSpecs().Split(new string[] { "," }, StringSplitOptions.None);
        timeInSeconds = int.Parse(levelSpecs[2]);
        timer = 0;

        soundService = (SoundService)FindObjectOfType(typeof(SoundService));

        float widthOfScene = Camera.main.orthographicSize * 2.0f * Camera.main.aspect;
        rescale.x = 1.5f - (widthOfScene / 8f);
        rescale.y = rescale.x;

        pieces = new GamePiece[xDim, yDim];
        pressedPieces.Clear();
        selectionSummationValue = 0;
        for (int y = 0; y < startingRows; y++)
        {
            for (int x = 0; x < xDim; x++)
            {
                SpawnPiece(x, y, y);
            }
        }

        GamePlayControllerScript.instance.SetGameState(GameState.IS_PLAYING.ToString());
    }

    void Update()
    {
        if (!IsPlaying())
        {
            return;
        }

        if (GamePlayControllerScript.instance.isResetTimerEnabled())
        {
            timer = 0;
            GamePlayControllerScript.instance.disableResetTimerFlag();
        }

        timer += Time.deltaTime;
        if (timer >= timeInSeconds)
        {
            timer = 0;
            PushNewRow();
        }
    }

    private bool IsPlaying()
    {
        return GameState.IS_PLAYING.ToString().Equals(GamePlayControllerScript.instance.GetGameState());
    }

    private float CellWidth()
    {
        return width / xDim;
    }

    // A piece is as tall as 1.42 times its width (GamePiece.Init), plus the same 0.15 gap.
    private float CellHeight()
    {
        return (CellWidth() - 0.15f) * 1.42f + 0.15f;
    }

    /// <summary>
    /// Centre of cell (x, y): the board is centred on the grid's x and its bottom edge is the grid's y.
    /// </summary>
    public Vector2 GetWorldPosition(float x, float y)
    {
        return new Vector2(
            transform.position.x - width / 2f + CellWidth() * (x + 0.5f),
            transform.position.y + CellHeight() * (y + 0.5f));
    }

    public Vector3 GetWorldPositionOfGridTopEdge()
    {
        return new Vector3(transform.position.x, transform.position.y + CellHeight() * yDim, transform.position.z);
    }

    private GamePiece SpawnPiece(int x, int y, float fromY)
    {
        GameObject newPiece = Instantiate(piecePrefab, GetWorldPosition(x, fromY), Quaternion.identity);
        newPiece.transform.SetParent(transform);
        GamePiece piece = newPiece.GetComponent<GamePiece>();
        // The piece shows its colour; GamePiece greys it while it is pressed and restores it after.
        piece.setSprite(piece.greenBox);
        piece.Init(x, y, this, PieceType.NORMAL);
        Place(piece, x, y);
        return piece;
    }

    // Records the piece in its cell and names it after the cell, so a scene path finds it.
    private void Place(GamePiece piece, int x, int y)
    {
        pieces[x, y] = piece;
        piece.X = x;
        piece.Y = y;
        piece.name = "Piece" + x + "_" + y;
    }

    private void MovePiece(GamePiece piece, int x, int y)
    {
        Place(piece, x, y);
        piece.MovableComponent.Move(x, y, fillTime);
    }

    /// <summary>
    /// A full column cannot be pushed up: the level fails. Otherwise every column moves up one row
    /// and a new piece enters each bottom cell from below.
    /// </summary>
    private void PushNewRow()
    {
        for (int x = 0; x < xDim; x++)
        {
            if (pieces[x, yDim - 1] != null)
            {
                GamePlayControllerScript.instance.SetGameState(GameState.IS_FAILED.ToString());
                return;
            }
        }

        for (int x = 0; x < xDim; x++)
        {
            for (int y = yDim - 2; y >= 0; y--)
            {
                if (pieces[x, y] != null)
                {
                    MovePiece(pieces[x, y], x, y + 1);
                    pieces[x, y] = null;
                }
            }
            GamePiece piece = SpawnPiece(x, 0, -1);
            piece.MovableComponent.Move(x, 0, fillTime);
        }
    }

    /// <summary>
    /// From 0, each selected piece applies its operator and value in press order (integer arithmetic).
    /// </summary>
    private int GetSelectionSummation()
    {
        int sum = 0;
        foreach (GamePiece piece in pressedPieces)
        {
            switch (piece.pieceOperator)
            {
                case "+":
                    sum = sum + piece.pieceValue;
                    break;
                case "-":
                    sum = sum - piece.pieceValue;
                    break;
                case "*":
                    sum = sum * piece.pieceValue;
                    break;
                case "/":
                    sum = sum / piece.pieceValue;
                    break;
            }
        }
        return sum;
    }

    /// <summary>
    /// Called by a piece after its press or unpress has updated pressedPieces.
    /// </summary>
    public void PressPiece(GamePiece piece)
    {
        // A piece being cleared stays out of the selection while its clear animation runs.
        if (piece.ClearableComponent.IsBeingCleared)
        {
            pressedPieces.Remove(piece);
            return;
        }
        isHolding = true;
        selectionSummationValue = GetSelectionSummation();

        if (pressedPieces.Count >= 1 && selectionSummationValue == GamePlayControllerScript.instance.GetCurrentNumberToMatch())
        {
            GamePlayControllerScript.instance.incrementCurrentLevelScore(pressedPieces.Count);
            GamePlayControllerScript.instance.SetMatchDetected();
            GamePlayControllerScript.instance.managePowerUpStatus();

            List<GamePiece> matched = new List<GamePiece>(pressedPieces);
            pressedPieces.Clear();
            selectionSummationValue = 0;
            foreach (GamePiece matchedPiece in matched)
            {
                ClearPiece(matchedPiece);
            }
            CollapseColumns();

            GamePlayControllerScript.instance.GetNextNumbertoMatch();
            GamePlayControllerScript.instance.enableResetTimerFlag();
        }
    }

    /// <summary>
    /// While a press is held, entering an unpressed piece selects it as a press would.
    /// </summary>
    public void EnterPiece(GamePiece piece)
    {
        if (isHolding && IsPlaying() && !piece.isCurrentlyPressed && !piece.ClearableComponent.IsBeingCleared)
        {
            piece.transform.Find("piece").GetComponent<SpriteRenderer>().sprite = piece.greyBox;
            piece.isCurrentlyPressed = true;
            pressedPieces.Add(piece);
            PressPiece(piece);
        }
    }

    public void ReleasePiece()
    {
        isHolding = false;
    }

    public void removeFromPressedPiecesArray(GamePiece piece)
    {
        pressedPieces.Remove(piece);
    }

    public void restartCubesSelection()
    {
        foreach (GamePiece piece in pressedPieces)
        {
            piece.isCurrentlyPressed = false;
            piece.setSprite(piece.greenBox);
        }
        pressedPieces.Clear();
        selectionSummationValue = 0;
    }

    /// <summary>
    /// Clears every piece of that row (0 = bottom); the pieces above fall.
    /// </summary>
    public void eliminateCubes(int row)
    {
        for (int x = 0; x < xDim; x++)
        {
            GamePiece piece = pieces[x, row];
            if (piece != null)
            {
                pressedPieces.Remove(piece);
                ClearPiece(piece);
            }
        }
        selectionSummationValue = GetSelectionSummation();
        CollapseColumns();
    }

    private void ClearPiece(GamePiece piece)
    {
        pieces[piece.X, piece.Y] = null;
        piece.name = "ClearedPiece";
        GamePlayControllerScript.instance.updateOperatorCount(piece.pieceOperator, false);
        GamePlayControllerScript.instance.updateNumbersCount(piece.pieceValue.ToString(), false);
        Instantiate(matchingAnimationPrefab, piece.transform.position, Quaternion.identity);
        piece.ClearableComponent.Clear();
    }

    // Each piece falls onto the piece (or the bottom) below it.
    private void CollapseColumns()
    {
        for (int x = 0; x < xDim; x++)
        {
            int freeY = 0;
            for (int y = 0; y < yDim; y++)
            {
                GamePiece piece = pieces[x, y];
                if (piece != null)
                {
                    if (y != freeY)
                    {
                        pieces[x, y] = null;
                        MovePiece(piece, x, freeY);
                    }
                    freeY++;
                }
            }
        }
    }
}
