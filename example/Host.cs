// The host example: Unity's part of the client, which is missing. It builds the scene in code (the
// scripts on their objects and the template rows the lists clone), runs the frames, and reads
// typed commands: click, toggle, input, pull, wait, show, quit.
using System;
using System.Threading;
using Mopsicus.InfiniteScroll;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// How long the frames run on after each command, so replies and pushes show first.
    /// </summary>
    public static int Settle = 300;

    /// <summary>
    /// Builds the scene: Main with the start, GamePlay (inactive until the start shows it) with the
    /// pages. Returns the start.
    /// </summary>
    public static GameMain Build()
    {
        var gamePlay = new GameObject("GamePlay");
        gamePlay.SetActive(false);
        gamePlay.AddComponent<GamePlay>();
        var ui = gamePlay.transform;
        Node(ui, "pageBg/btnGroup/Viewport/Content/tab").GetComponent<Toggle>();
        var pages = Node(ui, "pageBg/pageContent");
        foreach (var page in new[] { "rewardPage", "achieve", "tujian", "equipCollection", "taskPage", "lotteryPage", "instancePage", "guild", "worldBossBattle", "transaction", "rebirth", "strengthen", "practice", "tower" })
        {
            Node(pages, page, false);
        }
        InstancePageNodes(Add<InstancePage>(pages, "instancePage").transform);
        GuildNodes(Add<Guild>(pages, "guild").transform);
        Add<Strengthen>(pages, "strengthen");
        var practice = Add<Practice>(pages, "practice").transform;
        for (var i = 0; i < 3; i++)
        {
            Node(practice, "Reward/attr" + i).GetComponent<Text>();
        }
        var slot = Node(Add<EquipCollection>(pages, "equipCollection").transform, "view/Content/slot");
        slot.GetComponent<EquipCollectionSlot>();
        Node(slot, "reward/Viewport/Content/Text").GetComponent<Text>();
        // The bestiary's row template is a prefab outside the scene: one slot, cloned to three.
        var row = Resources.Load<GameObject>("TujianRow");
        row.transform.Find("slot").GetComponent<TujianSlot>();
        Add<TuJian>(pages, "tujian").transform.Find<EndlessScroll>("MonList").Prefab = row;

        var battlePage = Node(ui, "instanceBattlePage", false);
        battlePage.Find<BattleInstance>("battle");
        Node(battlePage, "huanggong", false);
        Node(battlePage, "time", false);
        Node(Add<GuilderPage>(battlePage, "guilder").transform, "pageOfView/list/Viewport/Content/row").GetComponent<Text>();
        Node(battlePage, "guilder/pageOfView", false);
        Node(battlePage, "guilder", false);
        Add<GuilderTouXi>(battlePage, "touxi").gameObject.SetActive(false);

        var main = new GameObject("Main").AddComponent<GameMain>();
        main.gamePlay = gamePlay;
        return main;
    }

    static void InstancePageNodes(Transform page)
    {
        Node(page, "page/view/Content/row");
        Node(page, "childPage/view/Content/row");
        Node(page, "childPage", false);
    }

    static void GuildNodes(Transform guild)
    {
        var member = Node(guild, "guildMemberPage");
        foreach (var list in new[] { "memberList", "requestList" })
        {
            var row = Node(member, list + "/view/Content/row");
            row.GetComponent<GuildPersonInfo>();
            Node(row, "confirm", false);
            Node(row, "cancel", false);
        }
        // The member list is the sub-page shown first.
        member.Find<Toggle>("btnGroup/memBtn").isOn = true;
        Node(member, "requestList", false);
        Node(member, "mainPage", false);
        Node(member, "memberOption", false);
        InstancePageNodes(Add<InstancePage>(member, "instancePage").transform);
        Node(member, "instancePage", false);
        Node(guild, "guildList/list/view/Content/row");
        Node(guild, "guildList/tips/input").GetComponent<InputField>();
        Node(member, "mainPage/alertPage/input").GetComponent<InputField>();
    }

    static Transform Node(Transform parent, string path, bool active = true)
    {
        var node = parent.Find(path);
        node.gameObject.SetActive(active);
        return node;
    }

    static T Add<T>(Transform parent, string path) where T : Component
    {
        return parent.Find(path).GetComponent<T>();
    }

    /// <summary>
    /// Runs frames for the given time, about sixty a second.
    /// </summary>
    public static void Run(int ms)
    {
        var end = DateTime.UtcNow.AddMilliseconds(ms);
        do
        {
            EngineLoop.Frame();
            Thread.Sleep(15);
        }
        while (DateTime.UtcNow < end);
    }

    /// <summary>
    /// The object at PATH: a root name, then child names; a number picks the child at that index
    /// when no child has that name.
    /// </summary>
    public static Transform Resolve(string path)
    {
        var parts = path.Split('/');
        var root = GameObject.Find(parts[0]);
        var node = root == null ? null : root.transform;
        for (var i = 1; i < parts.Length && node != null; i++)
        {
            var next = node.FindExisting(parts[i]);
            int index;
            if (next == null && int.TryParse(parts[i], out index) && index < node.childCount)
            {
                next = node.GetChild(index);
            }
            node = next;
        }
        return node;
    }

    /// <summary>
    /// Runs one typed command; false on quit.
    /// </summary>
    public static bool Command(string line)
    {
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return true;
        }
        var verb = words[0];
        if (verb == "quit")
        {
            return false;
        }
        if (verb == "wait")
        {
            Run(int.Parse(words[1]));
            return true;
        }
        if (verb == "show")
        {
            foreach (var path in words.Length > 1 ? new[] { words[1] } : new[] { "GamePlay", "Tips" })
            {
                var shown = Resolve(path);
                if (shown != null)
                {
                    Show(shown, 0, 0);
                }
            }
            return true;
        }
        var target = words.Length > 1 ? Resolve(words[1]) : null;
        if (target == null || !target.gameObject.activeInHierarchy)
        {
            Console.WriteLine("no active object at " + (words.Length > 1 ? words[1] : ""));
            return true;
        }
        // As in Unity, an exception from a UI event is logged and the program goes on.
        try
        {
            switch (verb)
            {
                case "click":
                    target.GetComponent<Button>().onClick.Invoke();
                    break;
                case "toggle":
                    target.GetComponent<Toggle>().isOn = words.Length > 2 && words[2] == "on";
                    break;
                case "input":
                    target.GetComponent<InputField>().text = words.Length > 2 ? words[2] : "";
                    break;
                case "pull":
                    target.GetComponent<EndlessScroll>().Pull(Direction.Bottom);
                    break;
                default:
                    Console.WriteLine("unknown command " + verb);
                    return true;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
        Run(Settle);
        return true;
    }

    /// <summary>
    /// Prints the active objects under node, one a line with its child index, with their text,
    /// toggle or input.
    /// </summary>
    static void Show(Transform node, int depth, int index)
    {
        if (!node.gameObject.activeInHierarchy)
        {
            return;
        }
        var line = new string(' ', depth * 2) + index + " " + node.name;
        Text text;
        Toggle toggle;
        InputField input;
        if (node.TryGetComponent(out text) && text.text != "")
        {
            line += ": " + text.text.Replace("\n", " | ");
        }
        if (node.TryGetComponent(out toggle))
        {
            line += toggle.isOn ? " [on]" : " [off]";
        }
        if (node.TryGetComponent(out input))
        {
            line += " [input: " + input.text + "]";
        }
        if (node.localPosition.x != 0)
        {
            line += " [moved to x " + node.localPosition.x + "]";
        }
        Console.WriteLine(line);
        for (var i = 0; i < node.childCount; i++)
        {
            Show(node.GetChild(i), depth + 1, i);
        }
    }

    public static void Main(string[] args)
    {
        Build();
        var deadline = DateTime.UtcNow.AddSeconds(10);
        while (!GameObject.Find("GamePlay").activeSelf && DateTime.UtcNow < deadline)
        {
            Run(50);
        }
        Console.WriteLine("GamePlay shown");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            if (!Command(line))
            {
                break;
            }
        }
    }
}
