/*
 * Quits the application when ExitGame is called; in the editor, nothing happens.
 */
using UnityEngine;

public class GameExit : MonoBehaviour
{
    public void ExitGame()
    {
        Application.Quit();
    }
}
