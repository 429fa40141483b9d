/*
 * A short-lived damage zone. Active stores the damage and owner id, and 0.1 s later spawns a
 * pooled explosion effect and destroys the object. In that window, each non-owner car entering the
 * trigger is hit once.
 */
using UnityEngine;
using System.Collections;

public class AreaDamage : MonoBehaviour 
{
    int id;
    int damage;

    public void Active(int damage, int id)
    {
        this.id = id;
        this.damage = damage;
        Invoke("DestroyObj",0.1f);
    }
    void DestroyObj()
    {
		GamePool.explosionPool.Spawn(transform.position, new Vector3(270, 0, 0)).GetComponent<ParticleControl>().Active();

        Destroy(this.gameObject);
    }


    ArrayList markHitCars = new ArrayList();
    /// <summary>
    /// Returns true if the car was already hit. Otherwise it records the car and returns false, so
    /// repeated trigger entries deal damage only once.
    /// </summary>
    bool WasMarkCar(Car car)
    {
        if (markHitCars.Count > 0)
        {
            for (int i = 0; i < markHitCars.Count; i++)
            {
                Car t = markHitCars[i] as Car;
                if (t == car)
                {
                    return true;
                }
            }
        }
        markHitCars.Add(car);
        return false;
    }

    void OnTriggerEnter(Collider other)
    {
        switch (other.tag)
        {
            case "CarBody":
                Car car = other.attachedRigidbody.GetComponent<Car>();
                // The id test runs first, so the owner's car is never recorded.
                if (id != car.id && !WasMarkCar(car))
                    car.BeHit(damage,id);
               break;
        }
    }
}
