/*
 * Every frame, writes the Vertical and Horizontal input axes into the same throttle and steer
 * fields that AICarControl sets for AI cars.
 */
using UnityEngine;

public class PlayerCarControl : MonoBehaviour
{
    private SimpleCarController simpleCarController;

    private void Awake()
    {
        simpleCarController = GetComponent<SimpleCarController>();
    }

    private void Update()
    {
        simpleCarController.throttle = Input.GetAxis("Vertical");
        simpleCarController.steer = Input.GetAxis("Horizontal");
    }
}
