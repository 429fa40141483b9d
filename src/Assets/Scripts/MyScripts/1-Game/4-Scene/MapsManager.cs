/*
 * Activates only the map tile at a given row and column, hides the rest, then calls done.
 */
using UnityEngine;

public class MapsManager : MonoBehaviour
{
    //按行排列的地图块，每块1000x1000
    [SerializeField]
    private GameObject[] maps;
    [SerializeField]
    private int columnCount = 3;

    public void ShowMap(int row, int column, GameResetSystem.DelegatePresetPlant done)
    {
        for (int i = 0; i < maps.Length; i++)
        {
            // Tiles are indexed row by row, so row 1, column 2 with 3 columns is tile 5.
            maps[i].SetActive(i == row * columnCount + column);
        }
        done();
    }
}
