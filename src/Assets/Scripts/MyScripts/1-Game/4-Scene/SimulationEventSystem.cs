/*
 * Fires a random event every 30 to 60 seconds by default while a match is in Start. The event is a
 * fighting broadcast, a drop of 3 items within 50 units of the safe centre with a helicopter, or a
 * crash of 8 items within 150 units of the camera. Each event is announced through the broadcast
 * list. The timer keeps rescheduling itself outside Start until Reset cancels it.
 */
using UnityEngine;

public class SimulationEventSystem : MonoBehaviour
{
    [SerializeField]
    private BroadcastSystem broadcastSystem;
    [SerializeField]
    private ItemCreater itemCreater;
    [SerializeField]
    private Helicopter helicopter;
    [SerializeField]
    private Transform gameCamera;
    [SerializeField]
    private Vector2 eventInterval = new Vector2(30, 60);

    public void Active()
    {
        // Each call starts its own chain, so call Active once per Reset.
        Invoke("RandomEvent", Random.Range(eventInterval.x, eventInterval.y));
    }

    public void Reset()
    {
        CancelInvoke("RandomEvent");
    }

    private void RandomEvent()
    {
        if (GameManager.gameState == GameState.Start)
        {
            // The int Range excludes 3, so the three events are equally likely.
            switch (Random.Range(0, 3))
            {
                case 0:
                    broadcastSystem.AddNewBroadcastMessage(GameBroadcastEventType.ACertainAreaIsFierceFighting, string.Empty);
                    break;
                case 1:
                    broadcastSystem.AddNewBroadcastMessage(GameBroadcastEventType.SuppliesHaveBeenPutToTheSafetyPoint, string.Empty);
                    DropSupplies(PoisonGas.safeCenter, 50, 3);
                    helicopter.Active();
                    break;
                case 2:
                    broadcastSystem.AddNewBroadcastMessage(GameBroadcastEventType.SupplyPlaneCrashedInACertainAreaALargeNumberOfScatteredSupplies, string.Empty);
                    // The camera's position decides where the crash scatters its items.
                    DropSupplies(gameCamera.position, 150, 8);
                    break;
            }
        }
        // Scheduled even while paused, so events resume once the state returns to Start.
        Invoke("RandomEvent", Random.Range(eventInterval.x, eventInterval.y));
    }

    private void DropSupplies(Vector3 position, int range, int count)
    {
        for (int i = 0; i < count; i++)
        {
            // The range is passed on to ItemCreater for each item.
            itemCreater.InstantiateItem(position, range);
        }
    }
}
