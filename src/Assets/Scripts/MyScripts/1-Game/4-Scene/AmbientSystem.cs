/*
 * Sets the scene's ambient look by deactivating all ambientlLights objects, activating one, and
 * setting RenderSettings.ambientLight to match. Index 3 pairs with a bluish ambient colour, as in
 * Night; all other indices use grey.
 */
using UnityEngine;

public class AmbientSystem : MonoBehaviour 
{
    [SerializeField]
    GameObject[] ambientlLights;

    public void RandomAmbientlLight()
    {
        CloseAll();
        // The int overload excludes the upper bound, so rand is always a valid index from 0 to
        // Length - 1.
        int rand = Random.Range(0,ambientlLights.Length);
        ambientlLights[rand].SetActive(true);
        if (rand == 3)
            RenderSettings.ambientLight = new Color(0.2274f, 0.3921f, 1f);
        else
            RenderSettings.ambientLight = new Color(0.5451f, 0.5451f, 0.5451f);
    }


    void CloseAll()
    {
        for (int i = 0; i < ambientlLights.Length; i++)
        {
            ambientlLights[i].SetActive(false);
        }
    }


    public void Morning()
    {
        CloseAll();
        ambientlLights[0].SetActive(true);
        RenderSettings.ambientLight = new Color(0.5451f, 0.5451f, 0.5451f);
    }
    public void Noon()
    {
        CloseAll();
        ambientlLights[1].SetActive(true);
        RenderSettings.ambientLight = new Color(0.5451f, 0.5451f, 0.5451f);
    }
    public void Sunset()
    {
        CloseAll();
        ambientlLights[2].SetActive(true);
        RenderSettings.ambientLight = new Color(0.5451f, 0.5451f, 0.5451f);
    }
    public void Night()
    {
        CloseAll();
        ambientlLights[3].SetActive(true);
        RenderSettings.ambientLight = new Color(0.2274f, 0.3921f, 1f);
    }
}
