/*
 * Keeps a stack of inactive copies of one prefab. Start fills the array with initializationCount
 * disabled instances, and index counts how many are stored. Spawn pops the top one and activates
 * it, or instantiates a new copy when the stack is empty. Recycle pushes an object back and
 * deactivates it, or destroys it when the stack has no room. tempObj is only a scratch holder
 * shared by these methods.
 */
using UnityEngine;

public class GameObjectPool : MonoBehaviour 
{
    public GameObject objPrefab;
    public int initializationCount;
    public int maxInitializationCount;

    [SerializeField] GameObject[] gameObjects;
    [SerializeField] int index;

    private GameObject tempObj;

    void Start()
    {
        // The array's size caps how many objects the pool can hold, so initializationCount must
        // not exceed maxInitializationCount or the fill loop writes past the end.
        gameObjects = new GameObject[maxInitializationCount];

        while(index < initializationCount)
        {
            tempObj = Instantiate(objPrefab) as GameObject;
            gameObjects[index++] = tempObj;
            tempObj.SetActive(false);
        }
    }

    public GameObject Spawn()
    {
        if(index == 0)
        {
            tempObj = Instantiate(objPrefab) as GameObject;
            return tempObj;
        }

        tempObj = gameObjects[--index];
        tempObj.SetActive(true);
        // The slot is cleared so that the stack no longer holds a reference to the object just
        // handed out.
        gameObjects[index] = null;
        return tempObj;
    }

    public GameObject Spawn(Vector3 position, Quaternion rotation)
    {
        if(index == 0)
        {
            tempObj = Instantiate(objPrefab) as GameObject;
            // The new copy is turned off while it is placed, so turning it back on runs its enable
            // handling at the requested pose instead of the prefab's pose.
            tempObj.SetActive(false);
            tempObj.transform.position = position;
            tempObj.transform.rotation = rotation;
            tempObj.SetActive(true);
            return tempObj;
        }

        tempObj = gameObjects[--index];
        tempObj.transform.position = position;
        tempObj.transform.rotation = rotation;
        tempObj.SetActive(true);
        gameObjects[index] = null;
        return tempObj;
    }

    public GameObject Spawn(Vector3 position, Vector3 eulerAngles)
    {
        if(index == 0)
        {
            tempObj = Instantiate(objPrefab) as GameObject;
            tempObj.SetActive(false);
            tempObj.transform.position = position;
            tempObj.transform.eulerAngles = eulerAngles;
            tempObj.SetActive(true);
            return tempObj;
        }
        
        tempObj = gameObjects[--index];
        tempObj.transform.position = position;
        tempObj.transform.eulerAngles = eulerAngles;
        tempObj.SetActive(true);
        gameObjects[index] = null;
        return tempObj;
    }

    public void Recycle(GameObject obj)
    {
        // Only Length - 1 slots are ever refilled. With a capacity of 10, at most 9 objects are
        // kept and the next recycled one is destroyed.
        if(index < gameObjects.Length - 1)
        {
            gameObjects[index++] = obj;
            obj.SetActive(false);
        }
        else
        {
            Destroy(obj);
        }
    }
}
