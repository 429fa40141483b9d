/*
 * A trigger volume that reports its districtName to districtSystem when a car that is not AI
 * enters it.
 */
using UnityEngine;

public class District : MonoBehaviour 
{
    [SerializeField]
    private DistrictSystem districtSystem;
    [SerializeField]
    private DistrictName districtName;

    private void OnTriggerEnter(Collider other)
    {
        // Requires the entering collider to have an attached Rigidbody that carries a Car.
        if (!other.attachedRigidbody.GetComponent<Car>().isAI)
        {
            districtSystem.PlayerEnterNewDistrict(districtName);
        }
    }
}
