using UnityEngine;

public class GameController
{
    /// <summary>
    /// The selected level as an index into LevelsController's per-level arrays: level N is element
    /// N-1. LevelManager stores the level under "CurrentLevel".
    /// </summary>
    public int SelectedLevel
    {
        get { return PlayerPrefs.GetInt("CurrentLevel") - 1; }
    }
}
