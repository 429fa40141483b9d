/*
 * Plays a pooled particle effect in one of two ways. It can play once and recycle after its
 * duration, or it can stay attached to a transform until DelayRecycle detaches it and recycles it
 * one duration later. Rocket uses the attached form for its smoke trail.
 */
using UnityEngine;

public class ParticleControl : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem myParticleSystem;
    [SerializeField]
    private GameObjectPool pool;

    private Transform follow;

    public void Active()
    {
        follow = null;
        myParticleSystem.Play();
        DelayRecycle();
    }

    public void Active(Transform follow)
    {
        this.follow = follow;
        myParticleSystem.Play();
    }

    public void DelayRecycle()
    {
        follow = null;
        // The effect keeps playing in place for the remaining duration before it returns to the
        // pool.
        Invoke("Recycle", myParticleSystem.duration);
    }

    private void Recycle()
    {
        myParticleSystem.Stop();
        pool.Recycle(gameObject);
    }

    private void LateUpdate()
    {
        if (follow)
        {
            transform.position = follow.position;
        }
    }
}
