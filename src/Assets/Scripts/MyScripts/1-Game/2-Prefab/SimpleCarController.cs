/*
 * Moves a car each physics step. Speed eases toward throttle times maxSpeed, turning scales with
 * speed, and the Rigidbody's horizontal velocity is set directly while its vertical velocity, such
 * as falling, is kept. BeDestroy zeroes all inputs and stops further updates.
 */
using UnityEngine;

public class SimpleCarController : MonoBehaviour
{
    [SerializeField]
    private float maxSpeed = 30;
    [SerializeField]
    private float acceleration = 15;
    [SerializeField]
    private float turnSpeed = 60;

    //由PlayerCarControl或AICarControl设置
    public float throttle;
    public float steer;

    private float currentSpeed;
    private bool beDestroy;

    public float CurrentSpeed
    {
        get { return currentSpeed; }
    }

    /// <summary>
    /// Returns the raw steer value, before clamping.
    /// </summary>
    public float CurrentSteerAngle
    {
        get { return steer; }
    }

    private void FixedUpdate()
    {
        if (beDestroy)
        {
            return;
        }

        float targetSpeed = Mathf.Clamp(throttle, -1, 1) * maxSpeed;
        float step = acceleration * Time.deltaTime;
        // Speed changes by at most acceleration per second. With 15 and maxSpeed 30, it reaches
        // full speed from rest in 2 seconds, and it lands exactly on the target once within one
        // step.
        currentSpeed = Mathf.Abs(targetSpeed - currentSpeed) <= step ? targetSpeed : currentSpeed + Mathf.Sign(targetSpeed - currentSpeed) * step;

        // Turning fades out below speed 5 and reverses when driving backwards. At speed 2.5, full
        // steer turns 30 degrees per second.
        transform.Rotate(0, Mathf.Clamp(steer, -1, 1) * turnSpeed * Time.deltaTime * Mathf.Clamp(currentSpeed / 5, -1, 1), 0);

        Vector3 velocity = transform.forward * currentSpeed;
        // Keeps gravity's effect on the vertical velocity.
        velocity.y = GetComponent<Rigidbody>().velocity.y;
        GetComponent<Rigidbody>().velocity = velocity;
    }

    public void BeDestroy()
    {
        beDestroy = true;
        throttle = 0;
        steer = 0;
        currentSpeed = 0;
    }
}
