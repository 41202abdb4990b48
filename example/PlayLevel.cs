// The host's part for playing a level.
public static class PlayLevel
{
    public static void Run()
    {
    }
}
