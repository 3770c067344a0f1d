/*
 * Drives each player-facing flow of the game end to end through the Play helpers. Every test first
 * resets the engine and clears PlayerPrefs, either through Start or through Race, and loads a
 * scene by index. It then steps fixed frames at 60 per second with Wait, WaitFor, Click and Press,
 * and checks scene indices, PlayerPrefs, object positions, printed console lines and drawn GUI
 * lines. CarAhead drops a traffic car in front of the bike to force a crash. Tests share static
 * engine, input and GM state, so they depend on the assembly-wide setting that turns off parallel
 * test runs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each thing the game does, from the main menu to the credits.</summary>
public class Jobs : Play
{
    [Fact]
    public void FirstLaunchSetsDefaultsAndPlayOpensThePicker()
    {
        // Start clears all PlayerPrefs, so the values checked next can only be the menu's
        // first-launch defaults, written during the six frames of Wait(0.1f) (0.1 × 60).
        Start(0);
        Wait(0.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("audioLis"));
        Assert.Equal(1, PlayerPrefs.GetInt("playerNum"));
        Assert.Equal("lock", PlayerPrefs.GetString("bike2"));
        Click(648, 356);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void MenuShowsAdsAndQuits()
    {
        Start(0);
        Wait(0.1f);
        Click(654, 612);
        // Ad calls show only as printed lines, captured by the StringWriter that Play's
        // constructor installs as console output.
        Assert.Contains("[ad] interstitial", output.ToString());
        Engine.Load(0);
        Wait(0.1f);
        Press(KeyCode.Escape);
        Assert.Contains("[ad] exit interstitial", output.ToString());
        Click(93, 75);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void MenuTrafficMovesPastTheCar()
    {
        Start(0);
        Wait(3.1f);
        GameObject car = GameObject.Find("car(Clone)");
        // After 3.1 s (186 frames) the spawned car is at z 55; precision 0 compares both values
        // rounded to whole units.
        Assert.Equal(55, car.transform.position.z, 0);
        Wait(20);
        Assert.True(car.transform.position.z < GameObject.Find("car 1").transform.position.z);
    }

    [Fact]
    public void PickerSlidesBikesAndStartsTheRace()
    {
        Start(1);
        Wait(0.1f);
        Transform players = GameObject.Find("Players").transform;
        Click(1220, 360);
        Wait(0.5f);
        // The tween moves the group over several frames. Half a second in, x is between −10 and
        // −3. At 1.1 s it is exactly −13, because Lerp clamps its fraction at 1 on the tween's
        // last frame.
        Assert.InRange(players.position.x, -10, -3);
        Wait(0.6f);
        Assert.Equal(-13, players.position.x);
        Click(60, 360);
        Wait(1.1f);
        Assert.Equal(0, players.position.x);
        Click(1220, 360);
        // The start click comes one frame after the slide begins, so playerNum 2 follows the
        // click, not the group's position.
        Click(640, 645);
        Assert.Equal(2, PlayerPrefs.GetInt("playerNum"));
        Assert.Equal(2, Application.loadedLevel);
        Engine.Load(1);
        Press(KeyCode.Escape);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void CountdownHoldsTheRaceAndSkinFollowsTheChoice()
    {
        Start(2);
        // playerNum is set after the scene loads but before any frame runs; the last check shows
        // the skin still takes texture "bike2" from it.
        PlayerPrefs.SetInt("playerNum", 2);
        Transform player = GameObject.Find("player").transform;
        GUIText countdown = GameObject.Find("Countdown").GetComponent<GUIText>();
        var shown = new List<string>();
        // Each frame records the text only when it changes, so shown ends as the ordered distinct
        // texts. Until "GO!" the bike must stay at z 0, and more than 240 frames fails.
        WaitFor(() =>
        {
            if (shown.LastOrDefault() != countdown.text)
                shown.Add(countdown.text);
            Assert.True(countdown.text == "GO!" || player.position.z == 0);
            return countdown.text == "GO!";
        }, 4);
        Wait(0.6f);
        Assert.Equal(new[] { "1", "2", "3", "GO!" }, shown);
        // Thirty-six frames after "GO!" the text is cleared and the bike has moved forward.
        Assert.Equal("", countdown.text);
        Assert.True(player.position.z > 0);
        Assert.Equal("bike2", GameObject.Find("Skins").GetComponent<playerSwitcher>().bikeMaterial.mainTexture.name);
    }

    [Fact]
    public void ThrottleShiftsGearsAndArrowsSteer()
    {
        GameObject player = Race();
        Player bike = player.GetComponent<Player>();
        GUIText meter = GameObject.Find("SpeedoMeter").GetComponent<GUIText>();
        // Input.held keeps the key down across frames, whereas Press puts a key in Input.up for
        // one frame only.
        Input.held.Add(KeyCode.UpArrow);
        float z = player.transform.position.z, pitch = 0;
        // Each pass is one frame, so 600 frames is the 10 s in the assert message.
        for (int frame = 0; bike.gears < 5; frame++)
        {
            int gear = bike.gears;
            Engine.Frame();
            Assert.True(frame < 600, "top gear within 10 s");
            if (bike.gears != gear)
            {
                // A shift comes at the first pitch over the gear's threshold; only top gear keeps it.
                Assert.Equal(gear + 1, bike.gears);
                // pitch still holds the previous frame's value, the last one before the shift.
                // gearsValue is indexed by gear − 1 because gears is 1 in the lowest gear, as the
                // check after release shows.
                Assert.True(pitch <= bike.gearsValue[gear - 1]);
                Assert.Equal(bike.gears == 5 ? bike.gearsValue[3] : 1, player.GetComponent<AudioSource>().pitch);
            }
            pitch = player.GetComponent<AudioSource>().pitch;
        }
        // By top gear the meter reads over 80 and the bike has covered 70–90 units of z.
        Assert.True(int.Parse(meter.text) > 80);
        Assert.InRange(player.transform.position.z - z, 70, 90);
        Input.held.Remove(KeyCode.UpArrow);
        Engine.Frame();
        // One frame without throttle drops straight back to gear 1.
        Assert.Equal(1, bike.gears);
        Input.held.Add(KeyCode.RightArrow);
        Wait(0.5f);
        // Holding RightArrow for 30 frames moves the bike below x −1 and rolls it 5–10 degrees on
        // z.
        Assert.True(player.transform.position.x < -1);
        Assert.InRange(player.transform.eulerAngles.z, 5, 10);
    }

    [Fact]
    public void CoinsAndCarsAppearAheadAndPassedCoinsFillTheBar()
    {
        GameObject player = Race(true);
        ProgressBarCoins bar = GameObject.Find("CoinBar").GetComponent<ProgressBarCoins>();
        Input.held.Add(KeyCode.UpArrow);
        Wait(3);
        GameObject car = GameObject.Find("car(Clone)");
        // With traffic on, three seconds bring a car more than 40 units ahead and a coin ahead
        // too.
        Assert.True(car.transform.position.z > player.transform.position.z + 40);
        Assert.True(GameObject.Find("coin(Clone)").transform.position.z > player.transform.position.z);
        // The road is cleared so that the bike rides on to the coins.
        GameObject.Find("TrafficSpawner").GetComponent<spawner>().waitTime = 1000;
        UnityEngine.Object.Destroy(car);
        // totalCoins rises once a coin is picked up. A second later, that one coin has filled
        // 27–30 pixels of the bar.
        WaitFor(() => bar.totalCoins > 0, 20);
        Assert.Contains("♪ coin", output.ToString());
        Wait(1);
        Assert.InRange(bar.fillProgress.pixelInset.width, 27, 30);
    }

    [Fact]
    public void CrashThenGameOverSavesTheRaceAndOffersAnother()
    {
        GameObject player = Race();
        // The car is 3 units ahead, and the bike moves without throttle, so within half a second
        // it crashes. The crash sets the static GM.dead and slows time to 0.7.
        CarAhead(player);
        Wait(0.5f);
        Assert.True(GM.dead);
        Assert.Equal(0.7f, Time.timeScale);
        Transform wreck = GameObject.Find("wreck(Clone)").transform;
        Wait(1);
        // The wreck's y is the same at 1 s and 2 s and lies within 0–0.5, so it has come to rest.
        float y = wreck.position.y;
        Wait(1);
        Assert.InRange(wreck.position.y, 0, 0.5f);
        Assert.Equal(y, wreck.position.y);
        // The score is the whole part of z, e.g. 41.7 scores 41. Since Start cleared the prefs,
        // that score also becomes the high score.
        int score = (int)player.transform.position.z;
        Click(745, 360);
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(score, PlayerPrefs.GetInt("score"));
        Assert.Equal(score, PlayerPrefs.GetInt("hScore"));
        Engine.Frame();
        // One frame after scene 3 loads, its GUI lines are in Engine.drawn.
        Assert.Contains($"Score: {score}", string.Join("\n", Engine.drawn));
        Click(978, 470);
        Assert.Equal(2, Application.loadedLevel);
        Engine.Load(3);
        Click(409, 470);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void RidingOnPlacesSegmentsAheadAndChangesTheScenery()
    {
        GameObject player = Race();
        GameObject[] levels = player.GetComponent<levelGenerator>().levels;
        Material road = GameObject.Find("Road").GetComponent<RoadCurves>().materials[0];
        Input.held.Add(KeyCode.UpArrow);
        Wait(3);
        // Three seconds of throttle move the road shader's _QOffset x and the sky texture offset
        // off zero, and one frame turns a coin.
        Assert.NotEqual(0, road.GetVector("_QOffset").x);
        Assert.True(GameObject.Find("Sky").GetComponent<Renderer>().material.mainTextureOffset.x > 0);
        Transform coin = GameObject.Find("coin(Clone)").transform;
        Vector3 turn = coin.eulerAngles;
        Engine.Frame();
        Assert.NotEqual(turn, coin.eulerAngles);
        // Past z 370 the third segment is active at 361.875, the second is switched off, and a
        // snow object exists.
        WaitFor(() => player.transform.position.z > 370, 30);
        Assert.True(levels[2].activeSelf);
        Assert.Equal(361.875f, levels[2].transform.position.z);
        Assert.False(levels[1].activeSelf);
        Assert.True(GameObject.Find("snow"));
    }

    [Fact]
    public void EscapePausesAndResumesTheRace()
    {
        Transform player = Race().transform;
        // While paused, a full second leaves z unchanged. The second Escape resumes, and a single
        // frame moves the bike on.
        Press(KeyCode.Escape);
        float z = player.position.z;
        Wait(1);
        Assert.Equal(z, player.position.z);
        Press(KeyCode.Escape);
        Assert.True(player.position.z > z);
    }

    [Fact]
    public void CreditsBackAndTheSecretCode()
    {
        Start(4);
        // Six clicks at one point open the window, seen as a drawn line starting with "Window".
        for (int i = 0; i < 6; i++)
            Click(640, 450);
        Engine.Frame();
        Assert.Contains(Engine.drawn, d => d.StartsWith("Window"));
        // Engine.typed supplies the text field. "zarak" sets coins to 50000 and closes the window.
        Engine.typed = "zarak";
        Click(640, 325);
        Assert.Equal(50000, PlayerPrefs.GetInt("coins"));
        Engine.Frame();
        Assert.DoesNotContain(Engine.drawn, d => d.StartsWith("Window"));
        Click(646, 648);
        Assert.Equal(0, Application.loadedLevel);
    }
}
