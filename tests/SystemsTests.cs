/*
 * Checks the supporting systems of the built scene: broadcasts, language choice, screen size,
 * clouds, ambient light, audio, pools, ads and the heart display. Each test builds a fresh scene
 * with Game.New, moves simulated time with UnityHost.Run or Frame, and reads back Unity objects,
 * PlayerPrefs and static fields. The OneShots helper counts temporary audio sources, letting sound
 * tests check both that a sound started and that its source was removed afterwards.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class SystemsTests
{
    [Fact]
    public void Broadcasts_are_localized_stacked_upwards_and_cleared()
    {
        SceneBuilder scene = Game.New();
        BroadcastSystem broadcast = scene.broadcastSystem;
        // Reset clears earlier messages, and the frame lets their removal take effect before new
        // ones are counted.
        broadcast.Reset();
        UnityHost.Frame();
        // This message is added before the language switch and stays in English, so a message's
        // text is fixed when it is added.
        broadcast.AddNewBroadcastMessage(GameBroadcastEventType.SurvivorBeKilledWithGunDown, "");
        Localization.language = "简体中文";
        broadcast.AddNewBroadcastMessage(GameBroadcastEventType.SurvivorDrowningBeKilledWithPoison, "");
        broadcast.AddNewBroadcastMessage("newest");

        Transform t = broadcast.transform;
        Assert.Equal(new[] { "1 Survivor been shot，99 Survivors left", "一名幸存者被毒气毒死了，剩余99名", "newest" }, Game.Messages(scene));
        // The newest message sits at child 0, y 0, and each older one is 40 higher: 80, 40, 0 for
        // three messages.
        Assert.Equal(new[] { 80f, 40f, 0f }, Enumerable.Range(0, 3).Select(i => t.GetChild(i).localPosition.y));

        // After the middle message is removed and "last" is added there are again three children
        // at 80, 40 and 0, so the gap is closed.
        t.GetChild(1).GetComponent<BroadcastMessage>().DestroyMessage();
        UnityHost.Frame();
        broadcast.AddNewBroadcastMessage("last");
        Assert.Equal(new[] { 80f, 40f, 0f }, Enumerable.Range(0, 3).Select(i => t.GetChild(i).localPosition.y));

        // Within 8.1 s every message expires by itself.
        UnityHost.Run(8.1f);
        Assert.Equal(0, t.childCount);
    }

    [Fact]
    public void Language_is_chosen_from_the_system_on_the_first_run_only()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            // On a first run the system culture picks the language and the choice is stored in
            // PlayerPrefs.
            CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
            Game.New(false);
            UnityHost.Load();
            Assert.Equal("简体中文", Localization.language);

            // The stored choice wins over the new culture until PlayerPrefs is cleared.
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            SceneBuilder.Build();
            UnityHost.Load();
            Assert.Equal("简体中文", Localization.language);

            PlayerPrefs.DeleteAll();
            SceneBuilder.Build();
            UnityHost.Load();
            Assert.Equal("English", Localization.language);

            // zh-TW also maps to the Chinese language.
            CultureInfo.CurrentUICulture = new CultureInfo("zh-TW");
            PlayerPrefs.DeleteAll();
            SceneBuilder.Build();
            UnityHost.Load();
            Assert.Equal("简体中文", Localization.language);
        }
        finally { CultureInfo.CurrentUICulture = culture; }
    }

    [Fact]
    public void A_large_screen_is_set_to_720p_full_screen()
    {
        // 720 × 16/9 = 1280; the range also allows 1281 for rounding.
        UnityHost.SetDisplay(1920, 1080);
        Game.New(false);
        UnityHost.Load();
        Assert.Equal(720, Screen.height);
        Assert.InRange(Screen.width, 1280, 1281);
        Assert.True(Screen.fullScreen);
    }

    [Fact]
    public void Clouds_appear_around_the_camera_apart_and_are_removed_far_away()
    {
        SceneBuilder scene = Game.New();
        // Between one and three clouds exist right after the scene is built.
        Assert.InRange(Object.FindObjectsOfType<Cloud>().Length, 1, 3);
        UnityHost.Run(5);
        Vector3 camera = scene.gameCamera.transform.position;
        Cloud[] clouds = Object.FindObjectsOfType<Cloud>();
        foreach (Cloud cloud in clouds)
        {
            // Every cloud sits at height 40 and within 350 of the camera on the ground plane.
            Assert.Equal(40, cloud.transform.position.y, 3);
            Vector3 d = cloud.transform.position - camera;
            d.y = 0;
            Assert.InRange(d.magnitude, 0, 350);
            // 70 apart before the fixed shift of (-30, -30)
            Assert.All(clouds.Where(c => c != cloud), c => Assert.True((c.transform.position - cloud.transform.position).magnitude >= 70 - 30 * Mathf.Sqrt(2)));
        }

        // After the camera jumps 2000 along z, every cloud left is within 400 of it, so distant
        // clouds are removed and new ones placed near the camera.
        scene.gameCamera.transform.position += new Vector3(0, 0, 2000);
        UnityHost.Run(1.2f);
        Assert.All(Object.FindObjectsOfType<Cloud>(), c => Assert.True((c.transform.position - scene.gameCamera.transform.position).magnitude < 400));
    }

    [Fact]
    public void Ambient_light_switches_to_the_chosen_one()
    {
        SceneBuilder scene = Game.New(false);
        // With every light switched on before loading, loading leaves exactly one active.
        foreach (GameObject light in scene.ambientLights) light.SetActive(true);
        scene.Load();
        Assert.Single(scene.ambientLights, l => l.activeSelf);
        scene.ambientSystem.Night();
        // Night turns on the fourth light and sets the ambient colour; Morning turns on the first.
        Assert.Equal(new[] { false, false, false, true }, scene.ambientLights.Select(l => l.activeSelf));
        Assert.Equal(new Color(0.2274f, 0.3921f, 1f), RenderSettings.ambientLight);
        scene.ambientSystem.Morning();
        Assert.Equal(new[] { true, false, false, false }, scene.ambientLights.Select(l => l.activeSelf));
    }

    /// <summary>
    /// With no position, every one-shot source counts; with a position, only sources at exactly
    /// that point count.
    /// </summary>
    static int OneShots(Vector3? at = null)
    {
        return Object.FindObjectsOfType<AudioSource>().Count(a => a.name == "One shot audio" && (at == null || a.transform.position == at));
    }

    [Fact]
    public void Sounds_play_where_asked_and_one_shots_are_removed_after_their_length()
    {
        SceneBuilder scene = Game.New();
        // 44100 samples at 44100 Hz make a clip 1 s long, which sets how long the one-shot source
        // lives.
        AudioClip clip = AudioClip.Create("clip", 44100, 1, 44100, false);
        int before = OneShots();
        AudioSource atPoint = AudioManager.PlayAudioClip_OneShot(clip, new Vector3(1, 2, 3), 10, 0.5f);
        AudioSource loop = AudioManager.PlayAudioClip_LoopAsChild(clip, scene.gameCamera.transform, 10, 0);
        Assert.True(atPoint.isPlaying && loop.loop);
        Assert.Equal(new Vector3(1, 2, 3), atPoint.transform.position);
        Assert.Equal(scene.gameCamera.transform, loop.transform.parent);

        AudioController fade = loop.gameObject.AddComponent<AudioController>();
        fade.VolumeUpToMax(1);
        UnityHost.Run(0.1f);
        // With false, fading to 0 leaves the source in place.
        fade.VolumeDownToMin(0, false);
        UnityHost.Run(0.5f);
        Assert.Equal(0, loop.volume);
        fade.VolumeUpToMax(1);
        UnityHost.Run(0.5f);
        // Half a second into a 1 s fade up the volume is about 0.5, and a fade down started then
        // begins from that value.
        fade.VolumeDownToMin(0, true);
        Assert.InRange(loop.volume, 0.4f, 0.6f);
        UnityHost.Run(0.2f);
        fade.VolumeUpToMax(1);
        UnityHost.Run(1);
        Assert.Equal(1, loop.volume);
        // With true the source is destroyed once it reaches 0, and by then the one-shot source has
        // outlived its 1 s clip and gone too.
        fade.VolumeDownToMin(0, true);
        UnityHost.Run(1.1f);
        Assert.True(loop == null);
        Assert.Equal(before, OneShots());
    }

    [Fact]
    public void Crash_sound_plays_for_listed_tags_at_most_every_quarter_second()
    {
        SceneBuilder scene = Game.New();
        // The trigger is placed far from the scene so OneShots(at) counts only its own sounds.
        Vector3 at = new Vector3(-500, 0, -500);
        var trigger = Object.Instantiate(scene.grenade, at, Quaternion.identity).GetComponentInChildren<CrashAudioTrigger>();
        Collider road = scene.maps[3].GetComponent<Collider>(), lawn = scene.maps[0].GetComponent<Collider>();
        // The road's tag is not listed, so no sound plays; the lawn's is.
        UnityHost.Send(trigger, "OnTriggerEnter", road);
        Assert.Equal(0, OneShots(at));
        UnityHost.Send(trigger, "OnTriggerEnter", lawn);
        // Two hits in the same instant give one sound; after 0.3 s, more than a quarter second,
        // the next hit plays again.
        UnityHost.Send(trigger, "OnTriggerEnter", lawn);
        Assert.Equal(1, OneShots(at));
        UnityHost.Run(0.3f);
        UnityHost.Send(trigger, "OnTriggerEnter", lawn);
        Assert.Equal(2, OneShots(at));
    }

    [Fact]
    public void Pools_reuse_their_objects_make_new_ones_when_empty_and_keep_up_to_capacity()
    {
        Game.New();
        GameObjectPool pool = GamePool.flagUIPool;
        GameObject first = pool.Spawn(), second = pool.Spawn(Vector3.one, Quaternion.identity);
        Assert.True(first.activeSelf && second.transform.position == Vector3.one);
        pool.Recycle(first);
        Assert.False(first.activeSelf);
        // A recycled object is inactive and is the next one handed out.
        Assert.Same(first, pool.Spawn(Vector3.zero, Vector3.zero));

        // When the pool runs out it creates new objects, so all 70 are distinct.
        var spawned = Enumerable.Range(0, 70).Select(i => pool.Spawn()).ToList();
        Assert.Equal(70, spawned.Distinct().Count());
        spawned.ForEach(pool.Recycle);
        UnityHost.Frame();
        // Of the 70 recycled objects, 59 remain after a frame and the other 11 are destroyed.
        Assert.Equal(59, spawned.Count(o => o != null));
    }

    [Fact]
    public void Ads_are_started_reward_when_watched_and_a_banner_needs_a_played_game()
    {
        // The banner list is static, so counts are compared with the value at the start of the
        // test.
        int banners = GoogleMobileAd.banners.Count;
        SceneBuilder scene = Game.New();
        Assert.Equal(banners, GoogleMobileAd.banners.Count);
        AD ad = scene.ad;
        Assert.True(ad.HasUnityAD() && ad.HasGoogleAD() && ad.HasUnityAndGoogleAD());
        int rewards = 0;
        ad.WatchVideo(1, () => rewards++);
        ad.WatchVideo(2, () => rewards++);
        Assert.Equal(2, rewards);
        // After the videos the Google ad is unavailable, and it is offered again after 5 s.
        Assert.False(ad.HasGoogleAD());
        UnityHost.Run(5.1f);
        Assert.True(ad.HasGoogleAD());

        scene.StartMatch();
        Game.Player(scene).BeHit(99, 5);
        scene.gameManager.PlayAgain();
        // Once the start button returns, within 2 s, a banner has been added; starting the next
        // match removes it.
        Assert.True(UnityHost.RunUntil(() => scene.startGameButton.activeSelf, 2));
        Assert.Equal(banners + 1, GoogleMobileAd.banners.Count);
        scene.StartMatch();
        Assert.Equal(banners, GoogleMobileAd.banners.Count);
    }

    [Fact]
    public void Hearts_are_drawn_in_centred_rows_of_five_follow_the_car_and_go_back_to_the_pool()
    {
        SceneBuilder scene = Game.New();
        Car car = Game.AICar(scene, Game.Ground(scene, 30, 0), 15);
        UnityHost.Frame();
        HpUI hpUI = Object.FindObjectsOfType<HpUI>().Single(h => h.transform.position == car.transform.position);
        Transform hearts = hpUI.transform.GetChild(0);
        // The hit leaves 7 hp, so 7 hearts are drawn.
        car.BeHit(car.nowHp - 7, 99);
        UnityHost.Frame();
        Assert.Equal(7, hearts.childCount);
        var rows = Enumerable.Range(0, 7).Select(i => hearts.GetChild(i).localPosition).ToLookup(p => p.y, p => p.x);
        // The first row holds five hearts 320 apart and centred on 0; the second row's two hearts
        // sit half a step off centre at ±160, 320 higher.
        Assert.Equal(new[] { -640f, -320f, 0f, 320f, 640f }, rows[0].OrderBy(x => x));
        Assert.Equal(new[] { -160f, 160f }, rows[320].OrderBy(x => x));

        car.transform.position += new Vector3(5, 0, 0);
        UnityHost.Frame();
        // The heart display follows the car's position each frame.
        Assert.Equal(car.transform.position, hpUI.transform.position);
        car.ForceDestroyObj();
        // Destroying the car deactivates its heart display, returning it to the pool.
        Assert.False(hpUI.gameObject.activeSelf);
    }
}
