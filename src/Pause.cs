using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game is paused while any pause request is held, and runs again when the last one is released.
/// </summary>
public class Pause
{
    private readonly HashSet<PauseId> _requests = new HashSet<PauseId>();

    public void RequestPause(PauseId pauseId)
    {
        _requests.Add(pauseId);
        Time.timeScale = 0;
    }

    public void Unpause(PauseId pauseId)
    {
        _requests.Remove(pauseId);
        if (_requests.Count == 0)
        {
            Time.timeScale = 1;
        }
    }
}
