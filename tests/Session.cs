using System;
using System.Collections;
using System.IO;
using System.Reflection;
using GameServerStub;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the program as a user starts it: the stand-in server on a loopback port with a fresh
/// world (changed first by setup), GAME_SERVER pointing at it, and the example's scene started.
/// </summary>
public sealed class Session : IDisposable
{
    public readonly GameServer Server;

    public Session(Action<World> setup = null)
    {
        Clear();
        var world = World.Load(Path.Combine(AppContext.BaseDirectory, "world.json"));
        if (setup != null)
        {
            setup(world);
        }
        Server = new GameServer(world);
        var port = Server.Start("127.0.0.1", 0);
        Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + port);
        Host.Settle = 120;
        Host.Build();
        for (var i = 0; i < 200 && !GameObject.Find("GamePlay").activeSelf; i++)
        {
            Host.Run(20);
        }
        Assert.True(GameObject.Find("GamePlay").activeSelf, "GamePlay was not shown");
    }

    public World World
    {
        get { return Server.World; }
    }

    /// <summary>
    /// Runs typed commands, one a line.
    /// </summary>
    public void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Host.Command(command);
        }
    }

    public Transform At(string path)
    {
        return Host.Resolve(path);
    }

    public bool Shown(string path)
    {
        var node = At(path);
        return node != null && node.gameObject.activeInHierarchy;
    }

    public string Text(string path)
    {
        return At(path).GetComponent<Text>().text;
    }

    /// <summary>
    /// The last flying message.
    /// </summary>
    public string Fly
    {
        get { return Text("Tips/fly/text"); }
    }

    public void Dispose()
    {
        Server.Stop();
        Clear();
    }

    /// <summary>
    /// Destroys the scene's roots and the event listeners of the previous run.
    /// </summary>
    static void Clear()
    {
        foreach (var name in new[] { "Main", "GamePlay", "Tips", "UIManager", "LogicService", "[DOTween]" })
        {
            var root = GameObject.Find(name);
            if (root != null)
            {
                GameObject.DestroyImmediate(root);
            }
        }
        var listeners = typeof(EventManager).GetField("listeners", BindingFlags.NonPublic | BindingFlags.Static);
        ((IDictionary)listeners.GetValue(null)).Clear();
    }
}
