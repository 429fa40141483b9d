/*
 * Snaps the camera to the player car's position after each frame, but only between Active and
 * Reset; SetPosition places it directly.
 */
using UnityEngine;

public class GameCamera : MonoBehaviour
{
    public Transform player;
    private bool isFollow;

    public void Active()
    {
        isFollow = true;
    }

    public void Reset()
    {
        isFollow = false;
        player = null;
    }

    public void SetPosition(Vector3 position)
    {
        transform.position = position;
    }

    private void LateUpdate()
    {
        // LateUpdate runs after the cars have moved. A missing or destroyed player stops the
        // following.
        if (isFollow && player)
        {
            transform.position = player.position;
        }
    }
}
