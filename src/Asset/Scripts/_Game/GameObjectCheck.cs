/*
 * Hides this object while it is more than 300 units from the camera's player, or from the camera
 * itself when no player is set, and shows it again once it comes within range. The check re-arms
 * itself with Invoke, and farther objects wait longer between checks.
 */
using UnityEngine;

public class GameObjectCheck : MonoBehaviour
{

    [SerializeField]
    GameCamera gameCamera;
    Transform player;

    bool isShow = true;

    void Start()
    {
        if(gameCamera == null) gameCamera = GameObject.FindWithTag("GameCamera").GetComponent<GameCamera>();

        Invoke("CheckDistance", Random.Range(1.0f,2.1f));
    }

    public void CheckDistance()
    {
        float minTime = 1.0f;
        float maxTime = 2.1f;
        int circle = 1;
        float distanceFromPlayer = 0;
        if(gameCamera.player != null)
        {
            distanceFromPlayer = (gameCamera.player.position - transform.position).magnitude;
        }
        else
        {
            distanceFromPlayer = (gameCamera.transform.position - transform.position).magnitude;
        }

        if(distanceFromPlayer < 300)
        {
           if(!isShow) Show();
        }
        else
        {
           if(isShow) Hide(); 
        }

        // For example, a distance of 700 gives circle 3, maxTime 4.01 and minTime 2.51. A distance
        // of 200 gives circle 1 and maxTime 1.01, and minTime is raised from -0.49 to 1.0.
        circle = Mathf.CeilToInt(distanceFromPlayer / 300);
        maxTime = (circle - 1) * 1.5f + 1.01f;
        minTime = maxTime - 1.5f;
        minTime = minTime < 1.0f ? 1.0f : minTime;

        Invoke("CheckDistance", Random.Range(minTime, maxTime));
    }

    public void Show ()
    {
        isShow = true;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        isShow = false;
        gameObject.SetActive(false);
    }

}
