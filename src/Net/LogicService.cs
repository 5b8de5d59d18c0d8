using System;
using LogicSer;
using UnityEngine;

/// <summary>
/// Owns the connection to the game server and pumps its replies on the main thread each frame.
/// The address comes from the setting GAME_SERVER ("host:port").
/// </summary>
public class LogicService : MonoBehaviour
{
    private static LogicService instance;
    public SocketTcp net = new SocketTcp();

    public static LogicService GetInstance()
    {
        if (instance == null)
        {
            instance = new GameObject("LogicService").AddComponent<LogicService>();
        }
        return instance;
    }

    void Awake()
    {
        var address = Environment.GetEnvironmentVariable("GAME_SERVER");
        if (string.IsNullOrEmpty(address))
        {
            address = "127.0.0.1:7100";
        }
        var parts = address.Split(':');
        // Handlers for the pushes are in place before the first frame can be dispatched.
        ServerData.Listen(net);
        net.Connect(parts[0], int.Parse(parts[1]));
    }

    void Update()
    {
        net.Dispatch();
    }

    void OnDisable()
    {
        net.Close();
    }

    public void ReqPractice(Action<ReqPractice> fill, Action<ResPractice> onRes)
    {
        net.SendAndListen(MsgId.Practice, fill, onRes);
    }

    public void ReqEquipStrengthen(Action<ReqEquipStrengthen> fill, Action<ResEquipStrengthen> onRes)
    {
        net.SendAndListen(MsgId.EquipStrengthen, fill, onRes);
    }
}
