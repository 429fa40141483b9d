/*
 * Drives an AI car by setting steer and throttle on its SimpleCarController twice a second from
 * Think.
 */
using UnityEngine;

public class AICarControl : MonoBehaviour
{
    private SimpleCarController simpleCarController;
    private Car car;

    private void Start()
    {
        simpleCarController = GetComponent<SimpleCarController>();
        car = GetComponent<Car>();
        InvokeRepeating("Think", 0, 0.5f);
    }

    //毒气圈外就开回安全区，否则追最近的车
    private void Think()
    {
        // By default the target is just ahead, so with no car within 500 units the car drives
        // straight.
        Vector3 target = transform.position + transform.forward;
        if (PoisonGas.IsOutside(transform.position))
        {
            target = PoisonGas.safeCenter;
        }
        else
        {
            Car nearestCar = FireControlSystem.FindNearestCar(transform.position, car.id, 500);
            if (nearestCar != null)
            {
                target = nearestCar.transform.position;
            }
        }

        Vector3 direction = target - transform.position;
        direction.y = 0;
        Vector3 forward = transform.forward;
        // Signed angle from the car's heading to the target, positive when the target is to the
        // right.
        float angle = Mathf.Atan2(Vector3.Cross(forward, direction).y, Vector3.Dot(forward, direction)) * Mathf.Rad2Deg;

        // Full steering from 30 degrees off; 15 degrees gives 0.5.
        simpleCarController.steer = Mathf.Clamp(angle / 30, -1, 1);
        // Slows to 0.3 throttle within 20 units of the target.
        simpleCarController.throttle = direction.magnitude > 20 ? 1 : 0.3f;
    }
}
