/// <summary>
/// Who asked for the pause. Each id holds at most one request.
/// </summary>
public enum PauseId
{
    GameMenuPause
}
