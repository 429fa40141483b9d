/*
 * Keeps clouds around gameCamera at height 40. Every half second InstantiateCloud adds one 90–300
 * units away while the count is below maxCount, PersetCloud places 1–3 near the camera, and every
 * second CheckDistance destroys clouds more than 200 units away. Both spawners skip a candidate
 * within 70 units of an existing cloud, shift it by -30 on x and z, and add it to clouds.
 */
using UnityEngine;
using System.Collections.Generic;

public class CloudSystem : MonoBehaviour 
{
    [SerializeField]
    private GameObject[] cloudPrefabs;
    [SerializeField]
    private Transform gameCamera;
    [SerializeField]
    private int maxCount;

    private List<Transform> clouds = new List<Transform>();

    private void Awake()
    {
        InvokeRepeating("InstantiateCloud", 0.5f, 0.5f);
        InvokeRepeating("CheckDistance", 1, 1);
    }

    public void PersetCloud()
    {
        // Random.Range(1,4) gives 1–3 attempts; each may be skipped by the spacing check, so fewer
        // clouds can appear.
        int _randomCount = Random.Range(1, 4);
        for (int i = 0; i < _randomCount; i++)
        {
            PersetInstantiateCloud();
        }
    }
    public void PersetInstantiateCloud()
    {
        Vector3 _cloudPos = new Vector3(Random.Range(-90, 91), 40, Random.Range(-90, 91)) + gameCamera.position;
        _cloudPos.y = 40;

        for (int j = 0; j < clouds.Count; j++)
        {
            // Squared lengths avoid a square root: a cloud 60 units away gives 3600, which is
            // below 4900, so the candidate is dropped.
            if ((clouds[j].position - _cloudPos).sqrMagnitude < 70 * 70)
            {
                return;
            }
        }

        // The spacing check above uses the position before this shift.
        _cloudPos.x -= 30;
        _cloudPos.z -= 30;

        GameObject _go = Instantiate(cloudPrefabs[Random.Range(0, cloudPrefabs.Length)], _cloudPos, Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0))) as GameObject;
        _go.GetComponent<Cloud>().Active(2);
        clouds.Add(_go.transform);
    }

    public void InstantiateCloud()
    {
        if (clouds.Count < maxCount)
        {
            //90 - 300 距离摄像机
            Vector3 _cloudPos = MyRandom.BetweenTwoSpheresRandomPoint2D(90, 300) + gameCamera.position;
            //y一定是40，不要修改！
            _cloudPos.y = 40;

            for (int j = 0; j < clouds.Count; j++)
            {
                if ((clouds[j].position - _cloudPos).sqrMagnitude < 70 * 70)
                {
                    return;
                }
            }

            _cloudPos.x -= 30;
            _cloudPos.z -= 30;

            GameObject _go = Instantiate(cloudPrefabs[Random.Range(0, cloudPrefabs.Length)], _cloudPos, Quaternion.Euler(new Vector3(0, Random.Range(0, 360), 0))) as GameObject;
            _go.GetComponent<Cloud>().Active(2);
            clouds.Add(_go.transform);
        }
    }

    private void CheckDistance()
    {
        // Iterating backwards lets RemoveAt run without skipping the next element.
        for (int i = clouds.Count - 1; i >= 0; i--)
        {
            // This is a 3D distance, so the camera's height counts as well.
            if ((clouds[i].position - gameCamera.position).sqrMagnitude > 200 * 200)
            {
                Destroy(clouds[i].gameObject);
                clouds.RemoveAt(i);
            }
        }
    }
}
