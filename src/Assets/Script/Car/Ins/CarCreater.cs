/*
 * Spawns AI cars around the player at random intervals while the game runs and leftSurvivorCount
 * exceeds liveSurvivorCount. Active starts a once-a-second search for the object tagged
 * "GameCamera" and makes the first spawn attempt. InstantiateCar reschedules itself with Invoke
 * until the state, count and player checks pass, and then starts InstantiateCar2. That coroutine
 * waits for FindInstantiatePoint to store a ground point in instantiatePoint, picks a prefab index
 * from cars with a roll weighted by leftSurvivorCount, spawns and launches the car, and schedules
 * the next attempt. Reset cancels the pending attempt.
 */
using UnityEngine;
using System.Collections;

public class CarCreater : MonoBehaviour
{
    private Transform player;

    [SerializeField]
    private GameObject[] cars;

    [SerializeField]
    private Vector2 instantiateRangeX = new Vector2(100, 2900);
    [SerializeField]
    private Vector2 instantiateRangeZ = new Vector2(100, 2900);

    /// <summary>
    /// Shared by both casts in FindInstantiatePoint; the second cast overwrites the first one's
    /// hit.
    /// </summary>
    private RaycastHit rayHit;
    [SerializeField]
    private LayerMask layer;

    /// <summary>
    /// Written by FindInstantiatePoint only once it has found a valid point, and read by
    /// InstantiateCar2 after its yield returns.
    /// </summary>
    private Vector3 instantiatePoint;

    /// <summary>
    /// While true, a failed attempt retries after 1 second instead of 2.5–5 seconds; Reset sets it
    /// back to true.
    /// </summary>
    private bool isFirst = true;

    public void Active()
    {
        // FindPlayer repeats every second, starting after 1 second, until it finds the camera and
        // cancels itself.
        InvokeRepeating("FindPlayer", 1, 1);
        // Runs at once; player stays unset until FindPlayer succeeds, so on a first activation
        // this only schedules a retry.
        InstantiateCar();
    }

    public void Reset()
    {
        // Cancels only the pending InstantiateCar invoke; a FindPlayer repeat that is still
        // running keeps going.
        CancelInvoke("InstantiateCar");
        isFirst = true;
    }

    private void FindPlayer()
    {
        GameObject _go = GameObject.FindWithTag("GameCamera");
        if (_go != null)
        {
            player = _go.transform;
            CancelInvoke("FindPlayer");
        }
    }

    private void InstantiateCar()
    {
        // All three must hold. The Unity bool conversion makes player false while it is unassigned
        // or destroyed.
        if ((GameManager.gameState == GameState.Start) && 
            (GameManager.leftSurvivorCount - GameManager.liveSurvivorCount > 0) && player)
        {
            StartCoroutine(InstantiateCar2());
        }
        else
        {
            if (isFirst)
            {
                Invoke("InstantiateCar", 1);
            }
            else
            {
                Invoke("InstantiateCar", Random.Range(2.5f, 5));
            }
        }
    }
    private IEnumerator InstantiateCar2()
    {
        // Blocks until a valid ground point is stored, which may take many frames.
        yield return StartCoroutine(FindInstantiatePoint(player, 75));

        // Checks the state again because it may have changed while the point was being searched
        // for; Pause is also accepted here.
        if ((GameManager.gameState == GameState.Start) || (GameManager.gameState == GameState.Pause))
        {
            if (GameManager.leftSurvivorCount - GameManager.liveSurvivorCount > 0)
            {
                Vector3 _pos = instantiatePoint;
                _pos.y++;//避免卡入地面
                int _random = 0;

                int _carNum = 0;
                // The integer Random.Range excludes its maximum, so the roll is 1 to 100.
                _random = Random.Range(1, 101);
                
                // Prefab bands are counted from the end of cars: [0,L-20), [L-20,L-14),
                // [L-14,L-10), [L-10,L-6), [L-6,L-3), [L-3,L). Lower leftSurvivorCount moves the
                // rolls toward later bands. Example: with 30 prefabs, leftSurvivorCount 85 and a
                // roll of 90, the pick is Random.Range(10,16), giving index 10–15.
                if (GameManager.leftSurvivorCount >= 80)
                {
                    if (_random >= 1 && _random <= 80)
                    {
                        _carNum = Random.Range(0, cars.Length - 20);
                    }
                    else if (_random >= 81 && _random <= 100)
                    {
                        _carNum = Random.Range(cars.Length - 20, cars.Length - 14);
                    }
                }
                else if (GameManager.leftSurvivorCount >= 60)
                {
                    if (_random >= 1 && _random <= 50)
                    {
                        _carNum = Random.Range(0, cars.Length - 20);
                    }
                    else if (_random >= 51 && _random <= 80)
                    {
                        _carNum = Random.Range(cars.Length - 20, cars.Length - 14);
                    }
                    else if (_random >= 81 && _random <= 100)
                    {
                        _carNum = Random.Range(cars.Length - 14, cars.Length - 10);
                    }
                }
                else if (GameManager.leftSurvivorCount >= 40)
                {
                    if (_random >= 1 && _random <= 34)
                    {
                        _carNum = Random.Range(0, cars.Length - 20);
                    }
                    else if (_random >= 35 && _random <= 52)
                    {
                        _carNum = Random.Range(cars.Length - 20, cars.Length - 14);
                    }
                    else if (_random >= 53 && _random <= 70)
                    {
                        _carNum = Random.Range(cars.Length - 14, cars.Length - 10);
                    }
                    else if (_random >= 71 && _random <= 88)
                    {
                        _carNum = Random.Range(cars.Length - 10, cars.Length - 6);
                    }
                    else if (_random >= 89 && _random <= 97)
                    {
                        _carNum = Random.Range(cars.Length - 6, cars.Length - 3);
                    }
                    else if (_random >= 98 && _random <= 100)
                    {
                        _carNum = Random.Range(cars.Length - 3, cars.Length);
                    }
                }
                else if (GameManager.leftSurvivorCount >= 20)
                {
                    if (_random >= 1 && _random <= 30)
                    {
                        _carNum = Random.Range(cars.Length - 20, cars.Length - 14);
                    }
                    else if (_random >= 31 && _random <= 60)
                    {
                        _carNum = Random.Range(cars.Length - 14, cars.Length - 10);
                    }
                    else if (_random >= 61 && _random <= 80)
                    {
                        _carNum = Random.Range(cars.Length - 10, cars.Length - 6);
                    }
                    else if (_random >= 81 && _random <= 90)
                    {
                        _carNum = Random.Range(cars.Length - 6, cars.Length - 3);
                    }
                    else if (_random >= 91 && _random <= 100)
                    {
                        _carNum = Random.Range(cars.Length - 3, cars.Length);
                    }
                }
                else
                {
                    if (_random >= 1 && _random <= 30)
                    {
                        _carNum = Random.Range(cars.Length - 14, cars.Length - 10);
                    }
                    else if (_random >= 31 && _random <= 60)
                    {
                        _carNum = Random.Range(cars.Length - 10, cars.Length - 6);
                    }
                    else if (_random >= 61 && _random <= 80)
                    {
                        _carNum = Random.Range(cars.Length - 6, cars.Length - 3);
                    }
                    else if (_random >= 81 && _random <= 100)
                    {
                        _carNum = Random.Range(cars.Length - 3, cars.Length);
                    }
                }
                
                // Every tier's roll ranges together cover 1–100, so one branch always assigns
                // _carNum.
                GameObject _newCar = Instantiate(cars[_carNum], _pos, Quaternion.identity) as GameObject;
                _newCar.GetComponent<Car>().Initialize(true, Random.Range(1, 101));
                
                // The yaw is set before the velocity, so forward already points in the random
                // heading and the car starts moving at 80 units per second that way.
                _newCar.transform.eulerAngles = new Vector3(0, Random.Range(0, 360), 0);
                _newCar.GetComponent<Rigidbody>().velocity = _newCar.transform.forward * 80;
            }
        }

        // Reached whether or not a car spawned, which keeps the spawn loop alive.
        Invoke("InstantiateCar", Random.Range(2.5f, 5));
    }
    private IEnumerator FindInstantiatePoint(Transform target, int range)
    {
        Vector3 _position = Vector3.zero;

        bool _finish = false;
        // Tries one candidate per frame until one passes both the range check and the ground
        // checks.
        while (!_finish)
        {
            //在玩家附近随机生成一个坐标
            _position = MyRandom.SpheresSideRandomPoint2D(range) + target.position;

            //排除范围外的坐标
            if (!IsOutRange(_position))
            {
                // The casts start at height 100 with length 110, so ground between y=100 and about
                // y=-10 on the layer mask can be hit.
                _position.y = 100;
                 //获取准确的地面坐标
                if (Physics.SphereCast(_position, 10, Vector3.down, out rayHit, 110, layer))
                {
                    // The radius-10 sphere must first land on one of the listed surface tags; any
                    // other tag retries on the next frame.
                    switch (rayHit.collider.tag)
                    {
                        case "Lawn":
                        case "Desert":
                        case "Mountain":
                        case "Road":
                        case "Sandbeach":
                            // A thin ray then gives the exact ground point under the candidate's
                            // centre.
                            if (Physics.Raycast(_position, Vector3.down, out rayHit, 110, layer))
                            {
                                _position = rayHit.point;
                                _finish = true;
                            }
                            break;
                    }
                }
            }
            yield return null;
        }
        instantiatePoint = _position;
        
    }
    private bool IsOutRange(Vector3 position)
    {
        // Example: x=50 with the default range (100,2900) is rejected.
        if (position.x < instantiateRangeX.x || position.x > instantiateRangeX.y)
        {
            return true;
        }
        if (position.z < instantiateRangeZ.x || position.z > instantiateRangeZ.y)
        {
            return true;
        }
        return false;
    }
}
