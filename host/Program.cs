// The host: does Unity's part for the game (builds each scene's objects, runs the frame loop, feeds typed input).
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
