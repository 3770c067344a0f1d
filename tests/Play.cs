using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene as the host does and plays it as a player would.</summary>
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
    }

    protected static void Start(int scene)
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        Engine.Load(scene);
    }

    /// <summary>The race once the countdown and the spawners' start are over, sound on, without
    /// traffic unless asked for.</summary>
    protected static GameObject Race(bool traffic = false)
    {
        Start(2);
        PlayerPrefs.SetInt("audioLis", 1);
        if (!traffic)
            GameObject.Find("TrafficSpawner").GetComponent<spawner>().waitTime = 1000;
        Wait(4.1f);
        return GameObject.Find("player");
    }

    protected static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds * 60); i++)
            Engine.Frame();
    }

    /// <summary>Runs frames until the condition holds, and fails after the given seconds.</summary>
    protected static void WaitFor(Func<bool> condition, float seconds)
    {
        for (int frame = 0; !condition(); frame++)
        {
            Assert.True(frame < seconds * 60, $"not within {seconds} s");
            Engine.Frame();
        }
    }

    protected static void Click(float x, float y)
    {
        Engine.click = new Vector2(x, y);
        Engine.Frame();
    }

    protected static void Press(KeyCode key)
    {
        Input.up.Add(key);
        Engine.Frame();
    }

    /// <summary>A car from the scene's own traffic prefab, placed on the road ahead of the player.</summary>
    protected static GameObject CarAhead(GameObject player, float distance = 3)
    {
        GameObject car = GameObject.Find("TrafficSpawner").GetComponent<spawner>().objects[0];
        Vector3 p = player.transform.position;
        return (GameObject)UnityEngine.Object.Instantiate(car, new Vector3(p.x, p.y, p.z + distance), Quaternion.identity);
    }
}
