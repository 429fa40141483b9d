/*
 * Publishes ten object pools as static fields so any script can reach them without a reference.
 * They are filled in Awake from the inspector array, which runs before other scripts' Start
 * methods.
 */
using UnityEngine;

public class GamePool : MonoBehaviour {

    public GameObjectPool[] gameObjectPools;

    public static GameObjectPool bulletPool;
    public static GameObjectPool sparkParticlePool;
    public static GameObjectPool bulletSmokePool;
    public static GameObjectPool explosionPool;
    public static GameObjectPool hpUIPool;
    public static GameObjectPool flagUIPool;
    public static GameObjectPool treeParticlePool;
    public static GameObjectPool rocketPool;
    public static GameObjectPool rocketSmokePool;
    public static GameObjectPool sprayOfWaterPool;

    void Awake () 
    {
        // The inspector order must match: 0 bullets, 1 sparks, 2 bullet smoke, 3 explosions, 4 hp
        // UI, 5 flag UI, 6 tree particles, 7 rockets, 8 rocket smoke and 9 water spray. The array
        // needs at least ten entries.
        bulletPool = gameObjectPools[0];
        sparkParticlePool = gameObjectPools[1];
        bulletSmokePool = gameObjectPools[2];
        explosionPool = gameObjectPools[3];
        hpUIPool = gameObjectPools[4];
        flagUIPool = gameObjectPools[5];
        treeParticlePool = gameObjectPools[6];
        rocketPool = gameObjectPools[7];
        rocketSmokePool = gameObjectPools[8];
        sprayOfWaterPool = gameObjectPools[9];
    }
}
