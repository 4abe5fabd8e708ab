// The Gameplay scene: the Grid of the level, its piece prefab and the animation left where a piece is cleared.
// The level's state lives in GamePlayControllerScript (MainContext, kept across loads); the camera is the
// engine's own Camera.main. Pieces are named by the Grid after their cell: Grid/Piece{x}_{y}, row 0 at the bottom.
using Gameplay.View.Animations;
using UnityEngine;

public static partial class Scenes
{
    public static void GameplayScene()
    {
        var grid = NewNode("Grid").AddComponent<Grid>();
        // Centred, its bottom edge near the bottom of the screen (the camera shows y from -5 to 5).
        grid.transform.position = new Vector3(0, -4.5f, 0);
        grid.xDim = 5;
        grid.yDim = 7;
        grid.startingRows = 3;
        grid.width = 5f;
        grid.fillTime = 0.1f;
        grid.piecePrefab = PiecePrefab();
        grid.matchingAnimationPrefab = MatchingAnimationPrefab();
    }

    // A piece: GamePiece with its three sprites, able to move and be cleared (an Animator playing the clear clip),
    // a collider for the mouse, the child "piece" showing its sprite and the child "label" with its operator and
    // value (AdjustSortingLayer writes it).
    static GameObject PiecePrefab()
    {
        var prefab = EngineHost.CreatePrefab("GamePiece");
        var piece = prefab.AddComponent<GamePiece>();
        piece.greyBox = Art("piece_grey");
        piece.redBox = Art("piece_red");
        piece.greenBox = Art("piece_green");
        piece.spriteRenderer = NewNode("piece", prefab).AddComponent<SpriteRenderer>();
        piece.spriteRenderer.sprite = piece.greenBox;
        prefab.AddComponent<MovablePiece>();
        prefab.AddComponent<ClearablePiece>().clearAnimation = new AnimationClip { name = "PieceClear", length = 0.3f };
        prefab.AddComponent<Animator>();
        prefab.AddComponent<BoxCollider2D>();
        var label = NewNode("label", prefab);
        label.AddComponent<MeshRenderer>();
        label.AddComponent<TextMesh>();
        prefab.AddComponent<AdjustSortingLayer>();
        return prefab;
    }

    // Stars and rings bursting where a matched piece was; it removes itself once both have died out.
    static GameObject MatchingAnimationPrefab()
    {
        var prefab = EngineHost.CreatePrefab("MatchingAnimation");
        var animation = prefab.AddComponent<MatchingAnimation>();
        animation.starsParticleSystem = NewNode("Stars", prefab).AddComponent<ParticleSystem>();
        animation.ringsParticleSystem = NewNode("Rings", prefab).AddComponent<ParticleSystem>();
        return prefab;
    }
}
