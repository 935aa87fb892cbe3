using UnityEngine;

/// <summary>
/// The camera. It follows one of two targets set in the scene: on defending levels one that looks
/// back at the cars coming from behind, on attacking levels one that looks ahead at the firing cars.
/// </summary>
public class SmoothFollowCsharp : MonoBehaviour
{
    /// <summary>
    /// A defending level plays as Career and an attacking level as Survival, the two modes that
    /// EnemyManager spawns for.
    /// </summary>
    public enum GameMode
    {
        Career,
        Survival,
        DEFENDING = Career,
        ATTACKING = Survival
    }

    public GameMode gamemode;
    public Transform defendingTarget;
    public Transform attackingTarget;
    public float damping = 10;
    Transform target;

    public void CheckCameraTarget()
    {
        if (gamemode == GameMode.DEFENDING)
            target = defendingTarget;
        else
            target = attackingTarget;
    }

    void LateUpdate()
    {
        // The target goes with the player car when it is destroyed.
        if (target == null)
            return;

        transform.position = Vector3.Lerp(transform.position, target.position, damping * Time.deltaTime);
        transform.eulerAngles = target.eulerAngles;
    }
}
