// The MainLoader scene: the first scene, whose MainLoader loads MainContext.

public static partial class Scenes
{
    public static void MainLoaderScene()
    {
        NewNode("MainLoader").AddComponent<MainLoader>();
    }
}
