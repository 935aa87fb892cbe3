/// <summary>
/// Scene 1, a level.
/// </summary>
public static class GamePlay
{
    public static void Setup()
    {
    }
}
