/*
 * Finds ground near a position, then spawns the player's chosen car there and gives it to the
 * camera. The search tries the exact position first, then a random point within 50 units each
 * frame until a downward ray hits the layer, and passes the hit point to done.
 */
using UnityEngine;
using System.Collections;

public class PlayerCreater : MonoBehaviour
{
    [SerializeField]
    private GameObject[] cars;
    [SerializeField]
    private GameCamera gameCamera;
    [SerializeField]
    private LayerMask layer;

    public void FindInstantiatePoint(Vector3 position, GameResetSystem.DelegateMoveCameraAndInstantiatePlayer done)
    {
        StartCoroutine(FindInstantiatePoint2(position, done));
    }

    //在地面上找出生点
    private IEnumerator FindInstantiatePoint2(Vector3 position, GameResetSystem.DelegateMoveCameraAndInstantiatePlayer done)
    {
        RaycastHit rayHit;
        Vector3 point = position;
        point.y = 100;
        while (!Physics.Raycast(point, Vector3.down, out rayHit, 110, layer))
        {
            point = MyRandom.BetweenTwoSpheresRandomPoint2D(0, 50) + position;
            point.y = 100;
            // Yielding spreads the search over frames instead of blocking one.
            yield return null;
        }
        done(rayHit.point);
    }

    public void CreatePlayer(Vector3 point)
    {
        point.y++;//避免卡入地面
        GameObject player = Instantiate(cars[PlayerInformation.usingCarIndex], point, Quaternion.identity) as GameObject;
        player.GetComponent<Car>().Initialize(false);
        // GameManager.StartGame later reads the Car from this transform.
        gameCamera.player = player.transform;
    }
}
