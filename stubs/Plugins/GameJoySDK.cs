// Stands in for the GameJoy screen-recording device SDK: records nothing.
public class GameJoySDK
{
    static readonly GameJoySDK instance = new GameJoySDK();

    public static GameJoySDK getGameJoyInstance() { return instance; }

    public int BeginDraw() { return 0; }
}
