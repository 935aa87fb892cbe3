/*
 * A game-over panel whose Replay and Home run the BaseUI versions and then log which controller
 * handled the press.
 */
using UnityEngine;

public class GameOverUIController : BaseUI
{
   
    void Start() {
		
	}
    /// <summary>
    /// The new keyword hides the base method rather than overriding it, so a call made through a
    /// BaseUI reference runs only the BaseUI version.
    /// </summary>
    public new void Replay()
    {
        base.Replay();
        Debug.Log("Replay GameOverUIController");
    }
    public new void Home()
    {
        base.Home();
        Debug.Log("Home GameOverUIController");
    }
}
