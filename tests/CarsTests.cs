/*
 * Each test builds a fresh loaded scene through Game, places cars or items relative to the player,
 * then advances UnityHost in fixed 0.02-second frames and checks hit points, labels, broadcasts
 * and destruction. Run and RunUntil turn seconds into frames, so Run(1.1f) is 55 frames, and
 * RunUntil checks its condition before each frame. A destroyed object is tested with == null,
 * relying on Unity's rule that a destroyed Object equals null.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarsTests
{
    [Fact]
    public void Items_lie_on_the_ground_and_give_hearts_or_weapons_to_the_car_that_touches_them()
    {
        SceneBuilder scene = Game.New();
        scene.StartMatch();
        Car player = Game.Player(scene), ambo = Game.AICar(scene, Game.Ground(scene, 40, 0), 9);
        // With AI control off the car is not driven away, so the item spawned one unit above it
        // can touch it in the next frame.
        ambo.GetComponent<AICarControl>().enabled = false;
        int hp = ambo.nowHp;
        GameObject medicine = Object.Instantiate(scene.items[0], ambo.transform.position + Vector3.up, Quaternion.identity);
        UnityHost.Frame();
        Assert.Equal(hp + 2, ambo.nowHp);
        Assert.True(medicine == null);

        GameObject item = GameObject.FindWithTag("WeaponsAndItemsDepot").GetComponent<WeaponsAndItemsDepot>().GetRandomWeaponsAndItems();
        item.transform.position = player.transform.position;
        UnityHost.Frame();
        Assert.StartsWith("Got ", scene.labels["Tips_GetItem_Label"].text);
        Assert.True(scene.objects["Tips_GetItem"].activeSelf);
        // The pickup tip must be hidden again after 2.1 s, which is 105 frames.
        UnityHost.Run(2.1f);
        Assert.False(scene.objects["Tips_GetItem"].activeSelf);

        Vector3 drop = player.transform.position + new Vector3(0, 0, 300);
        scene.itemCreater.InstantiateItem(drop, 20);
        UnityHost.Run(0.1f);
        // Other items may already lie around, so the one nearest the requested point is taken; it
        // must rest at height 1.5, within 21 units of that point.
        GameItem dropped = Object.FindObjectsOfType<GameItem>().OrderBy(i => (i.transform.position - drop).magnitude).First();
        Assert.Equal(1.5f, dropped.transform.position.y, 3);
        Assert.InRange((dropped.transform.position - drop).magnitude, 0, 21);
    }

    [Fact]
    public void Cars_shoot_the_nearest_car_and_a_killed_car_explodes_is_broadcast_and_counted()
    {
        SceneBuilder scene = Game.New();
        scene.StartMatch();
        Car player = Game.Player(scene), target = Game.AICar(scene, Game.Ground(scene, 0, 40), 15, 180);
        target.GetComponent<AICarControl>().enabled = false;
        int hp = target.nowHp;
        Assert.True(UnityHost.RunUntil(() => target.nowHp < hp, 5));
        UnityHost.Frame();
        // The extra frame lets the health bar update: the HpUI at the target's position must hold
        // one child per remaining hit point under its first child.
        Assert.Equal(target.nowHp, Object.FindObjectsOfType<HpUI>().Single(h => h.transform.position == target.transform.position).transform.GetChild(0).childCount);

        // Hits repeat until the car calls itself destroyed; the survivor count must fall by
        // exactly one, and one other live car besides the player must remain.
        int left = GameManager.leftSurvivorCount;
        while (!target.beDestroy) target.BeHit(1, 0);
        Assert.Equal(left - 1, GameManager.leftSurvivorCount);
        Assert.Equal("1 Survivor been shot，" + (left - 1) + " Survivors left", Game.Messages(scene).Last());
        Assert.Equal(1, Object.FindObjectsOfType<Car>().Count(c => !c.beDestroy && c != player));
        UnityHost.Run(10.1f);
        Assert.True(target == null);
    }

    [Fact]
    public void Area_damage_hits_each_other_car_once_and_a_heavy_hit_is_broadcast_as_blow_up()
    {
        SceneBuilder scene = Game.New();
        Car a = Game.AICar(scene, Game.Ground(scene, 3, 30)), b = Game.AICar(scene, Game.Ground(scene, -3, 30), 15);
        Car player = Game.Player(scene);
        int hpA = a.nowHp, hpB = b.nowHp, hpPlayer = player.nowHp;
        GameObject area = Object.Instantiate(scene.objects["AreaDamage"], Game.Ground(scene, 0, 30), Quaternion.identity);
        // The area sits between a and b, three units either side, with the player moved onto it.
        // Over ten frames a, the source, is spared, while b and the player lose only 2 each, so
        // each car is hit once rather than every frame.
        area.GetComponent<AreaDamage>().Active(2, a.id);
        player.transform.position = Game.Ground(scene, 0, 30);
        UnityHost.Run(0.2f);
        Assert.Equal(new[] { hpA, hpB - 2, hpPlayer - 2 }, new[] { a.nowHp, b.nowHp, player.nowHp });
        Assert.True(area == null);

        // A 99-point hit must be broadcast as a blow-up, not a shot.
        a.BeHit(99, b.id);
        Assert.Contains("1 Survivor been blow-up", Game.Messages(scene).Last());
    }

    [Fact]
    public void A_picked_weapon_is_used_up_then_the_player_reloads_the_default()
    {
        SceneBuilder scene = Game.New();
        scene.StartMatch();
        Car target = Game.AICar(scene, Game.Ground(scene, 0, 45), 15);
        target.GetComponent<AICarControl>().enabled = false;
        target.GetComponent<FireControlSystem>().BeDestroy();
        Game.Player(scene).GetWeapon(WeaponType.RPG);
        Assert.Equal("Got RPG", scene.labels["Tips_GetItem_Label"].text);
        var explosions = new System.Collections.Generic.HashSet<AreaDamage>();
        // Seen adds every live AreaDamage to the set and always returns true, so it can be chained
        // into RunUntil conditions to sample every frame.
        bool Seen() { explosions.UnionWith(Object.FindObjectsOfType<AreaDamage>()); return true; }
        Assert.True(UnityHost.RunUntil(() => Seen() && scene.objects["Tips_Reloading"].activeSelf, 12));
        // Since Seen is always true, this never stops early: it runs all 155 frames to collect
        // late explosions.
        UnityHost.RunUntil(() => !Seen(), 3.1f);
        Assert.Equal(3, explosions.Count);

        Game.Player(scene).GetWeapon(WeaponType.Grenade);
        Assert.True(UnityHost.RunUntil(() => Object.FindObjectsOfType<Grenade>().Length > 0, 5));
        Grenade grenade = Object.FindObjectsOfType<Grenade>()[0];
        Assert.Equal(30, grenade.GetComponent<Rigidbody>().velocity.magnitude, 1);
        Assert.True(UnityHost.RunUntil(() => Seen() && grenade == null, 11));
        Assert.Equal(4, explosions.Count);
    }

    [Fact]
    public void Gas_takes_a_heart_every_three_seconds_warns_the_player_and_kills()
    {
        SceneBuilder scene = Game.New();
        Car player = Game.Player(scene), ai = Game.AICar(scene, Game.Ground(scene, 0, 40));
        int hp = player.nowHp;
        player.PoisonStart();
        ai.PoisonStart();
        Assert.True(scene.objects["Warning_LeaveThePoisonGas"].activeSelf);
        // About three seconds of gas costs the player one hit point; once stopped, the next three
        // seconds cost nothing.
        UnityHost.Run(3.05f);
        Assert.Equal(hp - 1, player.nowHp);
        player.PoisonStop();
        Assert.False(scene.objects["Warning_LeaveThePoisonGas"].activeSelf);
        UnityHost.Run(3.05f);
        Assert.Equal(hp - 1, player.nowHp);

        // The AI car, poisoned since PoisonStart, must die within ten three-second ticks and be
        // broadcast as a gas death.
        Assert.True(UnityHost.RunUntil(() => ai.beDestroy, 3 * 10));
        Assert.Contains("1 Survivor ran into gas", Game.Messages(scene).Last());
    }

    [Fact]
    public void A_car_that_falls_below_the_water_drowns_and_water_sprays_while_a_car_is_in_it()
    {
        SceneBuilder scene = Game.New();
        Car car = Game.AICar(scene, Game.Ground(scene, 0, 40));
        car.GetComponent<AICarControl>().enabled = false;
        Transform river = scene.maps.First(m => m.activeSelf).transform.Find("River");
        Transform spray = car.GetComponentInChildren<CarSprayOfWaterTrigger>().transform;
        // Over the river's centre the car must raise two spray children; 100 units back in z they
        // must be gone after 56 frames.
        car.transform.position = river.position + Vector3.up;
        UnityHost.Frame();
        Assert.Equal(2, spray.childCount);
        car.transform.position = river.position + new Vector3(0, 1, -100);
        UnityHost.Frame();
        UnityHost.Run(1.1f);
        Assert.Equal(0, spray.childCount);

        car.transform.position = new Vector3(car.transform.position.x, -25, car.transform.position.z);
        UnityHost.Run(1.1f);
        Assert.True(car.beDestroy);
        Assert.Contains("1 Survivor been drown", Game.Messages(scene).Last());
    }

    [Fact]
    public void Entering_a_district_is_broadcast_once_per_change_for_the_player_only()
    {
        SceneBuilder scene = Game.New();
        Car player = Game.Player(scene);
        Assert.Single(Game.Messages(scene), m => m.StartsWith("你已进入"));
        GameObject map = scene.maps.First(m => m.activeSelf), other = scene.maps.First(m => !m.activeSelf);
        // An AI car on a newly activated second tile must not add a district broadcast; only the
        // player's moves do.
        other.SetActive(true);
        Car ai = Game.AICar(scene, other.transform.position + Vector3.up);
        UnityHost.Frame();
        Assert.Single(Game.Messages(scene), m => m.StartsWith("你已进入"));

        player.transform.position = other.transform.position + new Vector3(20, 1, 0);
        UnityHost.Frame();
        player.transform.position = map.transform.position + Vector3.up;
        UnityHost.Frame();
        var entered = Game.Messages(scene).Where(m => m.StartsWith("你已进入")).ToArray();
        Assert.Equal(3, entered.Length);
        Assert.Equal(entered[0], entered[2]);
        // The second entry names the other tile: its index in scene.maps modulo 5, plus 1, so
        // index 7 gives DistrictName value 3.
        Assert.Equal("你已进入" + (DistrictName)(System.Array.IndexOf(scene.maps, other) % 5 + 1) + "地区", entered[1]);
    }

    [Fact]
    public void Far_objects_hide_drifted_objects_go_back_and_the_car_body_tilts()
    {
        SceneBuilder scene = Game.New();
        Car player = Game.Player(scene);
        GameObjectCheck tree = Object.FindObjectsOfType<GameObjectCheck>().First();
        Vector3 home = player.transform.position;
        player.transform.position = tree.transform.position + new Vector3(400, 0, 0);
        // At 400 units away the tree must hide within 200 frames, then show again within 400 once
        // the player is on it.
        Assert.True(UnityHost.RunUntil(() => !tree.gameObject.activeSelf, 4));
        player.transform.position = tree.transform.position;
        Assert.True(UnityHost.RunUntil(() => tree.gameObject.activeSelf, 8));

        GameObjectRight stone = Object.FindObjectsOfType<GameObjectRight>().First();
        Vector3 origin = stone.transform.position;
        stone.transform.position += new Vector3(250, 0, 0);
        // A stone pushed 250 units along x must return to exactly its original position within 500
        // frames.
        Assert.True(UnityHost.RunUntil(() => stone.transform.position == origin, 10));

        Car ai = Game.AICar(scene, home + new Vector3(0, 0, 20));
        Transform model = ai.transform.Find("Model");
        UnityHost.Run(0.5f);
        // After 25 frames the car's Model child must be tilted on x; 500 units behind the start,
        // its CarPhysicsSimulationAnimation must be off within 55 frames.
        Assert.NotEqual(0, model.localEulerAngles.x);
        ai.transform.position = home + new Vector3(0, 0, -500);
        UnityHost.Run(1.1f);
        Assert.False(ai.GetComponent<CarPhysicsSimulationAnimation>().enabled);
    }
}
