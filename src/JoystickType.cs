/// <summary>
/// Enumerations shared by the scenes for game state, joystick axis mode and play mode.
/// </summary>
public enum GameState
{
    Start,
    Pause,
    Over,
    Playing,
}

public enum JoystickMode
{
    AllAxis,
    Horizontal,
    Vertical,
}

public enum PlayMode
{
    Normal,
    Score,
    Distance,
}
