/*
 * Replaces the previous scatter of plants and stones with up to count new ones around a position,
 * then calls done so the setup can continue.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlantAndStoneCreater : MonoBehaviour
{
    [SerializeField]
    private GameObject[] plantAndStonePrefabs;
    [SerializeField]
    private int count = 40;
    [SerializeField]
    private LayerMask layer;

    private List<GameObject> plantAndStones = new List<GameObject>();

    public void PresetPlant(Vector3 position, GameResetSystem.DelegateFindInstantiatePoint done)
    {
        foreach (GameObject plantAndStone in plantAndStones)
        {
            Destroy(plantAndStone);
        }
        plantAndStones.Clear();

        RaycastHit rayHit;
        for (int i = 0; i < count; i++)
        {
            // Points fall in a ring 20 to 400 units out, which keeps the centre clear.
            Vector3 point = MyRandom.BetweenTwoSpheresRandomPoint2D(20, 400) + position;
            // The ray starts at height 100 and reaches 110 units down, so ground between -10 and
            // 100 is found. A miss places nothing, so fewer than count objects may appear.
            point.y = 100;
            if (Physics.Raycast(point, Vector3.down, out rayHit, 110, layer))
            {
                GameObject prefab = plantAndStonePrefabs[Random.Range(0, plantAndStonePrefabs.Length)];
                plantAndStones.Add(Instantiate(prefab, rayHit.point, Quaternion.Euler(0, Random.Range(0, 360), 0)) as GameObject);
            }
        }
        done();
    }
}
