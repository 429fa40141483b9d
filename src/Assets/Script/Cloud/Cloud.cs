/*
 * Moves a cloud in world space along moveDirection at the speed passed to Active, scaled by frame
 * time; Active must run first because it caches the transform.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
    private Transform myTransform;
    public Vector3 moveDirection;
    private float speed;

    public void Active(float _speed)
    {
        myTransform = transform;
        speed = _speed;
    }

    private void Update()
    {
        // Space.World keeps the cloud's random yaw from changing its drift direction.
        myTransform.Translate(moveDirection * speed * Time.deltaTime, Space.World);
    }
}
