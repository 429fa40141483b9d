/*
 * Picks random points on the ground plane around the origin, at a fixed or ranged distance;
 * callers add the centre position.
 */
using UnityEngine;

public static class MyRandom
{
    //地面上距离原点为radius的随机点
    public static Vector3 SpheresSideRandomPoint2D(float radius)
    {
        float angle = Random.Range(0, 2 * Mathf.PI);
        return new Vector3(Mathf.Cos(angle) * radius, 0, Mathf.Sin(angle) * radius);
    }

    //地面上距离原点在minRadius与maxRadius之间的随机点
    public static Vector3 BetweenTwoSpheresRandomPoint2D(float minRadius, float maxRadius)
    {
        return SpheresSideRandomPoint2D(Random.Range(minRadius, maxRadius));
    }
}
