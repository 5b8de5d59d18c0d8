using System;
using System.Collections.Generic;
using PlanTable;
using TaskHelper;
using UnityEngine;

/// <summary>
/// Keeps the UIs the start has shown, the repeating tasks, and the level locks of the systems.
/// </summary>
public class UIManager : MonoBehaviour
{
    public enum UIType
    {
        GamePlay,
    }

    /// <summary>
    /// Each value is the Id of the system's SystemUnlock row.
    /// </summary>
    public enum SystemType
    {
        Instance = 2,
        EquipCollection = 3,
        Achievement = 4,
        Task = 5,
        GoldPick = 6,
        Guild = 12,
        LianTi = 13,
        PaTa = 15,
        WorldBoss = 16,
        Trade = 17,
    }

    private static UIManager instance;
    private readonly Dictionary<UIType, GameObject> uis = new Dictionary<UIType, GameObject>();
    private readonly List<RoundTask> tasks = new List<RoundTask>();

    public static UIManager GetInstance()
    {
        if (instance == null)
        {
            instance = new GameObject("UIManager").AddComponent<UIManager>();
        }
        return instance;
    }

    /// <summary>
    /// Registers the UI before activating it, so its scripts can already look it up in Awake.
    /// </summary>
    public void ShowUI(UIType type, GameObject ui)
    {
        uis[type] = ui;
        ui.SetActive(true);
    }

    public static T GetUI<T>(UIType type)
    {
        return GetInstance().uis[type].GetComponent<T>();
    }

    /// <summary>
    /// Calls onTick every intervalMs of game time, for as long as the game runs.
    /// </summary>
    public static void NewRoundTask(int intervalMs, Action<RoundTask> onTick)
    {
        GetInstance().tasks.Add(new RoundTask(intervalMs, onTick));
    }

    void Update()
    {
        foreach (var task in tasks.ToArray())
        {
            task.Tick(Time.deltaTime * 1000);
        }
    }

    /// <summary>
    /// Shows the button's lock while the role is below the system's unlock level. The returned
    /// check reads the level again when called, and flies the unlock hint while still locked.
    /// </summary>
    public Func<bool> CheckUnlockSystem(Transform button, SystemType type)
    {
        var cnf = ConfigManager.GetConfigById<SystemUnlock>((int)type);
        button.Find("lock").gameObject.SetActive(ServerData.GetRoleLv() < cnf.OpenCross);
        return () =>
        {
            if (ServerData.GetRoleLv() >= cnf.OpenCross)
            {
                return true;
            }
            ExtentOfTips.Fly(cnf.UnlockDesc);
            return false;
        };
    }
}

namespace TaskHelper
{
    /// <summary>
    /// A task that UIManager repeats; it is handed to its own callback on each round.
    /// </summary>
    public class RoundTask
    {
        private readonly float intervalMs;
        private readonly Action<RoundTask> onTick;
        private float elapsedMs;

        public RoundTask(float intervalMs, Action<RoundTask> onTick)
        {
            this.intervalMs = intervalMs;
            this.onTick = onTick;
        }

        public void Tick(float deltaMs)
        {
            elapsedMs += deltaMs;
            if (elapsedMs >= intervalMs)
            {
                elapsedMs = 0;
                onTick(this);
            }
        }
    }
}
