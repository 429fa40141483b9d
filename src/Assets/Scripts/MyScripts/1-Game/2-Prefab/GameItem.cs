/*
 * A pickup that registers with GameResetSystem on Awake. When a live car's body enters its
 * trigger, it gives a heart for medicine or its weapon otherwise, then destroys itself.
 */
using UnityEngine;

public class GameItem : MonoBehaviour
{
    [SerializeField]
    private GameItemType gameItemType;
    [SerializeField]
    private WeaponType weaponType;

    private void Awake()
    {
        GameResetSystem.AddNewGameItem(this);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "CarBody")
        {
            // Relies on every CarBody collider having a Rigidbody that carries a Car.
            Car car = other.attachedRigidbody.GetComponent<Car>();
            // Destroyed cars do not take the item, so it stays for others.
            if (!car.beDestroy)
            {
                if (gameItemType == GameItemType.Medicine)
                {
                    car.GetHeart();
                }
                else
                {
                    car.GetWeapon(weaponType);
                }
                DestroyObj();
            }
        }
    }

    public void DestroyObj()
    {
        Destroy(gameObject);
    }
}
