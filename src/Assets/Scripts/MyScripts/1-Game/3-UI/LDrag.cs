/*
 * Scrolls a row of car models with NGUI drags, snapping to one car each time the finger is
 * released.
 */
using UnityEngine;

public class LDrag : MonoBehaviour
{
    [SerializeField]
    private Transform cars;
    [SerializeField]
    private float carSpacing = 10;
    [SerializeField]
    private float minDragDistance = 50;

    public int nowIndex;
    private float dragDistance;

    public void SetNowIndex(int index)
    {
        // Keeps the index within the cars; index 5 with 3 cars becomes 2.
        nowIndex = Mathf.RoundToInt(Mathf.Clamp(index, 0, cars.childCount - 1));
        // Shifts the row so the chosen car sits at the origin; index 2 with spacing 10 places the
        // row at -20.
        cars.localPosition = new Vector3(-nowIndex * carSpacing, 0, 0);
    }

    //NGUI:拖动
    private void OnDrag(Vector2 delta)
    {
        dragDistance += delta.x;
    }

    //NGUI:松开时向左拖到下一辆，向右拖到上一辆
    private void OnPress(bool isPressed)
    {
        if (!isPressed)
        {
            if (dragDistance <= -minDragDistance)
            {
                SetNowIndex(nowIndex + 1);
            }
            else if (dragDistance >= minDragDistance)
            {
                SetNowIndex(nowIndex - 1);
            }
        }
        // Reset on both press and release, so each drag is measured from zero.
        dragDistance = 0;
    }
}
