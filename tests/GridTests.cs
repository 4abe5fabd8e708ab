/*
 * Runs the grid game through EngineHost with no rendering. Each test instance resets the host and
 * boots a Gameplay scene built from a piece prefab and a matching-animation prefab. The tests then
 * press pieces, set operators, values and targets, and step frames, checking the grid, the
 * controller's score and state, and the counted numbers. Private fields are reached by reflection.
 * The Engine collection makes xUnit run these tests one at a time, since the host is static shared
 * state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class GridTests
{
    readonly Grid grid;
    readonly GamePlayControllerScript controller;

    // A Gameplay-like scene: the level state, and a 3 x 4 grid starting with 2 rows (IQ 0 level 0: 6 s a row).
    public GridTests()
    {
        // Each constructed test gets its own new temporary folder name. It is set before Reset and
        // Boot so it is in place when the scene starts.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "grid-tests-" + Guid.NewGuid()));
        EngineHost.Reset();
        // Cleared so that the read after Boot sees the controller this boot made, not one left by
        // an earlier test.
        GamePlayControllerScript.instance = null;

        GameObject prefab = EngineHost.CreatePrefab("Piece");
        GamePiece gamePiece = prefab.AddComponent<GamePiece>();
        prefab.AddComponent<MovablePiece>();
        prefab.AddComponent<ClearablePiece>().clearAnimation = new AnimationClip { name = "clear", length = 0.5f };
        prefab.AddComponent<Animator>();
        prefab.AddComponent<BoxCollider2D>();
        GameObject sprite = new GameObject("piece");
        sprite.transform.SetParent(prefab.transform);
        gamePiece.spriteRenderer = sprite.AddComponent<SpriteRenderer>();
        gamePiece.greyBox = new Sprite("grey");
        gamePiece.greenBox = new Sprite("green");
        GameObject animation = EngineHost.CreatePrefab("MatchingAnimation");
        // GetComponent returns the one ParticleSystem just added, so the stars and rings fields
        // share it.
        EngineHost.SetField(animation.AddComponent<Gameplay.View.Animations.MatchingAnimation>(), "starsParticleSystem", animation.AddComponent<ParticleSystem>());
        EngineHost.SetField(animation.GetComponent<Gameplay.View.Animations.MatchingAnimation>(), "ringsParticleSystem", animation.GetComponent<ParticleSystem>());

        // Filled by the scene builder when Boot runs it, which is how the test gets the grid.
        Grid built = null;
        EngineHost.RegisterScene("Gameplay", () =>
        {
            new GameObject("LevelManager").AddComponent<LevelManager>();
            new GameObject("GamePlayController").AddComponent<GamePlayControllerScript>();
            built = new GameObject("Grid").AddComponent<Grid>();
            EngineHost.SetField(built, "piecePrefab", prefab);
            EngineHost.SetField(built, "matchingAnimationPrefab", animation);
            // 3 columns, 4 rows, 2 of them filled at start: 3 × 2 = 6 pieces, the count the first
            // test expects.
            EngineHost.SetField(built, "xDim", 3);
            EngineHost.SetField(built, "yDim", 4);
            EngineHost.SetField(built, "startingRows", 2);
        });
        EngineHost.Boot("Gameplay");
        grid = built;
        controller = GamePlayControllerScript.instance;
        // The level is chosen after Boot, and one frame is then stepped before any test runs.
        controller.levelManager.setCurrentIqLevel(0);
        controller.levelManager.setCurrentLevelIndex(0);
        EngineHost.Frame();
    }

    /// <summary>
    /// Pieces are named Piece{x}_{y} under the grid. The null-conditional gives null for an empty
    /// cell, as for At(0, 2).
    /// </summary>
    GamePiece At(int x, int y) => grid.transform.Find("Piece" + x + "_" + y)?.GetComponent<GamePiece>();

    void Press(GamePiece piece) => EngineHost.SendMessage(piece.gameObject, "OnMouseDown");

    // Gives a piece another operator and value, keeping the controller's counters in step.
    void Set(GamePiece piece, string op, int value)
    {
        controller.updateOperatorCount(piece.pieceOperator, false);
        controller.updateNumbersCount(piece.pieceValue.ToString(), false);
        piece.pieceOperator = op;
        piece.pieceValue = value;
        controller.updateOperatorCount(op, true);
        controller.updateNumbersCount(value.ToString(), true);
    }

    void Target(int value) => EngineHost.SetField(controller, "intCurrentNumberToMatch", value);

    /// <summary>
    /// Sums the counts in the private numbers dictionary: 6 after Start, one per piece.
    /// </summary>
    int CountedNumbers() => ((Dictionary<string, int>)typeof(GamePlayControllerScript)
        .GetField("gameCurrentNumbersList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
        .GetValue(controller)).Values.Sum();

    [Fact]
    public void StartFillsTheStartingRowsAndPlays()
    {
        Assert.Same(grid, controller.grid);
        Assert.Equal("IS_PLAYING", controller.GetGameState());
        Assert.Equal(6f, grid.timeInSeconds);
        Assert.NotNull(At(2, 1));
        Assert.Null(At(0, 2));
        Assert.Equal(6, CountedNumbers());
    }

    [Fact]
    public void SelectionReachingTheTargetIsAMatch()
    {
        // `above` sits on `a` and is expected to drop into (0, 0) once `a` is cleared.
        GamePiece a = At(0, 0), b = At(1, 0), above = At(0, 1);
        Set(a, "+", 5);
        Set(b, "+", 5);
        Target(10);

        // With one press the sum is 0 + 5 = 5, short of 10, so no score yet. The second press
        // reaches 10.
        Press(a);
        Assert.Equal(5, grid.selectionSummationValue);
        Assert.Equal(0, controller.GetCurrentLevelScore());
        Press(b);

        Assert.Equal(10, controller.GetCurrentLevelScore());
        Assert.True(controller.isMatchDetected());
        Assert.True(controller.isResetTimerEnabled());
        Assert.NotEqual(10, controller.GetCurrentNumberToMatch());
        Assert.True(a.ClearableComponent.IsBeingCleared && b.ClearableComponent.IsBeingCleared);
        Assert.Empty(grid.pressedPieces);
        // Two cleared pieces leave 6 − 2 = 4 counted numbers.
        Assert.Equal(4, CountedNumbers());
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<Gameplay.View.Animations.MatchingAnimation>());

        for (int i = 0; i < 40; i++) EngineHost.Frame();
        // Assert.False on a UnityEngine.Object uses its bool conversion, which is false once the
        // object is destroyed.
        Assert.False(a);
        Assert.Same(above, At(0, 0));
        Assert.Equal(0, above.Y);
        Assert.Equal(grid.GetWorldPosition(0, 0).y, above.transform.position.y, 3);
    }

    [Fact]
    public void SummationAppliesOperatorsInPressOrder()
    {
        Target(999);
        GamePiece p5 = At(0, 0), m3 = At(1, 0), s4 = At(2, 0), d2 = At(0, 1);
        p5.pieceOperator = "+"; p5.pieceValue = 5;
        m3.pieceOperator = "*"; m3.pieceValue = 3;
        s4.pieceOperator = "-"; s4.pieceValue = 4;
        d2.pieceOperator = "/"; d2.pieceValue = 2;

        Press(p5); Press(m3); Press(s4); Press(d2);
        // Starting from 0 in press order: (0 + 5) = 5, × 3 = 15, − 4 = 11, / 2 = 5 with integer
        // division.
        Assert.Equal(((0 + 5) * 3 - 4) / 2, grid.selectionSummationValue);

        grid.restartCubesSelection();
        Assert.Equal(0, grid.selectionSummationValue);
        Assert.False(p5.isCurrentlyPressed);

        // A held press selects the pieces entered; the release ends it.
        Press(m3);
        grid.EnterPiece(p5);
        grid.EnterPiece(d2);
        grid.ReleasePiece();
        grid.EnterPiece(s4);
        // s4 is entered after the release, so it is not selected. The sum runs 0 × 3 = 0, + 5 = 5,
        // / 2 = 2.
        Assert.Equal(new[] { m3, p5, d2 }, grid.pressedPieces);
        Assert.Equal((0 * 3 + 5) / 2, grid.selectionSummationValue);

        Press(p5);
        // The expected value leaves p5 out: pressing a selected piece takes it out of the
        // selection, giving 0 × 3 / 2 = 0.
        Assert.Equal(0 * 3 / 2, grid.selectionSummationValue);
    }

    [Fact]
    public void RowsEnterEveryLevelTimeAndAFullColumnFails()
    {
        GamePiece bottom = At(1, 0);
        // 365 frames are expected to pass one row time. A row enters at y = 0, the old bottom
        // piece moves up to y = 1, and 3 rows of 3 give 9 counted numbers.
        for (int i = 0; i < 365; i++) EngineHost.Frame();
        Assert.Same(bottom, At(1, 1));
        Assert.NotNull(At(1, 2));
        Assert.NotSame(bottom, At(1, 0));
        Assert.Equal(9, CountedNumbers());

        // After another row time the fourth and top row (y = 3) is filled and play goes on.
        for (int i = 0; i < 360; i++) EngineHost.Frame();
        Assert.NotNull(At(1, 3));
        Assert.Equal("IS_PLAYING", controller.GetGameState());

        // One row more cannot fit in a 4-row column, which the test expects to fail the level.
        for (int i = 0; i < 360; i++) EngineHost.Frame();
        Assert.Equal("IS_FAILED", controller.GetGameState());
    }
}
