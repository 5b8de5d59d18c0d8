/*
 * Drives the dungeon screens through a scripted Session and checks what they show, the floating
 * message s.Fly, the current BattleInstance and World state. Each test calls Open, which switches
 * from tab 0 to tab 6, and may pass a setup action that changes World data such as players, maps,
 * channels and guild membership. Enter clicks a map row and then a channel. Tick advances the
 * engine so that periodic battle logic runs. Open resets GamePlay.instanceExistTime, which the
 * re-entry test shows holds the leave time in milliseconds.
 */
using GameServerStub;
using LogicSer;
using UnityEngine;
using Xunit;

public class MapTests
{
    /// <summary>
    /// Path prefixes: Tabs holds the tab toggles, P is the dungeon page, G and GP are the guild
    /// member page and its own instance page, and B is the battle page. Rows and Chans are appended
    /// to a page prefix to reach the map list and the channel list.
    /// </summary>
    const string Tabs = "GamePlay/pageBg/btnGroup/Viewport/Content/";
    const string P = "GamePlay/pageBg/pageContent/instancePage/";
    const string G = "GamePlay/pageBg/pageContent/guild/guildMemberPage/";
    const string GP = G + "instancePage/";
    const string B = "GamePlay/instanceBattlePage/";
    const string Rows = "page/view/Content/";
    const string Chans = "childPage/view/Content/";

    static Session Open(System.Action<World> setup = null)
    {
        // Without this reset, a leave time recorded by an earlier test could trigger the
        // five-second re-entry refusal in the next one.
        GamePlay.instanceExistTime = 0;
        var s = new Session(setup);
        s.Do("toggle " + Tabs + "0 off", "toggle " + Tabs + "6 on");
        return s;
    }

    /// <summary>
    /// Clicks a map row, which opens its channel list, and then a channel in that list. It never
    /// confirms a cost window, so on a timed map the flow can stop at Tips/items.
    /// </summary>
    static void Enter(Session s, int row, int channel, string page = P)
    {
        s.Do("click " + page + Rows + row + "/btn", "click " + page + Chans + channel + "/btn");
    }

    static BattleInstance Battle
    {
        // Looked up on every access, so after leaving and re-entering the assertions see the
        // battle that is current.
        get { return BattleAreaManager.GetBattle(BattleType.InstanceBattle); }
    }

    static void Tick(Session s)
    {
        // Advances the engine by 5.1 seconds and then lets the session run for 200. Auto-target
        // messages and selections in these tests only change after a Tick.
        EngineLoop.Frame(5.1f);
        s.Do("wait 200");
    }

    static void InGuild(World w)
    {
        w.Role.Level = 50;
        // uid 10001 is also the bossBelong value that the ownership check later answers with its
        // "already yours" message.
        w.Guilds[2].Members.Add(new GuildMember { Uid = 10001, Type = GuildPersonType.Member });
    }

    [Fact]
    public void BattlePageMinimisesAndTheMaskRestoresIt()
    {
        using (var s = Open())
        {
            Assert.False(s.Shown(P + "mask"));
            Enter(s, 0, 0);
            Assert.True(s.Shown(B));
            Assert.True(s.Shown(P + "mask"));
            s.Do("click " + B + "min");
            // Minimising moves the page to 9999 on every axis instead of deactivating it. The mask
            // click puts it back at the origin.
            Assert.Equal(Vector3.one * 9999, s.At(B).localPosition);
            s.Do("click " + P + "mask");
            Assert.Equal(Vector3.zero, s.At(B).localPosition);
        }
    }

    [Fact]
    public void AutoTargetPicksRedOrNonGuildPlayerOnPkMaps()
    {
        using (var s = Open(w =>
        {
            w.FindPlayer(20011).Red = false;
            w.FindPlayer(20017).Red = true;
            w.FindMap(1).Players.Add(20011);
        }))
        {
            // Auto-targeting starts off, so a Tick on this map selects nobody.
            Enter(s, 1, 0);
            Tick(s);
            Assert.Null(Battle.lastSelectRole);

            // btn2 announces automatic red-name targeting. The select marker only appears after
            // the next Tick.
            s.Do("toggle " + B + "btnList/btn2 on");
            Assert.Equal("开始自动选择红名玩家作为攻击目标", s.Fly);
            Tick(s);
            Assert.Equal("已自动攻击清风明月", s.Fly);
            Assert.True(s.Shown(B + "battle/清风明月/select"));
            Assert.False(s.Shown(B + "battle/杀气腾腾/select"));

            // With btn3 also on, the next Tick sets lastSelectRole to the same player that btn2's
            // pass marked.
            s.Do("toggle " + B + "btnList/btn3 on");
            Tick(s);
            Assert.Equal("清风明月", Battle.lastSelectRole.name);

            // Clicking another channel in the still-open list re-enters without leaving.
            // Auto-targeting carries over and picks the player on that channel.
            s.Do("click " + P + Chans + "1/btn");
            Tick(s);
            Assert.Equal("已自动攻击  杀气腾腾", s.Fly);
            Assert.True(s.Shown(B + "battle/杀气腾腾/select"));

            // Clicking the child page background closes the channel list before another row is
            // entered.
            s.Do("click " + P + "childPage/bg");
            Enter(s, 0, 0);
            Tick(s);
            // Row 0's map is listed as a safe map in the dungeon list test, and there no target is
            // chosen even though auto-targeting stayed on.
            Assert.Null(Battle.lastSelectRole);
        }
    }

    [Fact]
    public void MapActionButtonFollowsTheMapKind()
    {
        using (var s = Open(InGuild))
        {
            // Tab 7 plus the guild actBtn shows the guild's instance page GP, which is why this
            // test needs the InGuild setup.
            s.Do("toggle " + Tabs + "6 off", "toggle " + Tabs + "7 on", "toggle " + G + "btnGroup/actBtn on");
            Enter(s, 1, 0, GP);
            Assert.Equal("沙巴克皇宫1号", s.Text(B + "mapName"));
            Assert.Equal("沙城使者", s.Text(B + "huanggong/Text"));
            s.Do("click " + B + "huanggong");
            Assert.True(s.Shown(B + "guilder"));

            s.Do("click " + GP + "childPage/bg");
            Enter(s, 0, 1, GP);
            Assert.Equal("秘密栈道2号", s.Text(B + "mapName"));
            Assert.Equal("暗道偷袭", s.Text(B + "huanggong/Text"));
            s.Do("click " + B + "huanggong");
            Assert.True(s.Shown(B + "touxi"));

            s.Do("toggle " + Tabs + "7 off", "toggle " + Tabs + "6 on");
            Enter(s, 1, 0);
            Assert.Equal("尸王殿1号", s.Text(B + "mapName"));
            // On this tab-6 map the action button is hidden, while both guild maps showed it with
            // different labels and panels.
            Assert.False(s.Shown(B + "huanggong"));

            var cnf = Battle.curMapCnf;
            // Swaps in a config of Kind 4 with PK on, keeping Id and Name. InstanceMapChange makes
            // the page re-read curMapCnf, so the button reappears with a third label.
            Battle.curMapCnf = new PlanTable.Instance { Id = cnf.Id, Name = cnf.Name, Kind = 4, PK = true };
            EventManager.Send(EventManager.EType.InstanceMapChange);
            Assert.Equal("攻击归属", s.Text(B + "huanggong/Text"));
            s.Do("click " + B + "huanggong", "click Tips/confirm/ok");
            Assert.Equal("目标选取成功", s.Fly);
            Assert.True(s.Shown(B + "battle/杀气腾腾/select"));

            // When bossBelong equals the player's uid, the click answers at once and opens no
            // confirm tip.
            Battle.bossBelong = 10001;
            s.Do("click " + B + "huanggong");
            Assert.Equal("BOSS已归属你了", s.Fly);
            Assert.False(s.Shown("Tips/confirm"));

            // An owner uid that matches no role passes the confirm step and then reports that the
            // target is missing.
            Battle.bossBelong = 424242;
            s.Do("click " + B + "huanggong", "click Tips/confirm/ok");
            Assert.Equal("目标不存在", s.Fly);
        }
    }

    [Fact]
    public void DungeonListShowsReportedMapsOfEachKind()
    {
        // The rows shown come from the World's maps, and map 12 is removed before the session
        // starts.
        using (var s = Open(w => { InGuild(w); w.Maps.RemoveAll(m => m.Id == 12); }))
        {
            Assert.Equal("兽人古墓", s.Text(P + Rows + "0/name"));
            Assert.Equal("进入需求等级 10 <color=green>安全地图</color>", s.Text(P + Rows + "0/desc"));
            // A safe map shows no time limit, while the battle map's limit text ends with a tab
            // character.
            Assert.Equal("", s.Text(P + Rows + "0/timeInfo"));
            Assert.Equal("进入需求等级 35 <color=red>战斗地图</color>", s.Text(P + Rows + "1/desc"));
            Assert.Equal("限制进入时间  21-22\t", s.Text(P + Rows + "1/timeInfo"));
            Assert.Equal("BOSS之家", s.Text(P + Rows + "2/name"));
            Assert.Equal("进入需求等级 30 <color=yellow>PK地图</color>", s.Text(P + Rows + "3/desc"));
            Assert.False(s.Shown(P + Rows + "4"));

            // Opening row 1's channel list and then switching tabs must leave childPage hidden on
            // the new list.
            s.Do("click " + P + Rows + "1/btn", "toggle " + Tabs + "6 off", "toggle " + Tabs + "8 on");
            Assert.False(s.Shown(P + "childPage"));
            Assert.Equal("矿洞", s.Text(P + Rows + "0/name"));
            Assert.False(s.Shown(P + Rows + "1"));

            s.Do("toggle " + Tabs + "8 off", "toggle " + Tabs + "7 on", "toggle " + G + "btnGroup/actBtn on");
            Assert.Equal("进入需求等级 30 <color=magenta>行会专属图</color>", s.Text(GP + Rows + "0/desc"));
            Assert.Equal("沙巴克皇宫", s.Text(GP + Rows + "1/name"));
            // Cleared after the list is drawn: the entry check reads the role's current guild name
            // when the row is clicked.
            ServerData.GetRoleData().GuildName = "";
            s.Do("click " + GP + Rows + "0/btn");
            Assert.Equal("非行会成员无法进入行会专属图", s.Fly);
            Assert.False(s.Shown(GP + "childPage"));
        }
    }

    [Fact]
    public void ChannelsListedThenCostWindowEntersWithCountdown()
    {
        // Keys are zero-based channels and are displayed by key, even though the dictionary is
        // filled as 2, 0, 1. Key 0 shows as the map name plus "1号" with 2 players, and key 2 as
        // "3号" with 4 players.
        using (var s = Open(w => w.FindMap(13).Channels = new System.Collections.Generic.Dictionary<int, int> { { 2, 4 }, { 0, 2 }, { 1, 9 } }))
        {
            s.Do("click " + P + Rows + "3/btn");
            Assert.Equal("BOSS之家1号", s.Text(P + Chans + "0/name"));
            Assert.Equal("当前人数 ：2", s.Text(P + Chans + "0/desc"));
            Assert.Equal("BOSS之家3号", s.Text(P + Chans + "2/name"));
            Assert.Equal("当前人数 ：4", s.Text(P + Chans + "2/desc"));

            s.Do("click " + P + Chans + "1/btn");
            Assert.Equal("<color=red>需求下列物品进入该副本</color>\n副本停留时间 720分钟", s.Text("Tips/items/text"));
            Assert.Equal("物品72", s.Text("Tips/items/list/0/name"));
            s.Do("click Tips/items/ok");
            // Confirming spends one item 72. The cost window test starts with 10, so 9 remain.
            Assert.Equal(9, s.World.CountOf(72));
            Assert.True(s.Shown(B));
            Assert.True(s.Shown(P + "mask"));
            // 720 minutes is 12 hours, so the timer reads 12:00:00, or 11:59:5x if a second passed
            // before the read.
            Assert.Matches("^副本停留时间剩余(12:00:00|11:59:5)", s.Text(B + "time"));

            s.Do("click " + P + "childPage/bg");
            // Row 2's map already has time left, so no cost window opens and the timer starts in
            // its second minute.
            Enter(s, 2, 0);
            Assert.False(s.Shown("Tips/items"));
            Assert.StartsWith("副本停留时间剩余00:01:", s.Text(B + "time"));
            Assert.True(s.Shown(B + "time"));
            // A 100-second frame outlasts the time shown, so the timer hides and the expiry alert
            // opens.
            EngineLoop.Frame(100f);
            Assert.False(s.Shown(B + "time"));
            Assert.Equal("副本时间已到，请重新进入", s.Text("Tips/alert/text"));
            Assert.True(s.Shown("Tips/alert"));
        }
    }

    [Fact]
    public void LeavingHidesTheBattlePageAndClearsRoles()
    {
        using (var s = Open(InGuild))
        {
            s.Do("toggle " + Tabs + "6 off", "toggle " + Tabs + "7 on", "toggle " + G + "btnGroup/actBtn on",
                "toggle " + Tabs + "7 off", "toggle " + Tabs + "6 on");
            Enter(s, 1, 0);
            // Entry fills RoleMap with nine roles. Leaving must empty it, destroy every child
            // under battle, hide the mask and report InMap 0 to the world.
            Assert.Equal(9, Battle.RoleMap.Count);
            s.Do("click " + B + "close");
            Assert.Equal("是否确定退出副本？", s.Text("Tips/confirm/text"));
            s.Do("click Tips/confirm/ok");
            Assert.False(s.Shown(B));
            Assert.Empty(Battle.RoleMap);
            Assert.Equal(0, s.At(B + "battle").childCount);
            Assert.False(s.Shown(P + "mask"));
            Assert.Equal(0, s.World.InMap);
        }
    }

    [Fact]
    public void ServerRefreshRedrawsTheOpenChannelList()
    {
        using (var s = Open())
        {
            s.Do("click " + P + Rows + "0/btn");
            Assert.False(s.Shown(P + Chans + "3"));
            // Key 3 is a fourth channel, so it should be drawn as "4号" once the list is refreshed.
            s.World.FindMap(1).Channels[3] = 7;
            // Entering a channel redraws the open list from the server, showing the new channel
            // and channel 0's updated count.
            s.Do("click " + P + Chans + "0/btn");
            Assert.Equal("当前人数 ：13", s.Text(P + Chans + "0/desc"));
            Assert.Equal("兽人古墓4号", s.Text(P + Chans + "3/name"));
            Assert.Equal("当前人数 ：7", s.Text(P + Chans + "3/desc"));
        }
    }

    [Fact]
    public void ReentryIsRefusedForFiveSecondsAfterLeaving()
    {
        using (var s = Open())
        {
            Enter(s, 0, 0);
            // Leaving and clicking a channel at once is refused, and no battle page opens.
            s.Do("click " + B + "close", "click Tips/confirm/ok", "click " + P + Chans + "0/btn");
            Assert.Equal("操作过于频繁，稍后5秒", s.Fly);
            Assert.False(s.Shown(B));

            // 4500 ms since leaving is still under 5000, so entry stays refused.
            GamePlay.instanceExistTime = UtilsExtend.CurTimeOfMills() - 4500;
            s.Do("click " + P + Chans + "0/btn");
            Assert.False(s.Shown(B));

            // At 5001 ms the guard has passed and the battle page opens.
            GamePlay.instanceExistTime = UtilsExtend.CurTimeOfMills() - 5001;
            s.Do("click " + P + Chans + "0/btn");
            Assert.True(s.Shown(B));
        }
    }

    [Fact]
    public void CostWindowOnlyForTimedMapsWithoutTimeLeft()
    {
        using (var s = Open())
        {
            s.Do("toggle " + Tabs + "6 off", "toggle " + Tabs + "8 on");
            Enter(s, 0, 0);
            // On tab 8's map, the ok click yields neither a battle page nor a mask.
            s.Do("click Tips/items/ok");
            Assert.False(s.Shown(B));
            Assert.False(s.Shown(P + "mask"));
            s.Do("toggle " + Tabs + "8 off", "toggle " + Tabs + "6 on");

            Enter(s, 3, 0);
            Assert.True(s.Shown("Tips/items"));
            s.Do("click Tips/items/cancel");
            Assert.False(s.Shown("Tips/items"));
            Assert.False(s.Shown(B));
            // Cancelling the cost window spends nothing, and item 72 stays at 10.
            Assert.Equal(10, s.World.CountOf(72));

            // After paying once for channel 0, moving to channel 1 opens no second cost window and
            // keeps the count at 9.
            s.Do("click " + P + Chans + "0/btn", "click Tips/items/ok", "click " + P + Chans + "1/btn");
            Assert.False(s.Shown("Tips/items"));
            Assert.Equal(9, s.World.CountOf(72));
            Assert.Equal(1, s.World.InChannel);

            s.Do("click " + P + "childPage/bg");
            Enter(s, 0, 2);
            Assert.False(s.Shown("Tips/items"));
            // Row 0's map is not timed, so entering its channel 2 goes straight in and the world
            // reports map 1.
            Assert.Equal(1, s.World.InMap);
        }
    }
}
