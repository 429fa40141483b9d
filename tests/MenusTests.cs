/*
 * Drives the game-over menu, car store, options menu and tutorial through their public methods and
 * through messages sent by name, then checks labels, active objects, PlayerInformation,
 * PlayerPrefs and console output. Tests that pass false to Game.New call UnityHost.Load before
 * acting on the scene. UnityHost.Run advances simulated time so that delayed rewards and
 * countdowns finish between the assertions. Money, owned cars and language are static, so a test
 * sets each one it relies on.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenusTests
{
    [Fact]
    public void Watching_a_video_adds_coins_in_the_game_over_menu_and_in_the_store()
    {
        SceneBuilder scene = Game.New();
        scene.gameOverMenu.OpenMenu2();
        Assert.True(scene.objects["WatchVideo"].activeSelf);
        Assert.Equal("+100", scene.labels["WatchVideoMoney"].text);
        scene.gameOverMenu.WatchVideo();
        Assert.False(scene.objects["WatchVideo"].activeSelf);
        // The coins are credited only after simulated time passes, so checking Money straight
        // after WatchVideo would still see 0; here 0.6 s is enough.
        UnityHost.Run(0.6f);
        Assert.Equal(100, PlayerInformation.Money);
        Assert.Equal("100", scene.labels["PlayerMoney"].text);

        // The store label reads 200 because both menus add 100 each to the same Money.
        scene.carsStoreMenu.OpenMenu();
        UnityHost.Run(1.1f);
        scene.carsStoreMenu.WatchVideo();
        UnityHost.Run(0.6f);
        Assert.Equal("200", scene.labels["StorePlayerMoney"].text);
    }

    [Fact]
    public void Free_gift_shows_connecting_then_the_gift_then_the_countdown()
    {
        SceneBuilder scene = Game.New(false);
        UnityHost.Load();
        scene.gameOverMenu.gameObject.SetActive(true);
        // Until the gift time is known, the label shows the connecting text and no countdown.
        UnityHost.Send(scene.gameOverMenu, "CheckFreeGiftTime");
        Assert.Equal("Connecting...", scene.labels["FreeGiftLeftTime"].text);

        UnityHost.Run(1);
        Assert.True(scene.objects["GetGift"].activeSelf);
        scene.gameOverMenu.GetFreeGift();
        Assert.Equal(50, PlayerInformation.Money);
        UnityHost.Run(1);
        Assert.False(scene.objects["GetGift"].activeSelf);
        // After the gift is taken, the label holds a countdown in hh:mm:ss whose hours are 03 or
        // 04.
        Assert.Matches("^0[34]:[0-5][0-9]:[0-5][0-9]$", scene.labels["FreeGiftLeftTime"].text);
        // A second claim during the countdown leaves Money at 50, so the gift is paid once per
        // wait.
        scene.gameOverMenu.GetFreeGift();
        Assert.Equal(50, PlayerInformation.Money);
    }

    [Fact]
    public void Store_shows_each_car_buys_with_enough_coins_only_and_chooses_the_car()
    {
        SceneBuilder scene = Game.New();
        CarsStoreMenu store = scene.carsStoreMenu;
        store.OpenMenu();
        UnityHost.Frame();
        Assert.Equal("4x4", scene.labels["CarName"].text);
        Assert.True(scene.objects["ChooseCarButton"].activeSelf);

        // A drag of -80 on x, then release, moves the page to the next car, index 1, which costs
        // 500 while the player has 0 coins.
        UnityHost.Send(scene.lDrag, "OnDrag", new Vector2(-80, 0));
        UnityHost.Send(scene.lDrag, "OnPress", false);
        UnityHost.Frame();
        Assert.Equal(new[] { "Ice Cream Truck", "61%", "500", "0.99 $", "0" }, new[] { scene.labels["CarName"].text,
            scene.labels["CarHitRate"].text, scene.labels["CarMoney"].text, scene.labels["CarCash"].text, scene.labels["StorePlayerMoney"].text });
        Assert.True(scene.objects["BuyCarButton"].activeSelf);

        // Neither purchase completes here, so ownCars keeps '0' at index 1; ownCars holds one
        // character per car, '1' meaning owned.
        store.BuyCarByMoney();
        store.BuyCarByDollar();
        Assert.Equal('0', PlayerInformation.ownCars[1]);
        // With 600 coins the purchase leaves 600 - 500 = 100 and turns the buy button into the
        // choose button.
        PlayerInformation.Money = 600;
        store.BuyCarByMoney();
        Assert.Equal('1', PlayerInformation.ownCars[1]);
        Assert.Equal("100", scene.labels["StorePlayerMoney"].text);
        Assert.True(scene.objects["ChooseCarButton"].activeSelf);
        store.ChooseCar();
        Assert.Equal(1, PlayerInformation.usingCarIndex);

        // The language changes before the next page, so the car's name is read in Chinese; on car
        // 2 Hp_2 is shown and Hp_0 hidden.
        Localization.language = "简体中文";
        UnityHost.Send(scene.lDrag, "OnDrag", new Vector2(-80, 0));
        UnityHost.Send(scene.lDrag, "OnPress", false);
        UnityHost.Frame();
        Assert.Equal("老爷车", scene.labels["CarName"].text);
        Assert.True(scene.objects["Hp_2"].activeSelf);
        Assert.False(scene.objects["Hp_0"].activeSelf);
    }

    [Fact]
    public void Options_toggle_shadows_and_music_keep_them_and_open_the_store_pages()
    {
        SceneBuilder scene = Game.New();
        GameOptionsMenu options = scene.gameOptionsMenu;
        AudioSource bgm = scene.objects["GameBGM"].GetComponent<AudioSource>();
        Assert.True(bgm.isPlaying);
        options.ShadowButton();
        options.BGMButton();
        // Shadows off stores 0 and drops the quality level to 2; music off stores 0 and stops the
        // BGM source.
        Assert.Equal(new[] { 0, 2, 0 }, new[] { PlayerPrefs.GetInt("Shadow"), QualitySettings.GetQualityLevel(), PlayerPrefs.GetInt("BGM") });
        Assert.Equal("Button_Gray", scene.objects["ShadowButton"].GetComponent<UISprite>().spriteName);
        Assert.False(bgm.isPlaying);
        options.ShadowButton();
        Assert.Equal(new[] { 1, 0 }, new[] { PlayerPrefs.GetInt("Shadow"), QualitySettings.GetQualityLevel() });
        Assert.Equal("Button_Blue", scene.objects["ShadowButton"].GetComponent<UISprite>().spriteName);

        // The private static flag is cleared by reflection so Initialize reads PlayerPrefs again;
        // BGM staying 0 shows the setting was saved.
        typeof(GameOptions).GetField("wasInitialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        GameOptions.Initialize();
        Assert.Equal(0, GameOptions.BGM);
        options.BGMButton();
        Assert.True(bgm.isPlaying);
        Assert.Equal("Button_Blue", scene.objects["BGMButton"].GetComponent<UISprite>().spriteName);

        // The store pages are written to the console, so it is captured; the platform and console
        // are restored before the assertion so a failure does not leave them changed.
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        options.MoreGames();
        UnityHost.platform = RuntimePlatform.IPhonePlayer;
        options.GameRating();
        UnityHost.platform = RuntimePlatform.LinuxPlayer;
        Console.SetOut(console);
        Assert.Equal("market://developer?id=Example+Studio\nitms-apps://itunes.apple.com/app/id100000002\n", output.ToString());
    }

    [Fact]
    public void Tutorial_shows_once_in_the_players_language_with_time_stopped()
    {
        SceneBuilder scene = Game.New();
        Localization.language = "简体中文";
        // Starting the game stops time and shows a single tutorial in the current language.
        scene.gameManager.StartGame();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("拾取武器，自动射击", UnityEngine.Object.FindObjectsOfType<Tutorial>()[0].GetComponent<UILabel>().text);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<Tutorial>());
        // Time only runs again after both CloseButton calls on the first Tutorial found.
        UnityEngine.Object.FindObjectsOfType<Tutorial>()[0].CloseButton();
        UnityEngine.Object.FindObjectsOfType<Tutorial>()[0].CloseButton();
        Assert.Equal(1, Time.timeScale);
        Assert.True(PlayerInformation.wasTutorialFinished);

        // A rebuilt scene keeps the static finished flag, so StartMatch returns nothing to show.
        scene = SceneBuilder.Build();
        scene.Load();
        Assert.Empty(scene.StartMatch());
    }
}
