/*
 * Each test clears PlayerPrefs, directly or through Game.New, then builds and loads the scene and
 * usually starts a match with StartMatch. It then advances the UnityHost loop and checks
 * GameManager's static counters, PlayerInformation, named labels and menus. Static counts such as
 * leftSurvivorCount are set directly to push the match into its spawning, win or no-spawn phases.
 * The last test runs Program.Main with console output captured and checks
 * UnityHost.ExceptionCount.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class MatchTests
{
    [Fact]
    public void Scene_load_sets_up_a_match_on_one_map_tile()
    {
        PlayerPrefs.DeleteAll();
        PlayerInformation.ChooseCar(4, 0);
        SceneBuilder scene = SceneBuilder.Build();
        scene.Load();
        GameObject map = scene.maps.Single(m => m.activeSelf);
        Vector3 camera = scene.gameCamera.transform.position;
        // The camera is expected 450 units from the single active tile's centre, with the player
        // under it at height 1 and the gas centre at height 0.
        Assert.Equal(450, (camera - map.transform.position).magnitude, 2);
        Assert.NotEmpty(Object.FindObjectsOfType<GameObjectCheck>());
        Car player = Game.Player(scene);
        Assert.Equal("Car_Limo(Clone)", player.name);
        Assert.Equal(new Vector3(camera.x, 1, camera.z), player.transform.position);
        Assert.Equal(new Vector3(camera.x, 0, camera.z), PoisonGas.safeCenter);
        Assert.True(scene.logo == null);
        Assert.True(scene.startGameButton.activeSelf);
        Assert.Equal(GameState.Pause, GameManager.gameState);
    }

    [Fact]
    public void Start_button_runs_every_system_opens_the_hud_and_gives_the_player_control()
    {
        SceneBuilder scene = Game.New();
        scene.StartMatch();
        Assert.Equal(GameState.Start, GameManager.gameState);
        Assert.False(scene.startGameButton.activeSelf);
        Assert.True(scene.gamePlayingMenu.gameObject.activeSelf && scene.turboButton.activeSelf && scene.itemCreater.gameObject.activeSelf);
        Car player = Game.Player(scene);
        Assert.Equal("Player", player.tag);
        // Holding the Vertical axis at 1 for 55 frames must bring the car over speed 10; the axis
        // is then cleared so later frames get no input.
        UnityHost.axes["Vertical"] = 1;
        UnityHost.Run(1.1f);
        UnityHost.axes.Clear();
        Assert.True(scene.objects["GameTarget"].activeSelf);
        Assert.Equal(player.transform.position, scene.gameCamera.transform.position);
        Assert.True(player.GetComponent<SimpleCarController>().CurrentSpeed > 10);
        UnityHost.Run(5);
        Assert.False(scene.objects["GameTarget"].activeSelf);
    }

    [Fact]
    public void AI_cars_arrive_near_the_camera_while_survivors_are_left()
    {
        SceneBuilder scene = Game.New();
        scene.StartMatch();
        // The first AI car must appear within 300 frames, 60 to 90 units from the camera, with two
        // survivors live.
        Assert.True(UnityHost.RunUntil(() => Object.FindObjectsOfType<AICarControl>().Length > 0, 6));
        Car car = Object.FindObjectsOfType<AICarControl>()[0].GetComponent<Car>();
        Assert.True(car.isAI && car.GetComponent<Flag>() != null);
        Assert.InRange((car.transform.position - scene.gameCamera.transform.position).magnitude, 60, 90);
        Assert.Equal(2, GameManager.liveSurvivorCount);
        Assert.InRange(Array.FindIndex(scene.cars, c => car.name == c.name + "(Clone)"), 0, 7);

        GameManager.leftSurvivorCount = 10;
        Assert.True(UnityHost.RunUntil(() => Object.FindObjectsOfType<AICarControl>().Length > 1, 6));
        car = Object.FindObjectsOfType<AICarControl>()[1].GetComponent<Car>();
        // With 10 survivors left, the next car comes from prefabs 8 to 21, not 0 to 7 as at the
        // start.
        Assert.InRange(Array.FindIndex(scene.cars, c => car.name == c.name + "(Clone)"), 8, 21);

        GameManager.leftSurvivorCount = GameManager.liveSurvivorCount;
        AICarControl[] before = Object.FindObjectsOfType<AICarControl>();
        UnityHost.Run(10);
        // xUnit's Subset takes the superset first, so once every survivor left is live, no new AI
        // car may appear in 500 frames.
        Assert.Subset(before.ToHashSet(), Object.FindObjectsOfType<AICarControl>().ToHashSet());
    }

    [Fact]
    public void The_players_kill_adds_kills_and_money_to_the_hud()
    {
        SceneBuilder scene = Game.New();
        scene.StartMatch();
        Car ai = Game.AICar(scene, Game.Ground(scene, 0, 300));
        // Attacker id 0 is taken as the player here: the kill must show 10 money on the HUD and
        // store it.
        ai.BeHit(99, 0);
        Assert.Equal("10", scene.labels["Money"].text);
        Assert.True(scene.labels["Money"].gameObject.activeSelf);
        Assert.Equal(10, PlayerInformation.Money);
    }

    [Fact]
    public void The_safe_circle_shrinks_and_cars_outside_it_are_poisoned()
    {
        SceneBuilder scene = Game.New();
        scene.StartMatch();
        float radius = PoisonGas.safeRadius;
        // The outside car starts 50 units past the safe radius, measured from the player, who
        // stands at the gas centre after loading.
        Car inside = Game.AICar(scene, Game.Ground(scene, 0, 50)), outside = Game.AICar(scene, Game.Ground(scene, 0, radius + 50));
        inside.GetComponent<AICarControl>().enabled = false;
        UnityHost.Run(1.1f);
        Assert.True(PoisonGas.safeRadius < radius);
        Assert.True(outside.IsInvoking("Poison"));
        Assert.False(inside.IsInvoking("Poison"));
        float distance = (outside.transform.position - PoisonGas.safeCenter).magnitude;
        UnityHost.Run(3);
        // The outside car keeps its AI and must close more than 20 units on the centre within 150
        // frames; the inside car's AI is off.
        Assert.True((outside.transform.position - PoisonGas.safeCenter).magnitude < distance - 20);
    }

    [Fact]
    public void When_the_player_dies_the_game_over_menu_counts_rank_kills_and_money_and_keeps_the_best()
    {
        SceneBuilder scene = Game.New();
        scene.StartMatch();
        Game.AICar(scene, Game.Ground(scene, 0, 300)).BeHit(99, 0);
        Game.AICar(scene, Game.Ground(scene, 0, 300)).BeHit(99, 5);
        Game.Player(scene).BeHit(99, 5);
        Assert.True(scene.gameOverMenu.gameObject.activeSelf);
        Assert.False(scene.gamePlayingMenu.gameObject.activeSelf);
        UnityHost.Run(5);
        // Two AI deaths and then the player's leave rank 98; the player's one kill gives 10 money,
        // and this first score becomes the best.
        Assert.Equal(new[] { "98", "1", "10", "98" }, new[] { "Survivor", "Kill", "GetMoney", "Best" }.Select(l => scene.labels[l].text));
        Assert.True(scene.objects["NewScore"].activeSelf);
        Assert.Equal(98, PlayerInformation.theBestSurviveScore);
        Assert.Matches("^00:00:0[0-9]$", scene.labels["Time"].text);

        scene.gameManager.PlayAgain();
        Assert.False(scene.gameOverMenu.gameObject.activeSelf);
        Assert.True(UnityHost.RunUntil(() => scene.startGameButton.activeSelf, 2));
        // Play again must restore 100 survivors and, after one frame, leave only the player's car
        // and no items.
        Assert.Equal(100, GameManager.leftSurvivorCount);
        UnityHost.Frame();
        Assert.Single(Object.FindObjectsOfType<Car>());
        Assert.Empty(Object.FindObjectsOfType<GameItem>());
        scene.StartMatch();
        Game.Player(scene).BeHit(99, 5);
        UnityHost.Run(5);
        // Dying at once ranks 100, which does not replace the best of 98, so a lower rank counts
        // as better and NewScore stays hidden.
        Assert.Equal(new[] { "100", "98" }, new[] { "Survivor", "Best" }.Select(l => scene.labels[l].text));
        Assert.False(scene.objects["NewScore"].activeSelf);
    }

    [Fact]
    public void The_last_survivor_wins_money_and_plays_again()
    {
        SceneBuilder scene = Game.New();
        scene.StartMatch();
        Car last = Game.AICar(scene, Game.Ground(scene, 0, 300));
        // With two survivors left, killing the AI car leaves only the player, which must open the
        // win menu and stop the car.
        GameManager.leftSurvivorCount = 2;
        last.BeHit(99, 0);
        Assert.True(scene.gameWinMenu.gameObject.activeSelf);
        Assert.Equal(0, Game.Player(scene).GetComponent<SimpleCarController>().CurrentSpeed);
        UnityHost.Run(3.1f);
        Assert.True(scene.labels["Win_en"].gameObject.activeSelf);
        UnityHost.Run(2.2f);
        // 510 is the 10 of this kill plus 500 more; the buttons show only after another second.
        Assert.Equal("510", scene.labels["WinPlayerMoney"].text);
        Assert.False(scene.objects["Buttons"].activeSelf);
        UnityHost.Run(1);
        Assert.True(scene.objects["Buttons"].activeSelf);

        scene.gameManager.PlayAgain();
        Assert.False(scene.gameWinMenu.gameObject.activeSelf);
        Assert.True(UnityHost.RunUntil(() => scene.startGameButton.activeSelf, 2));
    }

    [Fact]
    public void Events_are_broadcast_and_supplies_drop_with_the_helicopter()
    {
        SceneBuilder scene = Game.New();
        scene.StartMatch();
        var events = scene.objects["SimulationEventSystem"].GetComponent<SimulationEventSystem>();
        Game.Player(scene).transform.Find("CarCore").GetComponent<Collider>().enabled = false; // picks up nothing here
        // RandomEvent is sent 40 times directly so that, with Game.New's seed of 7, the three
        // asserted events come up. The player's CarCore collider is off so no item is picked up
        // and the count below holds.
        for (int i = 0; i < 40; i++) UnityHost.Send(events, "RandomEvent");
        UnityHost.Run(0.5f);
        string[] messages = Game.Messages(scene);
        Assert.Contains("Somewhere is battling", messages);
        Assert.Contains("Plane crash lots of supplies been drop", messages);
        Assert.Contains("Supplies have been drop", messages);
        Assert.True(scene.helicopter.gameObject.activeSelf);
        Assert.Contains(Object.FindObjectsOfType<GameItem>(), item => (item.transform.position - PoisonGas.safeCenter).magnitude <= 52);
        // Items resting at height 1.5 must number 3 per supply drop and 8 per plane crash.
        Assert.Equal(3 * messages.Count(m => m == "Supplies have been drop") + 8 * messages.Count(m => m.StartsWith("Plane crash")),
            Object.FindObjectsOfType<GameItem>().Count(item => item.transform.position.y == 1.5f));
    }

    [Fact]
    public void The_helicopter_comes_to_the_cameras_target_and_bobs()
    {
        SceneBuilder scene = Game.New();
        scene.helicopter.Active();
        Transform heli = scene.helicopter.transform, target = scene.gameCamera.transform;
        // Distance ignores height: it starts at 100 and must drop under 30 within 750 frames while
        // the helicopter flies 40 to 43 high.
        float Distance() { Vector3 d = heli.position - target.position; return new Vector3(d.x, 0, d.z).magnitude; }
        Assert.Equal(100, Distance(), 2);
        Assert.True(UnityHost.RunUntil(() => Distance() < 30, 15));
        Assert.InRange(heli.position.y, 40, 43);
    }

    [Fact]
    public void The_example_plays_a_match_to_its_end_without_an_exception()
    {
        PlayerPrefs.DeleteAll();
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        // Console is restored in finally so a failing run does not leave later tests writing into
        // the buffer; ExceptionCount counts the exceptions UnityHost logged from messages and
        // coroutines.
        try { Program.Main(new[] { "600" }); }
        finally { Console.SetOut(console); }
        Assert.Matches("Game Over|You Win!", output.ToString());
        Assert.Contains("你已进入", output.ToString());
        Assert.Equal(0, UnityHost.ExceptionCount);
    }
}
