using UnityEngine;

/// <summary>
/// The player's gun, on the camera: a shot goes along the weapon's facing and hits the first box in
/// its way. An enemy car hit loses its own damage value for that kind of shot.
/// </summary>
public class WeaponController : MonoBehaviour
{
    public float range = 1000;

    public void Fire()
    {
        Shoot(false);
    }

    public void Rocket()
    {
        Shoot(true);
    }

    void Shoot(bool rocket)
    {
        RaycastHit hitInfo;
        if (!Physics.Raycast(new Ray(transform.position, transform.forward), out hitInfo, range))
            return;

        // A wreck's controller is disabled; it stops the shot but takes no damage.
        EnemyController career = hitInfo.transform.GetComponent<EnemyController>();
        EnemyControllerSurvival survival = hitInfo.transform.GetComponent<EnemyControllerSurvival>();
        if (career != null && career.enabled)
            career.Update_EnemyHealth(rocket ? career.rocketDamageVal : career.bulletDamageVal);
        else if (survival != null && survival.enabled)
            survival.Update_EnemyHealth(rocket ? survival.rocketDamageVal : survival.bulletDamageVal);
    }
}
