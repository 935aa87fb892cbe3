/*
 * Shared handlers for the pause and result-screen buttons. Each one sets Time.timeScale back to 1
 * so a paused game runs again, then reloads the current scene, loads MainScene, or only hides this
 * panel. Most of them also ask the ads singleton to show an ad.
 */
using UnityEngine;

public class BaseUI : MonoBehaviour
{
    public void Replay()
    {
        Time.timeScale = 1;

        Application.LoadLevel(Application.loadedLevel);
        GoogleMobileAdsImplement.Instance.ShowHeyzApp();


        Debug.Log("Pressed Replay");

    }
    public void Home()
    {
        Application.LoadLevel("MainScene");
        Time.timeScale = 1;
        GoogleMobileAdsImplement.Instance.ShowInterstitial();
        Debug.Log("Pressed Home");
    }

    public void Resume()
    {
        Time.timeScale = 1;
        this.gameObject.SetActive(false);

    }
    /// <summary>
    /// Works like Replay, except that the saved level index is moved on first, so the reloaded
    /// scene can read the next level.
    /// </summary>
    public void Next()
    {
        Time.timeScale = 1;
        // Moves CurrentLevel on by one (a missing key becomes 0), then reloads the scene.
        PlayerPrefs.SetInt("CurrentLevel", PlayerPrefs.GetInt("CurrentLevel") + 1);
        Application.LoadLevel(Application.loadedLevel);
        GoogleMobileAdsImplement.Instance.ShowHeyzApp();

        Debug.Log("Pressed Replay");

    }
}
