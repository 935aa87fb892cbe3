using UnityEngine;

/// <summary>
/// Music and sound effects. The first one is kept across scene loads; later copies destroy
/// themselves.
/// </summary>
public class SoundController : MonoBehaviour
{
    public AudioSource MainMenuMusic;
    public AudioSource GamePlayMusic;
    public AudioSource Click;
    public AudioSource GameWin;
    public AudioSource GameLost;

    protected static SoundController _instance = null;

    public static SoundController Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(SoundController)) as SoundController;
            }
            return _instance;
        }
    }

    void Awake()
    {
        if (Instance == this)
        {
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    void Start()
    {
        MainMenuMusic.Play();
    }

    public void PlayGamePlay()
    {
        GamePlayMusic.Play();
    }

    public void StopMainMenu()
    {
        MainMenuMusic.Stop();
    }

    public void ClickPlay()
    {
        Click.Play();
    }

    public void GameWinPlay()
    {
        GameWin.Play();
    }

    public void GameLostPlay()
    {
        GameLost.Play();
    }
}
