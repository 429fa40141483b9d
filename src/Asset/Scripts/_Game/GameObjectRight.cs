/*
 * Records the starting position and rotation. Every 10 seconds, after a random first delay of 1 to
 * 10 seconds, it stops the Rigidbody and snaps the object back if it has drifted too far.
 */
using UnityEngine;

public class GameObjectRight : MonoBehaviour {
    public Vector3 originWorldPosition;
    public Vector3 originWorldEulerAngles;
	void Start ()
    {
        originWorldPosition = transform.position;
        originWorldEulerAngles = transform.eulerAngles;

        InvokeRepeating("Right", Random.Range(1.0f, 10.0f), 10.0f);
	}

    void Right()
    {
        // 40000 is 200 squared, so the reset happens beyond 200 units.
        if((originWorldPosition - transform.position).sqrMagnitude > 40000)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            transform.position = originWorldPosition;
            transform.eulerAngles = originWorldEulerAngles;
        }
    }
}
