/// <summary>
/// Scene scripts register themselves here in their Awake so that others can reach them.
/// </summary>
public class RefController
{
    public InGame ingameRef;
    public Pickups pickUpsController_ref;
}
