/// <summary>
/// The level being played (0 for level 1).
/// </summary>
public static class CheckpointManger
{
    public static int curryPoint;
}
