// The MainLoader scene: the first scene, whose MainLoader loads MainContext.
using UnityEngine;

public static partial class Scenes
{
    public static void MainLoaderScene()
    {
        NewNode("MainLoader").AddComponent<MainLoader>();
    }
}
