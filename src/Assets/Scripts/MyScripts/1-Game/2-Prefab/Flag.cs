/*
 * Shows a pooled UI marker for its object. When follow is set, it keeps the marker 3 units above
 * the object after each frame; otherwise the marker stays where it spawned. RecycleFlagUI returns
 * the marker to the pool.
 */
using UnityEngine;

public class Flag : MonoBehaviour
{
    private Transform flagUI;
    private bool follow;

    public void Initialize(FlagType flagType, bool show, bool follow)
    {
        this.follow = follow;
        if (show)
        {
            flagUI = GamePool.flagUIPool.Spawn(transform.position, Quaternion.identity).transform;
            flagUI.GetComponent<UISprite>().spriteName = "Flag_" + flagType;
        }
    }

    public void RecycleFlagUI()
    {
        if (flagUI)
        {
            GamePool.flagUIPool.Recycle(flagUI.gameObject);
            // Clearing the reference stops LateUpdate from moving a recycled marker and makes a
            // second call do nothing.
            flagUI = null;
        }
    }

    private void LateUpdate()
    {
        if (follow && flagUI)
        {
            flagUI.position = transform.position + Vector3.up * 3;
        }
    }
}
