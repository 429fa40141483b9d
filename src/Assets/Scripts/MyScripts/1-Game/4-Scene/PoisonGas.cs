using UnityEngine;

/// <summary>
/// Keeps a shrinking safe circle. SetPosionGasPosition centres it at full radius, Active starts
/// shrinking it each frame toward minRadius and checks cars once a second, and Reset stops both.
/// The centre and radius are static so AI cars and events can read them.
/// </summary>
public class PoisonGas : MonoBehaviour
{
    [SerializeField]
    private float startRadius = 600;
    [SerializeField]
    private float minRadius = 50;
    [SerializeField]
    private float shrinkSpeed = 2;

    //安全区
    public static Vector3 safeCenter;
    public static float safeRadius;

    private bool isActive;

    public void SetPosionGasPosition(Vector3 position)
    {
        transform.position = position;
        safeCenter = position;
        safeRadius = startRadius;
    }

    public void Active()
    {
        isActive = true;
        InvokeRepeating("CheckCars", 1, 1);
    }

    public void Reset()
    {
        isActive = false;
        CancelInvoke("CheckCars");
    }

    public static bool IsOutside(Vector3 position)
    {
        // Height is ignored, so only horizontal distance counts, and a point exactly on the edge
        // is inside.
        position.y = safeCenter.y;
        return (position - safeCenter).sqrMagnitude > safeRadius * safeRadius;
    }

    private void Update()
    {
        if (isActive)
        {
            // From 600, shrinking at 2 per second reaches the 50 floor after 275 seconds.
            safeRadius = Mathf.Max(minRadius, safeRadius - shrinkSpeed * Time.deltaTime);
            // The model's horizontal scale follows the radius.
            transform.localScale = new Vector3(safeRadius, 1, safeRadius);
        }
    }

    private void CheckCars()
    {
        foreach (Car car in FindObjectsOfType<Car>())
        {
            // Destroyed cars are skipped, so they get neither call.
            if (car.beDestroy)
            {
                continue;
            }
            if (IsOutside(car.transform.position))
            {
                car.PoisonStart();
            }
            else
            {
                car.PoisonStop();
            }
        }
    }
}
