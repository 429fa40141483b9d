/*
 * Holds only the index of the color in use, for other scripts.
 */
using UnityEngine;

public class CarChangeColor : MonoBehaviour
{
    public int usingColor;
}
