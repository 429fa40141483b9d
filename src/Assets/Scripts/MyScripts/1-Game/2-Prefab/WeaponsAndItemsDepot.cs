/*
 * Creates a copy of one randomly chosen prefab from weaponsAndItems, with each prefab equally
 * likely.
 */
using UnityEngine;

public class WeaponsAndItemsDepot : MonoBehaviour
{
    [SerializeField]
    private GameObject[] weaponsAndItems;

    public GameObject GetRandomWeaponsAndItems()
    {
        return Instantiate(weaponsAndItems[Random.Range(0, weaponsAndItems.Length)]) as GameObject;
    }
}
