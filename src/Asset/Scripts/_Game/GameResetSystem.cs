/*
 * Coordinates a round's lifecycle. ActiveAll starts the gameplay systems, and ResetAll destroys
 * the tracked cars and items and resets each system. RandomMapAndShow picks a random 1000-unit map
 * tile and a spawn point, then runs a callback chain: show the map, preset plants, find the spawn
 * point, create the player and place the gas, and finally close the logo. The static lists collect
 * cars and items registered from elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameResetSystem : MonoBehaviour {

    [SerializeField] PoisonGas poisonGas;
    [SerializeField] DistrictSystem districtSystem;
    [SerializeField] ItemCreater itemCreater;
    [SerializeField] CarCreater carCreater;
    [SerializeField] SimulationEventSystem simulationEventSystem;
    [SerializeField] GameCamera gameCamera;
    [SerializeField] BroadcastSystem broadcastSystem;
    [SerializeField] TurboButton turboButton;
    [SerializeField] Helicopter helicopter;
    [SerializeField] PlayerCreater playerCreater;
    [SerializeField] Vector3 centerPosition;
    [SerializeField] Vector3 randomPosition;
    [SerializeField] MapsManager mapsManager;
    [SerializeField] PlantAndStoneCreater plantAndStoneCreater;

    [SerializeField] GameManager gameManager;

    [SerializeField] Vector2 mapSizeX = new Vector2(0,4000);
    [SerializeField] Vector2 mapSizeZ = new Vector2(0,4000);

    static List<Car> cars = new List<Car>();
    static List<GameItem> gameItems = new List<GameItem>();

    public void ActiveAll()
    {
        poisonGas.Active();
        itemCreater.Active();
        carCreater.Active();
        simulationEventSystem.Active();
        gameCamera.Active();
        turboButton.Active();
    }

    public void ResetAll()
    {
        ClearAllObj();
        poisonGas.Reset();
        districtSystem.Reset();
        itemCreater.Reset();
        carCreater.Reset();
        simulationEventSystem.Reset();
        gameCamera.Reset();
        broadcastSystem.Reset();
        helicopter.Unactive();
    }

    public static void AddNewCar(Car car)
    {
        cars.Add(car);
    }

    public static void AddNewGameItem(GameItem gameItem)
    {
        gameItems.Add(gameItem);
    }

    public static void ClearAllObj()
    {
        // Entries are not removed after destruction. The Unity boolean check skips objects that
        // are already destroyed, so a later reset passes over them.
        if(cars.Count > 0)
        {
            foreach(Car car in cars)
            {
                if(car) car.ForceDestroyObj();
            }
        }

        if(gameItems.Count > 0)
        {
            foreach(GameItem gameItem in gameItems)
            {
                if(gameItem) gameItem.DestroyObj();
            }
        }
    }

    public delegate void DelegateFindInstantiatePoint();
    public delegate void DelegateMoveCameraAndInstantiatePlayer(Vector3 randomPosition);
    public delegate void DelegatePresetPlant();

    public void RandomMapAndShow()
    {
        // Example: a random point of (2730, 1240) falls in tile x=2, z=1. Snapped to that tile's
        // centre it becomes (2500, 1500).
        centerPosition = new Vector3(Random.Range(0.0f,mapSizeX.y), 0, Random.Range(0.0f,mapSizeZ.y));
        Vector2 map_xy = new Vector2(0,0);
        map_xy.x = Mathf.FloorToInt(centerPosition.x / 1000f);
        map_xy.y = Mathf.FloorToInt(centerPosition.z / 1000f);
        centerPosition.x = map_xy.x * 1000f + 500f;
        centerPosition.z = map_xy.y * 1000f + 500f;

        randomPosition = centerPosition;
        // The spawn is moved 450 units along z toward the middle of the map while staying inside
        // the 500-unit half tile. Continuing the example, 1500 is not above 2000, so z becomes
        // 1950.
        if(centerPosition.z > mapSizeZ.y * 0.5f)
        {
            randomPosition.z -= 450f;
        }
        else
        {
            randomPosition.z += 450f;
        }

        gameCamera.SetPosition(randomPosition);

        // The z tile index is passed first and the x index second. PresetPlant continues the chain
        // once the map has been shown.
        mapsManager.ShowMap((int)map_xy.y,(int)map_xy.x, PresetPlant);
    }

    void PresetPlant()
    {
        plantAndStoneCreater.PresetPlant(randomPosition, FindInstantiatePoint);
    }

    void FindInstantiatePoint()
    {
        playerCreater.FindInstantiatePoint(randomPosition,MoveCameraAndInstantiatePlayer);
    }

    void MoveCameraAndInstantiatePlayer(Vector3 _randomPosition)
    {
        playerCreater.CreatePlayer(_randomPosition);
        poisonGas.SetPosionGasPosition(_randomPosition);
        CloseLogo();
    }

    void CloseLogo()
    {
        gameManager.DestroyLogo();
        gameManager.StartGameButtonOpen();
    }
}
