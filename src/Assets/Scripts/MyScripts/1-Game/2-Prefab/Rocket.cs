/*
 * A pooled rocket that flies straight at moveSpeed and trails pooled smoke. It explodes into an
 * AreaDamage object when it hits another car's body or after duration seconds. The beDestroy guard
 * makes RocketDestroy act once per activation, returning both the rocket and its smoke to their
 * pools.
 */
using UnityEngine;

public class Rocket : MonoBehaviour
{
    /// <summary>
    /// ID of the car that fired it, so the rocket ignores that car's body.
    /// </summary>
    public int id;

    [SerializeField]
    private GameObject areaDamage;
    [SerializeField]
    private int moveSpeed = 60;
    [SerializeField]
    private int duration = 3;

    private int damage;
    private bool beDestroy;
    private ParticleControl particleControl;

    public void Active(int id, int damage)
    {
        this.id = id;
        this.damage = damage;
        // Reset on every activation because the object is reused from the pool.
        beDestroy = false;
        particleControl = GamePool.rocketSmokePool.Spawn(transform.position, transform.rotation).GetComponent<ParticleControl>();
        particleControl.Active(transform);
        GetComponent<Rigidbody>().velocity = transform.forward * moveSpeed;
        // Clears any timer left over from an earlier use of this pooled rocket.
        CancelInvoke("RocketDestroy");
        Invoke("RocketDestroy", duration);
    }

    private void RocketDestroy()
    {
        if (!beDestroy)
        {
            // On a hit, the pending timer is cancelled so it cannot go off after the rocket is
            // reused.
            CancelInvoke("RocketDestroy");
            beDestroy = true;

            GameObject areaDamageGameObject = Instantiate(areaDamage, transform.position, areaDamage.transform.rotation) as GameObject;
            // AreaDamage.Active takes the damage first and the owner ID second.
            areaDamageGameObject.GetComponent<AreaDamage>().Active(damage, id);

            // The smoke stops following and finishes on its own before it is recycled.
            particleControl.DelayRecycle();
            GamePool.rocketPool.Recycle(gameObject);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!beDestroy && other.tag == "CarBody")
        {
            Car car = other.attachedRigidbody.GetComponent<Car>();
            if (id != car.id)
            {
                RocketDestroy();
            }
        }
    }
}
