// The MapEditor scene, opened additively over the running game (MainContext is its context's parent): the
// MapEditorContextView with MapEditorController on the root (its parameters asset, and the buttons wired to its
// methods), EditorMapView (its trail prefabs) and, in its Tiles container, a few EditorTileViews: a left click
// selects a tile for a two-sided connection, a right click for a one-sided one, a middle click toggles its tip.
using UnityEngine;

public static partial class Scenes
{
    // The editor's tiles: three columns of two rows, one unit apart.
    const int EditorColumns = 3, EditorRows = 2;

    public static void MapEditorScene()
    {
        var root = NewNode("MapEditor");
        root.AddComponent<MapEditorContextView>();

        // On the root: the controller keeps the editor across scene loads, so its buttons stay after Play.
        var controller = root.AddComponent<MapEditorController>();
        controller.parameters = ScriptableObject.CreateInstance<MapEditorParameters>();
        controller.tilePrefab = EditorTile(EngineHost.CreatePrefab("EditorTile"));

        var map = NewNode("EditorMap", root).AddComponent<EditorMapView>();
        map.trailViewPrefab = EditorTrailPrefab("Trail");
        map.trailViewOneSidePrefab = EditorTrailPrefab("TrailOneSide");
        var tiles = NewNode("Tiles", map.gameObject);
        EngineHost.SetField(map, "mTileViewContainer", tiles.transform);
        for (int y = 0; y < EditorRows; y++)
            for (int x = 0; x < EditorColumns; x++)
            {
                var tile = NewNode("Tile" + (y * EditorColumns + x), tiles);
                tile.transform.localPosition = new Vector3(x - 1, y - 0.5f, 0);
                EditorTile(tile);
            }

        var buttons = NewUI("Buttons", root, ScreenWidth, 200, 0, -860);
        NewButton("Play", buttons, "editor_play", controller.Play, 160, 100, -450);
        NewButton("SaveHints", buttons, "editor_save_hints", controller.SaveHints, 160, 100, -270);
        NewButton("Save", buttons, "editor_save", controller.Save, 160, 100, -90);
        NewButton("Load", buttons, "editor_load", controller.Load, 160, 100, 90);
        NewButton("Clear", buttons, "editor_clear", controller.Clear, 160, 100, 270);
        NewButton("LoadWithoutPlayMode", buttons, "editor_load_no_play", controller.LoadWithoutPlayMode, 160, 100, 450);
    }

    // Makes prefab an editor tile: its renderer, the tip renderer (shown when it holds the tip), the root its
    // trails hang from, an id to be given (-1) and the pointer handler turning clicks into selections.
    static GameObject EditorTile(GameObject prefab)
    {
        var renderer = prefab.AddComponent<SpriteRenderer>();
        renderer.sprite = Art("editor_tile");
        var tip = NewNode("Tip", prefab).AddComponent<SpriteRenderer>();
        tip.sprite = Art("editor_tip");
        tip.color = new Color(0, 0, 0, 0);
        var trails = NewNode("Root", prefab);
        prefab.AddComponent<BoxCollider2D>();
        var view = prefab.AddComponent<EditorTileView>();
        EngineHost.SetField(view, "tileRenderer", renderer);
        EngineHost.SetField(view, "tipRenderer", tip);
        view.rootTransform = trails.transform;
        view.connectionViews = new System.Collections.Generic.List<TrailView>();
        view.connections = new System.Collections.Generic.List<ConnectionModel>();
        view.id = -1;
        EngineHost.SetField(prefab.AddComponent<EditorTilePointerHandler>(), "view", view);
        return prefab;
    }

    // A trail between two tiles (a one-sided one has its own look), with its shadow.
    static TrailView EditorTrailPrefab(string name)
    {
        var prefab = EngineHost.CreatePrefab(name);
        prefab.AddComponent<SpriteRenderer>().sprite = Art(name.ToLowerInvariant());
        var trail = prefab.AddComponent<TrailView>();
        var shadow = NewNode("Shadow", prefab).AddComponent<SpriteRenderer>();
        shadow.sprite = Art(name.ToLowerInvariant() + "_shadow");
        shadow.transform.localPosition = new Vector3(0.05f, 0, 0);
        trail.spriteRendererShadow = shadow;
        return trail;
    }
}
