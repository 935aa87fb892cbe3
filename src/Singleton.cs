/// <summary>
/// One shared instance per type, made on first use. It belongs to no scene, so it outlives scene
/// loads.
/// </summary>
public class Singleton<T> where T : class, new()
{
    protected static T _instance = null;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
}
