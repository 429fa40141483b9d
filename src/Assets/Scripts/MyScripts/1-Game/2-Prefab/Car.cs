/*
 * Holds a car's health, owner id and weapons, and runs its death. Initialize must run first. It
 * finds the GameManager and PersonSpeak by tag, takes an id and sets hp, then either adds AI
 * control and a flag, or disables driving until ActivePlayerControl. BeHit, poison ticks, drowning
 * and falling below y -20 all end in BeDestroy, which the beDestroy flag lets run once. Win also
 * sets that flag, so later damage is ignored.
 */
using UnityEngine;

public class Car : MonoBehaviour 
{
    [SerializeField]
    private FlagType flagType;
    public int id;
    private CarUIs carUIs;
    public bool isAI;

    [SerializeField]
    private Transform carCore;

    [SerializeField]
    GameObject ignitionPoint_Prefab;
    [SerializeField]
    private Transform ignitionPoint;

    
    [SerializeField]
    public int maxHp;
    [SerializeField]
    public int nowHp;
    [SerializeField]
    private int hitRate;

    [SerializeField]
    private SimpleCarController simpleCarController;
    [SerializeField]
    private FireControlSystem fireControlSystem;

	[SerializeField]
	private FireControlSystem[] fireControlSystem_BYOWeapons;
    
    public Transform checkFrontPoint;
    public bool beDestroy;
    CarAudio carAudio;
    GameManager gameManager;
    PersonSpeak personSpeak;

    //Weapon
    public WeaponType defaultWeapon;
    public WeaponType disposableWeapon = WeaponType.None;

	void Start()
	{
        carAudio = GetComponent<CarAudio>();
        carAudio.PlayerEngineStart();
	
        // Checks the height once per second, starting after one second.
        InvokeRepeating("CheckHeight", 1, 1);
	}

	public void Initialize(bool isAI, float hpPercent = 100)
	{
        gameManager = GameObject.FindWithTag("GameManager").GetComponent<GameManager>();
        personSpeak = GameObject.FindWithTag("PersonSpeak").GetComponent<PersonSpeak>();

        // The argument is true for the player's car.
        id = gameManager.GetID(!isAI);

        // Health is a percentage of maxHp rounded up: maxHp 5 at hpPercent 50 gives 2.5, so 3.
        nowHp = Mathf.CeilToInt(maxHp * (hpPercent * 0.01f));
        this.isAI = isAI;
        carUIs = this.GetComponent<CarUIs>();
        carUIs.InstantiateHpUI(5, nowHp);
        
        if (isAI)
        {
            defaultWeapon = WeaponType.Pistol;
            disposableWeapon = WeaponType.None;
            gameObject.AddComponent<AICarControl>();
            gameObject.AddComponent<Flag>().Initialize(flagType, true, true);
        }
        else
        {
            simpleCarController.enabled = false;
        }
        // The weapons carry this car's id, so the Bullet and AreaDamage id checks keep its own
        // shots from hurting it.
        fireControlSystem.Initialize(id, defaultWeapon, disposableWeapon, isAI, hitRate);

        for (int i = 0; i < fireControlSystem_BYOWeapons.Length; i ++)
        {
            fireControlSystem_BYOWeapons[i].Initialize_BYOWeapon(id, isAI, hitRate);
        }

        GameResetSystem.AddNewCar(this);

	}

    public void ActivePlayerControl()
    {
        simpleCarController.enabled = true;
        gameObject.AddComponent<PlayerCarControl>();
        gameObject.tag = "Player";

        // Starts the self-repeating soliloquy timer; the int overload of Random.Range gives 30 to
        // 59 seconds.
        Invoke("Soliloquize",Random.Range(30, 60));
	}

    public void BeHit(int damage, int attackerID)
    {
        if (!beDestroy)
        {
            nowHp -= damage;
            // Health is clamped at zero so the death branch below sees exactly 0.
            nowHp = nowHp < 0 ? 0 : nowHp;
            carUIs.SetHp(nowHp);

			if (!isAI)
			{
				personSpeak.PlayHurt();
			}

			if(nowHp == 0)
			{
				// A lethal hit of exactly 1 damage is reported as being shot; any other lethal hit
				// is reported as an explosion.
				if(damage == 1)
				{
					SendBroadcast(GameBroadcastEventType.SurvivorBeKilledWithGunDown,string.Empty);
				}
				else
				{
					SendBroadcast(GameBroadcastEventType.SurvivorBeKilledWithExplosion,string.Empty);
				}
				InstantiateItem();
	            Explosion();
	            BeDestroy(attackerID);
			}
        }
    }

    public void Drowned()
    {
        if (!beDestroy)
        {
			SendBroadcast(GameBroadcastEventType.SurvivorDrowned,string.Empty);

            GamePool.sprayOfWaterPool.Spawn(transform.position, new Vector3(270, 0, 0)).GetComponent<ParticleControl>().Active();
            carAudio.PlayFellIntoWater();
            carAudio.Invoke("PlayBubbling", 0.5f);

            // Raising drag slows the sinking rigidbody.
            gameObject.GetComponent<Rigidbody>().drag = 2;

            // Drowning and poison pass 999999 as the attacker id, the same value BeDestroy takes
            // by default.
            BeDestroy(999999);
        }
    }

    public void PoisonStart()
    {
        // IsInvoking keeps repeated entries into the gas from stacking extra poison timers.
        if (!IsInvoking("Poison"))
        {
            if (!isAI)
            {
            gameManager.ShowWarning_LeaveThePoisonGas();
            }
            // One hit point is lost every 3 seconds, first after 3 seconds, so a car at 4 hp dies
            // on the fourth tick, 12 seconds in.
            InvokeRepeating("Poison", 3f, 3f);
        }
    }
    void Poison()
    {
        if (!beDestroy)
        {
            nowHp--;
            nowHp = nowHp < 0 ? 0 : nowHp;
            carUIs.SetHp(nowHp);



            // Poison deaths do not call InstantiateItem, so no item drops.
            if (nowHp == 0)
            {
				SendBroadcast(GameBroadcastEventType.SurvivorDrowningBeKilledWithPoison,string.Empty);
                Explosion();
                BeDestroy(999999);
            }
            else
                carAudio.PlayBeenPoison();
        }
    }
    public void PoisonStop()
    {
        CancelInvoke("Poison");
        if (!isAI)
        {
            gameManager.HideWarning_LeaveThePoisonGas();
        }
    }

	void Explosion()
	{
		GetComponent<Rigidbody>().AddExplosionForce(30 * GetComponent<Rigidbody>().mass, transform.position, 1 , 1 , ForceMode.Impulse);

        GamePool.explosionPool.Spawn(transform.position, new Vector3(270, 0, 0)).GetComponent<ParticleControl>().Active();

		GameObject o = Instantiate(ignitionPoint_Prefab, ignitionPoint.position, Quaternion.identity) as GameObject;
		o.transform.parent = ignitionPoint;

		carAudio.PlayExplosion();
	}

    void BeDestroy(int attackerID = 999999)
    {
        if (!beDestroy)
        {
            // Once this is set, later BeHit, Drowned, Poison, Win and BeDestroy calls do nothing.
            beDestroy = true;
            
            simpleCarController.BeDestroy();
            fireControlSystem.BeDestroy();

            for (int i = 0; i < fireControlSystem_BYOWeapons.Length; i++)
            {
                fireControlSystem_BYOWeapons[i].BeDestroy();
            }

            // The core is detached, moved far away and destroyed after 5 seconds; the car object
            // itself follows 10 seconds later through DestroyObj.
            carCore.parent = null;
            carCore.position = new Vector3(0, 10000, 0);
            Destroy(carCore.gameObject, 5);
            carUIs.RecycleHpUI();
            RecycleFlagUI();

            if (!isAI)
            {
                gameManager.SurvivorDie(true);
                personSpeak.StopSpeak();
                CancelInvoke("Soliloquize");
            }
            else
            {
                gameManager.SurvivorDie(false);
            }

            // A kill is credited to the player when the attacker id is the player's.
            if (gameManager.IsMyID(attackerID))
            {
                gameManager.PlayerKill();
                if (isAI)
                {
                    personSpeak.PlayKill();
                }
            }

            Invoke("DestroyObj", 10);
        }
    }

    public void Win()
    {
        if (!beDestroy)
        {
            beDestroy = true;
            simpleCarController.BeDestroy();
            fireControlSystem.BeDestroy();

            for (int i = 0; i < fireControlSystem_BYOWeapons.Length; i++)
            {
                fireControlSystem_BYOWeapons[i].BeDestroy();
            }

            // Unlike BeDestroy, the winner's core is moved away but not destroyed, and the car
            // object is kept.
            carCore.parent = null;
            carCore.position = new Vector3(0, 10000, 0);

            personSpeak.StopSpeak();
            CancelInvoke("Soliloquize");

        }
    }

    void DestroyObj()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Removes the car at once, recycling its hp and flag UI first, without the death sequence.
    /// </summary>
    public void ForceDestroyObj()
    {
        carUIs.RecycleHpUI();
        RecycleFlagUI();

        Destroy(this.gameObject);
    }

    

	void SendBroadcast(GameBroadcastEventType gameBroadcastEventType, string who)
	{

        GameObject broadcastSystem = GameObject.FindWithTag("BroadcastSystem");
		if(broadcastSystem)
        {
			broadcastSystem.GetComponent<BroadcastSystem>().AddNewBroadcastMessage(gameBroadcastEventType, who);
        }
	}

    void RecycleFlagUI()
    {
        Flag flag = this.GetComponent<Flag>();
        if (flag != null)
            flag.RecycleFlagUI();
    }

    public void GetHeart()
    {
        // Each heart adds 1 hp, or 2 for the Ambo and TruckMedic flag types; nowHp is not limited
        // to maxHp here.
        nowHp += 1;

        if  (flagType == FlagType.Ambo || flagType == FlagType.TruckMedic)
        {
            nowHp += 1;
        }

        carUIs.SetHp(nowHp);
        carAudio.PlayGetItem();
        
        if(!isAI)
		{
			gameManager.GetItem(GameItemType.Medicine, WeaponType.Pistol);
            personSpeak.PlayEatSomething();
		}
    }

    public void GetWeapon(WeaponType weaponType)
    {
        fireControlSystem.GetWeapon(id,weaponType);
        
        if(!isAI)
		{
			gameManager.GetItem(GameItemType.Weapon, weaponType);
            personSpeak.PlayEatSomething();
		}
    }
    void InstantiateItem()
    {
        
        if (isAI)
        {
            // Random.Range(0, 2) returns 0 or 1, so a dead AI drops a random depot item 1.5 units
            // above itself half of the time.
            if (Random.Range(0, 2) == 0)
            {
                Vector3 pos = new Vector3(this.transform.position.x, this.transform.position.y + 1.5f, this.transform.position.z);
                GameObject weapon = GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>().GetRandomWeaponsAndItems();
                weapon.transform.position = pos;
            }
        }
    }

    void Soliloquize()
    {
        personSpeak.PlayNormal();

        // Reschedules itself, so the soliloquy repeats at random 30 to 59 second gaps until
        // BeDestroy or Win cancels it.
        Invoke("Soliloquize", Random.Range(30, 60));
    }

    void CheckHeight()
    {
        // Falling to y -20 or below counts as drowning.
        if (transform.position.y <= -20)
            Drowned();
    }
}
