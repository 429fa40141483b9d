/*
 * Each helper works on the SceneBuilder that New returns. New(load: false) builds without calling
 * Load, and Ground gives points level with the player, offset by x and z.
 */
using System.Linq;
using UnityEngine;

// Test helpers: a fresh scene (PlayerPrefs cleared, random seeded), AI cars made as CarCreater makes them,
// and the broadcasts shown.
public static class Game
{
    public static SceneBuilder New(bool load = true)
    {
        PlayerPrefs.DeleteAll();
        Random.InitState(7);
        SceneBuilder scene = SceneBuilder.Build();
        if (load) scene.Load();
        return scene;
    }

    public static Car AICar(SceneBuilder scene, Vector3 position, int index = 0, float yaw = 0)
    {
        var car = Object.Instantiate(scene.cars[index], position, Quaternion.Euler(0, yaw, 0)).GetComponent<Car>();
        car.Initialize(true);
        // One frame runs here so the new car's scripts get Start before the caller uses it.
        UnityHost.Frame();
        return car;
    }

    public static Car Player(SceneBuilder scene) { return scene.gameCamera.player.GetComponent<Car>(); }

    public static string[] Messages(SceneBuilder scene)
    {
        Transform t = scene.broadcastSystem.transform;
        // Messages are read in the child order of the broadcast system's transform.
        return Enumerable.Range(0, t.childCount).Select(i => t.GetChild(i).GetComponent<UILabel>().text).ToArray();
    }

    public static Vector3 Ground(SceneBuilder scene, float x, float z) { return Player(scene).transform.position + new Vector3(x, 0, z); }
}
