/*
 * Runs a car's weapon on an Invoke loop that schedules itself again. Initialize sets the weapons
 * and starts the loop. Each Fire aims at the nearest other live car in range and queues the next
 * shot. An empty magazine leads to Reload, which drops any pickup weapon back to the default. The
 * static tables are indexed by WeaponType as an int, and AICarControl also uses FindNearestCar for
 * steering.
 */
using UnityEngine;

public class FireControlSystem : MonoBehaviour
{
    [SerializeField]
    private Transform firePoint;
    [SerializeField]
    private float range = 60;
    [SerializeField]
    private GameObject grenade_Prefab;
    [SerializeField]
    private WeaponType bYOWeapon = WeaponType.RPG;
    [SerializeField]
    private float reloadTime = 2;

    //按WeaponType排列:None,Pistol,Shotgun,RPG,MachineGun,Grenade,AK47
    private static readonly float[] fireIntervals = { 1, 1, 1.5f, 3, 0.2f, 2, 0.3f };
    /// <summary>
    /// None has 0 rounds. A Pistol fires its 6 rounds one second apart, then reloads for
    /// reloadTime.
    /// </summary>
    private static readonly int[] magazines = { 0, 6, 5, 3, 30, 3, 20 };

    /// <summary>
    /// Passed to spawned shots and to FindNearestCar so that the car's own body is never a target.
    /// </summary>
    private int id;
    private bool isAI;
    /// <summary>
    /// 100 means no spread; lower values widen the random aim in Fire.
    /// </summary>
    private int hitRate;
    private WeaponType defaultWeapon;
    /// <summary>
    /// None when no pickup weapon is held; otherwise it overrides the default through NowWeapon.
    /// </summary>
    private WeaponType disposableWeapon;
    private int leftBullets;
    private bool beDestroy;

    private WeaponType NowWeapon
    {
        get { return disposableWeapon != WeaponType.None ? disposableWeapon : defaultWeapon; }
    }

    public void Initialize(int id, WeaponType defaultWeapon, WeaponType disposableWeapon, bool isAI, int hitRate)
    {
        this.id = id;
        this.defaultWeapon = defaultWeapon;
        this.disposableWeapon = disposableWeapon;
        this.isAI = isAI;
        this.hitRate = hitRate;
        beDestroy = false;
        leftBullets = magazines[(int)NowWeapon];
        // Cancels any pending Fire so that initializing again does not run two loops.
        CancelInvoke("Fire");
        Invoke("Fire", fireIntervals[(int)NowWeapon]);
    }

    //车自带的武器
    public void Initialize_BYOWeapon(int id, bool isAI, int hitRate)
    {
        Initialize(id, bYOWeapon, WeaponType.None, isAI, hitRate);
    }

    /// <summary>
    /// Only swaps the weapon and its magazine. The Fire already scheduled keeps its old delay, and
    /// later shots use the new weapon's interval.
    /// </summary>
    public void GetWeapon(int id, WeaponType weaponType)
    {
        this.id = id;
        disposableWeapon = weaponType;
        leftBullets = magazines[(int)weaponType];
    }

    public void BeDestroy()
    {
        beDestroy = true;
        CancelInvoke("Fire");
    }

    /// <summary>
    /// Compares squared distances, so a range of 60 becomes a limit of 3600. A car at exactly the
    /// range counts, and on ties the later car in the list wins. Returns null when no car
    /// qualifies.
    /// </summary>
    public static Car FindNearestCar(Vector3 position, int id, float range)
    {
        Car nearestCar = null;
        float nearestDistance = range * range;
        foreach (Car other in FindObjectsOfType<Car>())
        {
            float distance = (other.transform.position - position).sqrMagnitude;
            if (other.id != id && !other.beDestroy && distance <= nearestDistance)
            {
                nearestCar = other;
                nearestDistance = distance;
            }
        }
        return nearestCar;
    }

    private void Fire()
    {
        if (beDestroy)
        {
            return;
        }

        WeaponType weapon = NowWeapon;
        // Outside Start there is never a target, so cars hold fire but the loop keeps running.
        Car target = GameManager.gameState == GameState.Start ? FindNearestCar(firePoint.position, id, range) : null;
        // With no target or no weapon, the loop waits one interval and checks again without using
        // ammo.
        if (target == null || weapon == WeaponType.None)
        {
            Invoke("Fire", fireIntervals[(int)weapon]);
            return;
        }

        Vector3 direction = target.transform.position - firePoint.position;
        direction.y = 0;
        // hitRate 80 gives up to ±2 degrees of error; hitRate 0 gives ±10.
        float spread = (100 - hitRate) * 0.1f;
        // Atan2(x, z) measures from +z toward +x, which matches Unity's rotation about Y.
        float yaw = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg + Random.Range(-spread, spread);

        switch (weapon)
        {
            case WeaponType.Shotgun:
                // Three pellets at -10, 0 and +10 degrees, and together they use one round.
                for (int i = -1; i <= 1; i++)
                {
                    SpawnBullet(yaw + i * 10);
                }
                break;
            case WeaponType.RPG:
                // Rockets and grenades pass damage 2, and bullets pass 1.
                GamePool.rocketPool.Spawn(firePoint.position, new Vector3(0, yaw, 0)).GetComponent<Rocket>().Active(id, 2);
                break;
            case WeaponType.Grenade:
                GameObject grenade = Instantiate(grenade_Prefab, firePoint.position, Quaternion.Euler(0, yaw, 0)) as GameObject;
                grenade.GetComponent<Grenade>().Active(id, 2);
                break;
            default:
                SpawnBullet(yaw);
                break;
        }

        leftBullets--;
        if (leftBullets > 0)
        {
            Invoke("Fire", fireIntervals[(int)weapon]);
        }
        else
        {
            Reload();
        }
    }

    private void SpawnBullet(float yaw)
    {
        GamePool.bulletPool.Spawn(firePoint.position, new Vector3(0, yaw, 0)).GetComponent<Bullet>().Active(id, 1);
    }

    //一次性武器用完后换回默认武器
    private void Reload()
    {
        // Clearing the pickup first makes NowWeapon the default weapon, whose magazine is then
        // refilled.
        disposableWeapon = WeaponType.None;
        leftBullets = magazines[(int)NowWeapon];
        // Only the player's HUD is told about the reload.
        if (!isAI)
        {
            GameObject.FindWithTag("GameManager").GetComponent<GameManager>().WeaponReloading();
        }
        // The next shot waits reloadTime, not the weapon's interval.
        Invoke("Fire", reloadTime);
    }
}
