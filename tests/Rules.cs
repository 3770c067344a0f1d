/*
 * Pins down the finer rules behind the flows in Jobs, each test starting from a fresh scene
 * through the same Play helpers and frame stepping. The rules cover Android touch and tilt, the
 * shield after a crash, saving at game over, the coin bar's fill and restart, segment cycling and
 * the rain delay, spawn positions, menu traffic after a crash, the code box and missile hits.
 * Several tests set static state directly (Application.platform, Input, GM flags) or call
 * GM.sendGem to add coins without riding to them.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on, grouped by script.</summary>
public class Rules : Play
{
    [Fact]
    public void PlayerOnAndroidThrottlesByTouchAndSteersByTilt()
    {
        GameObject player = Race();
        // Switching the platform mid-race moves the bike to touch and tilt input. One touch gives
        // speed 15 and shows the rockets; no touch drops it to 10 a frame later.
        Application.platform = RuntimePlatform.Android;
        Player bike = player.GetComponent<Player>();
        Input.touchCount = 1;
        // An x tilt of 0.5 held for one second puts the bike at x 2–2.5 and rolls it to 340–345
        // degrees, i.e. 15–20 degrees the other way round.
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Wait(1);
        Assert.Equal(15, bike.speed);
        Assert.True(bike.rockets.activeSelf);
        Assert.InRange(player.transform.position.x, 2, 2.5f);
        Assert.InRange(player.transform.eulerAngles.z, 340, 345);
        Input.touchCount = 0;
        Engine.Frame();
        Assert.Equal(10, bike.speed);
    }

    [Fact]
    public void PlayerShieldIgnoresTrafficForAboutThreeSeconds()
    {
        GameObject player = Race();
        CarAhead(player);
        Wait(0.5f);
        // This click, half a second after the crash, brings the bike back: not dead, time at full
        // speed, engine loop playing.
        Click(535, 360);
        Assert.False(GM.dead);
        Assert.Equal(1, Time.timeScale);
        // The engine loop comes back in place of the crash clip.
        Assert.Equal(player.GetComponent<Player>().normalSpeed, player.GetComponent<AudioSource>().clip);
        GameObject shield = player.GetComponent<Player>().shield;
        // A car straight after that does no harm. The shield is still on at 2.8 s and off by 3.1
        // s, and then a third car crashes the bike.
        CarAhead(player);
        Wait(2.8f);
        Assert.False(GM.dead);
        Assert.True(shield.activeSelf);
        Wait(0.3f);
        Assert.False(shield.activeSelf);
        CarAhead(player);
        Wait(0.5f);
        Assert.True(GM.dead);
    }

    [Fact]
    public void GameOverKeepsABetterHighScoreAndAddsToCoinsAndANewRaceResetsTheFlags()
    {
        GameObject player = Race();
        // The stored 5000 stays because this short race scores less. coins adds the two sent gems,
        // 7 + 2 = 9, and gems is saved as 2.
        PlayerPrefs.SetInt("hScore", 5000);
        PlayerPrefs.SetInt("coins", 7);
        GM gm = GameObject.Find("A_Manager").GetComponent<GM>();
        gm.sendGem(player.transform.position);
        gm.sendGem(player.transform.position);
        CarAhead(player);
        Wait(0.5f);
        Click(745, 360);
        Assert.Equal(5000, PlayerPrefs.GetInt("hScore"));
        Assert.Equal(2, PlayerPrefs.GetInt("gems"));
        Assert.Equal(9, PlayerPrefs.GetInt("coins"));
        // GM.pause and GM.dead are static, so they would carry over, but one frame into the new
        // race both are false.
        GM.pause = true;
        Click(978, 470);
        Engine.Frame();
        Assert.False(GM.dead);
        Assert.False(GM.pause);
    }

    [Fact]
    public void CoinBarPlaysItsEffectAndStartsAgainWhenNearFull()
    {
        GameObject player = Race();
        GM gm = GameObject.Find("A_Manager").GetComponent<GM>();
        GUITexture fill = GameObject.Find("barFill").GetComponent<GUITexture>();
        // Paused, so that only these coins count.
        Press(KeyCode.Escape);
        // Seven coins at once: the fill eases up to them, not round the other way.
        for (int coin = 0; coin < 7; coin++)
            gm.sendGem(player.transform.position);
        Wait(1.5f);
        // The ranges fit about 29.5 pixels per coin: one coin gives 27–30, seven give 205–210,
        // nine give 260–270.
        Assert.InRange(fill.pixelInset.width, 205, 210);
        for (int coin = 7; coin < 9; coin++)
        {
            gm.sendGem(player.transform.position);
            Wait(1);
        }
        Assert.InRange(fill.pixelInset.width, 260, 270);
        Assert.False(GameObject.Find("barFull(Clone)"));
        // The tenth coin spawns barFull within two seconds and empties the fill to width 0.
        gm.sendGem(player.transform.position);
        WaitFor(() => GameObject.Find("barFull(Clone)"), 2);
        Assert.Equal(0, fill.pixelInset.width);
        // The bar empties once, and the next coin is the first of the new bar.
        Wait(1.5f);
        Assert.False(GameObject.Find("barFull(Clone)"));
        gm.sendGem(player.transform.position);
        Wait(1);
        Assert.InRange(fill.pixelInset.width, 27, 30);
    }

    [Fact]
    public void SegmentsCycleBackToTheFirstAndRainWaitsItsDelay()
    {
        GameObject player = Race();
        GameObject[] levels = player.GetComponent<levelGenerator>().levels;
        Input.held.Add(KeyCode.UpArrow);
        Wait(1);
        Assert.True(levels[1].activeSelf);
        // WaitFor allows up to 4200 frames for the fifth segment to switch on.
        WaitFor(() => levels[4].activeSelf, 70);
        Wait(3.9f);
        // Rain is absent 3.9 s after levels[4] comes on and present by 4.1 s, so its delay lies in
        // that window.
        Assert.False(GameObject.Find("rain"));
        Wait(0.2f);
        Assert.True(GameObject.Find("rain"));
        WaitFor(() => levels[1].activeSelf, 50);
        // Once active again, levels[1] sits at 5 × 361.875 = 1809.375 on z and levels[0] at
        // −361.875.
        Assert.Equal(5 * 361.875f, levels[1].transform.position.z);
        Assert.Equal(-361.875f, levels[0].transform.position.z);
    }

    [Fact]
    public void SpawnerPutsCoinsInLanesAndCarsAnywhereAcrossTheRoad()
    {
        GameObject player = Race(true);
        Wait(3.5f);
        float[] lanes = { -1.5f, 0, 1.5f };
        GameObject[] coins = Engine.objects.Where(o => o.name == "coin(Clone)").ToArray();
        Vector3 car = GameObject.Find("car(Clone)").transform.position;
        Assert.True(coins.Length >= 3);
        // Coins sit exactly on x −1.5, 0 or 1.5. The car's x lies within −2…2 but off those
        // values, at height 0.5.
        Assert.All(coins, c => Assert.Contains(c.transform.position.x, lanes));
        Assert.InRange(car.x, -2, 2);
        Assert.DoesNotContain(car.x, lanes);
        Assert.Equal(0.5f, car.y);
    }

    [Fact]
    public void MenuTrafficSpawnsAndMovesAfterARaceEndedInACrash()
    {
        Start(0);
        // GM.dead is static and stays set after a crashed race. Set here before any frame, the
        // menu still spawns a car that reaches z 51–53 after 4.1 s.
        GM.dead = true;
        Wait(4.1f);
        Assert.InRange(GameObject.Find("car(Clone)").transform.position.z, 51, 53);
    }

    [Fact]
    public void SecretBoxRefusesEmptyAndWrongCodesErasesOnDataAndCloses()
    {
        Start(4);
        PlayerPrefs.SetInt("coins", 5);
        for (int i = 0; i < 6; i++)
            Click(640, 450);
        // With nothing typed, the submit click draws a line ending in "Legel Code".
        Click(640, 325);
        Engine.Frame();
        Assert.Contains(Engine.drawn, d => d.EndsWith("Legel Code"));
        Engine.typed = "zarek";
        Click(640, 325);
        Engine.Frame();
        Assert.Contains(Engine.drawn, d => d.StartsWith("Window"));
        // The wrong code leaves the window open and the coins at 5.
        Assert.Equal(5, PlayerPrefs.GetInt("coins"));
        Click(815, 185);
        Engine.Frame();
        Assert.DoesNotContain(Engine.drawn, d => d.StartsWith("Window"));
        for (int i = 0; i < 6; i++)
            Click(640, 450);
        // "data" removes the coins key itself, so HasKey is false rather than coins reading 0.
        Engine.typed = "data";
        Click(640, 325);
        Assert.False(PlayerPrefs.HasKey("coins"));
    }

    [Fact]
    public void TrafficHitByAMissileIsDestroyedWithIt()
    {
        GameObject car = CarAhead(Race(), 30);
        // A bare object with the "missile" tag and a Collider, placed on the car, destroys both in
        // one frame and spawns a blast. Destroyed Unity objects convert to false, which the two
        // Assert.False checks rely on.
        GameObject missile = new GameObject("missile") { tag = "missile" };
        missile.AddComponent<Collider>();
        missile.transform.position = car.transform.position;
        Engine.Frame();
        Assert.False(car);
        Assert.False(missile);
        Assert.True(GameObject.Find("blast(Clone)"));
        Assert.Contains("♪ blast", output.ToString());
    }
}
