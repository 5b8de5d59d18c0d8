/*
 * Drives the guild screens headlessly through a Session: each test seeds the server-side World
 * with a setup action, opens the guild tab, replays "toggle", "click", "input" and "wait" commands
 * against '/'-separated object paths, then checks shown texts, the last flying tip (s.Fly) and
 * World state. Helpers build setups (In, Raid), change the role's rank and re-read it (Set,
 * Reload), and walk the member rows (Tap, Roster). The role is always uid 10001. Rank changes made
 * directly in the World only reach the UI after Reload toggles the tab off and on.
 */
using System;
using System.Linq;
using GameServerStub;
using LogicSer;
using Xunit;

public class GuildTests
{
    /// <summary>
    /// Path prefixes for the tab buttons, the guild page, the guild browser rows, the member page,
    /// its roster rows, its main page, the member option popup and the battle page; tests append a
    /// row index and child name.
    /// </summary>
    const string Tab = "GamePlay/pageBg/btnGroup/Viewport/Content/";
    const string G = "GamePlay/pageBg/pageContent/guild/";
    const string L = G + "guildList/list/view/Content/";
    const string M = G + "guildMemberPage/";
    const string Rows = M + "memberList/view/Content/";
    const string P = M + "mainPage/";
    const string Opt = M + "memberOption/option/";
    const string B = "GamePlay/instanceBattlePage/";
    /// <summary>
    /// A full command, not a prefix, because the tests that set the entry level re-open the level
    /// dialog with it after each successful setting.
    /// </summary>
    const string Lv = "click " + P + "setLevel";

    /// <summary>
    /// Tab 0 is switched off before tab 7 is switched on, so the guild page opens from the state
    /// the setup left in the World.
    /// </summary>
    static Session Open(Action<World> setup = null)
    {
        var s = new Session(setup);
        s.Do("toggle " + Tab + "0 off", "toggle " + Tab + "7 on");
        return s;
    }

    static void Reload(Session s)
    {
        // Off then on makes the guild page rebuild from the World; without it a World edit stays
        // invisible.
        s.Do("toggle " + Tab + "7 off", "toggle " + Tab + "7 on");
    }

    /// <summary>The role joins guild index g; as leader he replaces the old one.</summary>
    static Action<World> In(int g, GuildPersonType t)
    {
        // Runs against the fresh World before the page opens, so the first screen already shows
        // the role in the guild.
        return w =>
        {
            // Members[0] is the guild's leader in the seeded data (row 0 shows the leader title in
            // the roster test), so a new leader demotes that member to keep one leader per guild.
            if (t == GuildPersonType.GuilderPlus)
            {
                w.Guilds[g].Members[0].Type = GuildPersonType.Member;
            }
            w.Guilds[g].Members.Add(new GuildMember { Uid = 10001, Type = t });
        };
    }

    /// <summary>A new guild 4 of the role and the first n applicants (all on map 23).</summary>
    static Action<World> Raid(int n, GuildPersonType t)
    {
        // Raid(18, ...) gives 1 + 18 = 19 members, which the raid panel shows as 19; Raid(19, ...)
        // gives the 20 the raid needs.
        return w =>
        {
            // Id 4 keeps the new guild apart from the seeded guilds, which the tests address by
            // index 0 and 2.
            var g = new GameServerStub.Guild { Id = 4, Name = "龙门" };
            g.Members.Add(new GuildMember { Uid = 10001, Type = t });
            g.Members.AddRange(w.Applicants.Take(n).Select(u => new GuildMember { Uid = u }));
            w.Guilds.Add(g);
        };
    }

    static void Set(Session s, GuildPersonType t)
    {
        // Edits the role's rank in place and reloads, so the next tap is judged by the new rank.
        s.World.GuildOf(10001).Member(10001).Type = t;
        Reload(s);
    }

    /// <summary>Enters channel 1 of the guild map at row 0 (秘密栈道) or 1 (沙巴克皇宫) and taps the map button.</summary>
    static void Enter(Session s, int row)
    {
        // A static field keeps its value across sessions in the same process, so it is reset
        // before each entry.
        GamePlay.instanceExistTime = 0;
        // Opens the activity tab, picks the map row, picks channel row 0 and taps the map button;
        // the panel shown after that depends on the map chosen.
        s.Do("toggle " + M + "btnGroup/actBtn on", "click " + M + "instancePage/page/view/Content/" + row + "/btn",
            "click " + M + "instancePage/childPage/view/Content/0/btn", "click " + B + "huanggong");
    }

    static void Tap(Session s, string name)
    {
        // Rows are matched by shown name, not by index, because the sorted order moves members
        // between rows after kicks and promotions.
        var rows = s.At(Rows);
        for (var i = 0; i < rows.childCount; i++)
        {
            // Inactive rows are skipped, so a hidden row that still holds an old name is never
            // matched.
            if (rows.GetChild(i).gameObject.activeSelf && s.Text(Rows + i + "/roleName") == name)
            {
                s.Do("click " + Rows + i);
                return;
            }
        }
        // Fails the test when no shown row has the name, instead of clicking nothing and failing
        // later on an unrelated assertion.
        Assert.Fail("no row " + name);
    }

    /// <summary>The names of the shown rows, which must match 工会人数.</summary>
    static string[] Roster(Session s)
    {
        var rows = s.At(Rows);
        // Counts only active rows; with 9 members shown the label must read "工会人数:9", which ties
        // the list to the member count.
        var names = Enumerable.Range(0, rows.childCount).Where(i => rows.GetChild(i).gameObject.activeSelf)
            .Select(i => s.Text(Rows + i + "/roleName")).ToArray();
        Assert.Equal("工会人数:" + names.Length, s.Text(M + "memberList/roleCount"));
        return names;
    }

    static void NoFly()
    {
        // Clears the last tip so an assertion in a loop checks this pass's message, not the same
        // message left from the pass before.
        ExtentOfTips.Fly("");
    }

    [Fact]
    public void GuildBrowserListsGuildsBySizeAndApplies()
    {
        // Four applicants join guild 2, so it outgrows the others and sorts to row 0 with 9
        // members, which shows that the list is ordered by size.
        using (var s = Open(w => w.Guilds[2].Members.AddRange(w.Applicants.Take(4).Select(u => new GuildMember { Uid = u }))))
        {
            // The role is in no guild here, so the member page stays hidden and the browser shows.
            Assert.False(s.Shown(M));
            Assert.Equal("逍遥阁", s.Text(L + "0/name"));
            Assert.Equal("人数  9/50", s.Text(L + "0/num"));
            Assert.Equal("等级要求  0", s.Text(L + "0/needLevel"));
            Assert.Equal("霸业天下", s.Text(L + "1/name"));
            Assert.Equal("会长:傲视群雄", s.Text(L + "1/owner"));
            Assert.Equal("烽火连城", s.Text(L + "2/name"));
            // Row 1 is Guilds[0] after the sort, so the request is expected in that guild's list.
            s.Do("click " + L + "1", "click Tips/confirm/ok");
            Assert.Equal("申请成功", s.Fly);
            Assert.Contains(10001L, s.World.Guilds[0].Requests);
        }
    }

    [Fact]
    public void CreatingAGuildOpensItsMemberPageWithTheRoleAsLeader()
    {
        using (var s = Open())
        {
            s.Do("input " + G + "guildList/tips/input 龙门", "click " + G + "guildList/tips/btn");
            // Creating first asks for confirmation; the guild exists only after ok.
            Assert.StartsWith("创建行会需要", s.Text("Tips/confirm/text"));
            s.Do("click Tips/confirm/ok");
            // After creation the browser hides and the member page shows the new guild with the
            // role alone as leader in row 0.
            Assert.False(s.Shown(G + "guildList"));
            Assert.Equal("龙门", s.Text(M + "bg/guildName"));
            Assert.Equal("龙城浪子", s.Text(Rows + "0/roleName"));
            Assert.Equal("<color=red>会长</color>", s.Text(Rows + "0/title"));
            Assert.Equal("龙门", s.World.GuildOf(10001).Name);
        }
    }

    [Fact]
    public void GuildNamesMustHaveOneToTenCharactersAndNoSpaces()
    {
        using (var s = Open())
        {
            // Rejects an empty name, 11 characters and a name with a space; each must fly the
            // error tip and open no confirmation.
            foreach (var bad in new[] { "", "12345678901", "龙 门" })
            {
                NoFly();
                s.Do("input " + G + "guildList/tips/input " + bad, "click " + G + "guildList/tips/btn");
                Assert.Equal("行会名字不规范", s.Fly);
                Assert.False(s.Shown("Tips/confirm"));
            }
            // Ten characters is the upper bound that passes, shown by the confirmation opening.
            s.Do("input " + G + "guildList/tips/input 1234567890", "click " + G + "guildList/tips/btn");
            Assert.True(s.Shown("Tips/confirm"));
            // A name already taken is confirmed but creates nothing: the browser stays and the
            // member page stays hidden.
            s.Do("input " + G + "guildList/tips/input 霸业天下", "click " + G + "guildList/tips/btn", "click Tips/confirm/ok");
            Assert.True(s.Shown(G + "guildList"));
            Assert.False(s.Shown(M));
        }
    }

    [Fact]
    public void MemberPageShowsRosterByRankBulletinOwnerAndGuildMaps()
    {
        // The role joins guild 0 as officer, giving 9 members; rank order puts the leader in row
        // 0, a deputy in row 1 and the role in row 4, ahead of plain members from row 5.
        using (var s = Open(In(0, GuildPersonType.Officer)))
        {
            Assert.Equal("霸业天下", s.Text(M + "bg/guildName"));
            Assert.Equal("工会人数:9", s.Text(M + "memberList/roleCount"));
            Assert.Equal("傲视群雄", s.Text(Rows + "0/roleName"));
            Assert.Equal("<color=red>会长</color>", s.Text(Rows + "0/title"));
            Assert.Equal("等级:68 ", s.Text(Rows + "0/lv"));
            Assert.Equal("<color=green>在线</color>", s.Text(Rows + "0/state"));
            Assert.Equal("<color=red>副会长</color>", s.Text(Rows + "1/title"));
            Assert.StartsWith("离线:", s.Text(Rows + "3/state"));
            Assert.Equal("龙城浪子", s.Text(Rows + "4/roleName"));
            Assert.Equal("<color=yellow>官员</color>", s.Text(Rows + "4/title"));
            Assert.Equal("会员", s.Text(Rows + "5/title"));
            s.Do("toggle " + M + "btnGroup/reqBtn on", "toggle " + M + "btnGroup/mainBtn on", "toggle " + M + "btnGroup/actBtn on");
            Assert.True(s.Shown(M + "requestList"));
            Assert.Equal("今晚八点集合打沙巴克，全员上线！", s.Text(P + "guildBulletin/Viewport/Content/Text"));
            Assert.Equal("行会老大:傲视群雄", s.Text(P + "textBg/Text"));
            // An officer sees neither the bulletin edit button nor the entry level button.
            Assert.False(s.Shown(P + "alertBtn"));
            Assert.False(s.Shown(P + "setLevel"));
            Assert.Equal("秘密栈道", s.Text(M + "instancePage/page/view/Content/0/name"));
            Assert.EndsWith("行会专属图</color>", s.Text(M + "instancePage/page/view/Content/0/desc"));
            Assert.Equal("沙巴克皇宫", s.Text(M + "instancePage/page/view/Content/1/name"));
        }
    }

    [Fact]
    public void JoinRequestsAreAcceptedOrRejected()
    {
        // Only a leader or deputy may answer requests, so the role joins as leader.
        using (var s = Open(In(0, GuildPersonType.GuilderPlus)))
        {
            const string R = M + "requestList/view/Content/";
            s.Do("toggle " + M + "btnGroup/reqBtn on");
            Assert.Equal("初出茅庐", s.Text(R + "0/roleName"));
            Assert.Equal("江湖新秀", s.Text(R + "1/roleName"));
            // Accepting the first applicant and rejecting the second hides both rows and empties
            // the request list.
            s.Do("click " + R + "0/confirm", "click " + R + "1/cancel");
            Assert.False(s.Shown(R + "0"));
            Assert.False(s.Shown(R + "1"));
            // Guilds[0] has Id 1, so the accepted applicant is in guild 0; the rejected one is in
            // none.
            Assert.Equal(1, s.World.GuildOf(20021).Id);
            Assert.Null(s.World.GuildOf(20022));
            Assert.Empty(s.World.Guilds[0].Requests);
            Reload(s);
            // After reload the count is 9 + 1 accepted = 10.
            Assert.Equal("工会人数:10", s.Text(M + "memberList/roleCount"));
        }
    }

    [Fact]
    public void LeaderKicksAppointsAndHandsOverTheGuild()
    {
        using (var s = Open(In(0, GuildPersonType.GuilderPlus)))
        {
            var g = s.World.Guilds[0];
            s.Do("toggle " + M + "btnGroup/mainBtn on");
            Assert.True(s.Shown(P + "alertBtn"));
            // Tapping one's own row flies a tip and opens no options.
            Tap(s, "龙城浪子");
            Assert.Equal("不允许操作自己", s.Fly);
            Assert.False(s.Shown(M + "memberOption"));
            Tap(s, "血色残阳");
            Assert.Equal("血色残阳", s.Text(Opt + "roleName"));
            s.Do("click " + Opt + "del");
            Assert.Equal("操作成功", s.Fly);
            Assert.False(s.Shown(M + "memberOption"));
            Assert.Null(g.Member(20005));
            // Roster is checked before and after reload, so the kick shows at once and also holds
            // in the World.
            Assert.DoesNotContain("血色残阳", Roster(s));
            Reload(s);
            Assert.DoesNotContain("血色残阳", Roster(s));
            Tap(s, "风中追风");
            s.Do("click " + Opt + "guildMan");
            Assert.Equal(GuildPersonType.GuilderFu, g.Member(20006).Type);
            Tap(s, "一笑倾城");
            s.Do("click " + Opt + "officer");
            Assert.Equal(GuildPersonType.Officer, g.Member(20007).Type);
            Tap(s, "剑指苍穹");
            s.Do("click " + Opt + "giveMaster");
            Assert.Equal("是否确定将行会转让给剑指苍穹", s.Text("Tips/confirm/text"));
            s.Do("click Tips/confirm/ok");
            // After the handover the role has dropped to plain member in row 7 and loses both
            // leader buttons.
            Assert.Equal(GuildPersonType.GuilderPlus, g.Member(20002).Type);
            Assert.Equal("会员", s.Text(Rows + "7/title"));
            Assert.False(s.Shown(P + "alertBtn"));
            Assert.False(s.Shown(P + "setLevel"));
        }
    }

    [Fact]
    public void OnlyDeputiesAndTheLeaderManageMembersAndOnlyTheLeaderPromotes()
    {
        using (var s = Open(In(0, GuildPersonType.Member)))
        {
            // Plain members and officers get the same refusal tip, so NoFly clears it before each
            // pass.
            foreach (var t in new[] { GuildPersonType.Member, GuildPersonType.Officer })
            {
                Set(s, t);
                NoFly();
                Tap(s, "傲视群雄");
                Assert.Equal("没有管理权限", s.Fly);
                Assert.False(s.Shown(M + "memberOption"));
            }
            // A deputy can kick and make officers but cannot make deputies or hand over the guild;
            // the leader sees both.
            Set(s, GuildPersonType.GuilderFu);
            Tap(s, "傲视群雄");
            Assert.True(s.Shown(Opt + "del"));
            Assert.True(s.Shown(Opt + "officer"));
            Assert.False(s.Shown(Opt + "guildMan"));
            Assert.False(s.Shown(Opt + "giveMaster"));
            Set(s, GuildPersonType.GuilderPlus);
            Tap(s, "傲视群雄");
            Assert.True(s.Shown(Opt + "guildMan"));
            Assert.True(s.Shown(Opt + "giveMaster"));
        }
    }

    [Fact]
    public void LeaderEditsTheBulletinAndPushedBulletinsShow()
    {
        using (var s = Open(In(0, GuildPersonType.GuilderPlus)))
        {
            const string Text = P + "guildBulletin/Viewport/Content/Text";
            s.Do("toggle " + M + "btnGroup/mainBtn on", "click " + P + "alertBtn", "input " + P + "alertPage/input 周六攻沙", "click " + P + "alertPage/alertBtn");
            Assert.Equal("设置成功", s.Fly);
            Assert.Equal("周六攻沙", s.World.Guilds[0].Bulletin);
            Assert.Equal("周六攻沙", s.Text(Text));
            // A second client connects to the same game server, read as "host:port" from
            // GAME_SERVER, and changes the bulletin.
            var other = new SocketTcp();
            var a = Environment.GetEnvironmentVariable("GAME_SERVER").Split(':');
            other.Connect(a[0], int.Parse(a[1]));
            other.SendDataToServer<ReqAlterGuildBulletin>(MsgId.AlterGuildBulletin, r => r.Msg = "全员上线");
            // The wait lets the pushed bulletin reach the session before the text is read.
            s.Do("wait 300");
            other.Close();
            Assert.Equal("全员上线", s.Text(Text));
        }
    }

    [Fact]
    public void LeaderSetsTheMinimumEntryLevel()
    {
        using (var s = Open(In(0, GuildPersonType.GuilderPlus)))
        {
            // Non-numeric input flies an error and keeps the dialog open for another try.
            s.Do("toggle " + M + "btnGroup/mainBtn on", Lv, "input Tips/input/input abc", "click Tips/input/ok");
            Assert.Equal("输入有误", s.Fly);
            Assert.True(s.Shown("Tips/input"));
            s.Do("input Tips/input/input 55", "click Tips/input/ok");
            Assert.Equal("设置成功", s.Fly);
            Assert.False(s.Shown("Tips/input"));
            Assert.Equal(55, s.World.Guilds[0].LevelEnter);
        }
    }

    [Fact]
    public void MinimumEntryLevelMustBeZeroToNinety()
    {
        using (var s = Open(In(0, GuildPersonType.GuilderPlus)))
        {
            s.Do("toggle " + M + "btnGroup/mainBtn on", Lv);
            // -1 and 91 are refused and 0 and 90 are accepted, so both bounds are inclusive.
            foreach (var bad in new[] { "-1", "91" })
            {
                NoFly();
                s.Do("input Tips/input/input " + bad, "click Tips/input/ok");
                Assert.Equal("等级限制不正确", s.Fly);
                Assert.True(s.Shown("Tips/input"));
            }
            foreach (var ok in new[] { 0, 90 })
            {
                // A valid value closes the dialog, so each pass opens it again with Lv first.
                s.Do(Lv, "input Tips/input/input " + ok, "click Tips/input/ok");
                Assert.Equal(ok, s.World.Guilds[0].LevelEnter);
            }
        }
    }

    [Fact]
    public void SigningInGivesTheSignReward()
    {
        using (var s = Open(In(0, GuildPersonType.Member)))
        {
            s.Do("toggle " + M + "btnGroup/mainBtn on", "click " + P + "sign");
            // Signing in must leave 5100 of item 431 in the World.
            Assert.Equal(5100, s.World.CountOf(431));
        }
    }

    [Fact]
    public void LeavingTheGuildReturnsToTheBrowser()
    {
        using (var s = Open(In(0, GuildPersonType.Member)))
        {
            s.Do("toggle " + M + "btnGroup/mainBtn on", "click " + P + "exitBtn", "click Tips/confirm/ok");
            Assert.Equal("退出成功", s.Fly);
            Assert.Null(s.World.GuildOf(10001));
            Assert.False(s.Shown(M));
            // Without the role, guild 0 again leads the browser in row 0.
            Assert.Equal("霸业天下", s.Text(L + "0/name"));
        }
    }

    [Fact]
    public void SiegeSignUpNeedsTheLeaderAndTheTouXiangItem()
    {
        // The role is a plain member of guild 2, so the first submission must be refused.
        using (var s = Open(In(2, GuildPersonType.Member)))
        {
            const string Gd = B + "guilder/";
            Enter(s, 1);
            Assert.Equal("沙城使者", s.Text(B + "huanggong/Text"));
            Assert.Equal("头像", s.Text(Gd + "slot/0/name"));
            s.Do("click " + Gd + "confirmBtn");
            Assert.Equal("非会长无法提交", s.Fly);
            Set(s, GuildPersonType.GuilderPlus);
            s.Do("click " + Gd + "confirmBtn", "click Tips/confirm/ok");
            // A successful submission sets the siege flag, hides the item slot and makes the next
            // submission fly the no-item tip.
            Assert.StartsWith("提交成功", s.Fly);
            Assert.True(s.World.Guilds[2].Siege);
            Assert.False(s.Shown(Gd + "slot/0"));
            s.Do("click " + Gd + "confirmBtn");
            Assert.Equal("你没有头像可以提交", s.Fly);
            s.Do("click " + Gd + "lookBtn");
            // The sign-up list shows guild 0 with its 8 seeded members in row 0.
            Assert.Equal("<color=yellow>霸业天下</color> 行会\t\t\t  <color=green>8</color>人", s.Text(Gd + "pageOfView/list/Viewport/Content/0"));
            Assert.StartsWith("<color=yellow>逍遥阁</color>", s.Text(Gd + "pageOfView/list/Viewport/Content/2"));
        }
    }

    [Fact]
    public void RaidIsSentByTheLeaderOnly()
    {
        // Twenty members on the map, so only the rank check can refuse the officer.
        using (var s = Open(Raid(19, GuildPersonType.Officer)))
        {
            Enter(s, 0);
            Assert.Equal("暗道偷袭", s.Text(B + "huanggong/Text"));
            s.Do("click " + B + "touxi/confirmBtn");
            Assert.Equal("不是会长没有操作权限", s.Fly);
            Set(s, GuildPersonType.GuilderPlus);
            s.Do("click " + B + "touxi/confirmBtn", "click Tips/confirm/ok");
            Assert.False(s.Shown(B + "touxi"));
        }
    }

    [Fact]
    public void RaidNeedsTwentyGuildMembersOnTheMapCountingTheRole()
    {
        using (var s = Open(Raid(18, GuildPersonType.GuilderPlus)))
        {
            Enter(s, 0);
            Assert.Equal("栈道本行会人员数量19人", s.Text(B + "touxi/peopleCnt"));
            s.Do("click " + B + "touxi/confirmBtn");
            Assert.Equal("'人数不足20人，去送吗？", s.Fly);
            Assert.False(s.Shown("Tips/confirm"));
            s.World.GuildOf(10001).Members.Add(new GuildMember { Uid = 30019 });
            // Closing and re-entering the channel makes the panel count members again, now 20.
            s.Do("click " + B + "touxi/closeBtn", "click " + M + "instancePage/childPage/view/Content/0/btn", "click " + B + "huanggong");
            Assert.Equal("栈道本行会人员数量20人", s.Text(B + "touxi/peopleCnt"));
            s.Do("click " + B + "touxi/confirmBtn");
            Assert.True(s.Shown("Tips/confirm"));
        }
    }
}
