/*
 * A pooled projectile. Active gives it a forward velocity, attaches a pooled smoke trail and
 * schedules BulletDestroy after duration seconds. BulletDestroy runs once per activation, guarded
 * by beDestroy: it spawns a spark effect, detaches the trail and returns the bullet to its pool.
 * Trigger hits on another owner's car deal damage, several tags pass through, and any other tag
 * ends the bullet.
 */
using UnityEngine;

public class Bullet : MonoBehaviour 
{
    [SerializeField]
    int moveSpeed = 90;
    [SerializeField]
    int duration = 3;
    [SerializeField]
    AudioClip crashSound;


    int id;
    bool move;
    int damage;
    bool beDestroy;
    ParticleControl particleControl;
	
	public void Active(int id, int damage)
	{
        this.id = id;
        this.damage = damage;
        beDestroy = false;
        move = true;
        particleControl = GamePool.bulletSmokePool.Spawn(transform.position, transform.rotation).GetComponent<ParticleControl>();
        particleControl.Active(this.transform);
        GetComponent<Rigidbody>().velocity = transform.forward * moveSpeed;
        // Clears any timer left from an earlier use of this pooled object before scheduling a new
        // one.
        CancelInvoke("BulletDestroy");
        Invoke("BulletDestroy", duration);
	}

    void BulletDestroy()
    {
        if (!beDestroy)
        {
            CancelInvoke("BulletDestroy");
            beDestroy = true;
			GamePool.sparkParticlePool.Spawn(transform.position, new Vector3(270, 0, 0)).GetComponent<ParticleControl>().Active();
            // The trail is detached before recycling, so it is not taken back into the pool with
            // the bullet and can finish through DelayRecycle.
            particleControl.transform.parent = null;
            particleControl.DelayRecycle();

            GamePool.bulletPool.Recycle(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!beDestroy)
        {
            switch (other.tag)
            {
                case "CarBody":
                    Car car = other.attachedRigidbody.GetComponent<Car>();
                    if (id != car.id)
                    {
                        car.BeHit(damage, id);
                        AudioManager.PlayAudioClip_OneShot(crashSound, transform.position, 30, 1);
                        BulletDestroy();
                    }
                    break;

                case "Bullet":
                    Bullet b = other.GetComponent<Bullet>();
                    // Projectiles from the same owner share its id, so they pass through each
                    // other.
                    if (b.id != id)
                    {
                        BulletDestroy();
                    }
                    break;

                case "Rocket":
                    Rocket r = other.GetComponent<Rocket>();
                    if (r.id != id)
                    {
                        BulletDestroy();
                    }
                    break;

                case "SoundTrigger":
                    break;

                case "River":
                    break;

                case "Item":
                    break;

				case "Grenade":
					break;

				case "QiPaoTrigger":
					break;

                // Any tag not listed above stops the bullet.
                default:
                    BulletDestroy();
                    break;
            }
        }
    }
}
