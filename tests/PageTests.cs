/*
 * Tests the pages that use ItemSlot (item lists, equipment collection, practice, strengthen,
 * bestiary) and the attribute and config helpers. Each test builds a Session, optionally changing
 * its World first, and opens a tab with Open. It then clicks hierarchy paths and asserts on texts,
 * colours, child counts and World state. Helpers read slot colours, the four strengthen material
 * slots, practice light colours, and the rows an attribute helper writes into a fresh container.
 * The last test queries ConfigManager directly, without a Session.
 */
using System.Collections.Generic;
using System.Linq;
using LogicSer;
using PlanTable;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PageTests
{
    const string Tabs = "GamePlay/pageBg/btnGroup/Viewport/Content/";
    const string Pages = "GamePlay/pageBg/pageContent/";
    const string List = "Tips/items/list/";
    const string Col = Pages + "equipCollection/view/Content/";
    const string Pr = Pages + "practice/";
    const string St = Pages + "strengthen/";
    const string Tj = Pages + "tujian/MonList/Content/";
    /// <summary>
    /// Compared with exact equality against Image and Text colours, so any change in the quality
    /// palette breaks these checks.
    /// </summary>
    static readonly Color Blue = new Color(0.2f, 0.5f, 1f);

    static string[] Open(int tab)
    {
        // Returns the commands instead of running them, so a caller passes them to s.Do.
        return new[] { "toggle " + Tabs + "0 off", "toggle " + Tabs + tab + " on" };
    }

    static Color Bg(Session s, string slot)
    {
        return s.At(slot + "/bg").GetComponent<Image>().color;
    }

    /// <summary>The item in each material slot ("" when empty); a slot holds one ItemSlot at most.</summary>
    static string[] Slots(Session s)
    {
        return Enumerable.Range(0, 4).Select(i =>
        {
            var slot = s.At(St + "imgSlot_" + i);
            Assert.True(slot.childCount <= 1);
            // An empty slot yields "", so the expected arrays name materials only where a slot is
            // filled.
            return slot.childCount == 0 ? "" : s.Text(St + "imgSlot_" + i + "/0/name");
        }).ToArray();
    }

    static ItemSlot NewSlot(Session s)
    {
        // Later assertions read the clone at GamePlay/ItemSlot, so the instance must be reachable
        // under that name.
        return Object.Instantiate(ResourcesLoader.getItemSlotPrefab(), s.At("GamePlay")).GetComponent<ItemSlot>();
    }

    [Fact]
    public void ItemSlotShowsNameCountQualityCoverAndOpensItemDialog()
    {
        using (var s = new Session(w =>
        {
            w.Role.Items[0].Star = 3;
            w.Role.Items[0].Count = 2;
            w.Role.Items[1].ChangeType = ChangeType.Cover;
        }))
        {
            s.Do(Open(12));
            s.Do("click " + St + "imgSlot");
            Assert.Equal("装备79", s.Text(List + "0/name"));
            Assert.Equal("2", s.Text(List + "0/count"));
            // Items[0] has star 3, and that quality colours both the background and the name text
            // blue.
            Assert.Equal(Blue, Bg(s, List + "0"));
            Assert.Equal(Blue, s.At(List + "0/name").GetComponent<Text>().color);
            Assert.False(s.Shown(List + "0/page"));
            Assert.Equal("", s.Text(List + "1/count"));
            // ChangeType.Cover shows the "page" overlay on row 1 and blanks its count.
            Assert.True(s.Shown(List + "1/page"));

            // Cancels, then opens row 3's cost window, whose item list uses the same ItemSlot
            // rendering.
            s.Do("click Tips/items/cancel", "toggle " + Tabs + "6 on", "click " + Pages + "instancePage/page/view/Content/3/btn",
                "click " + Pages + "instancePage/childPage/view/Content/0/btn");
            Assert.Equal("物品72", s.Text(List + "0/name"));
            Assert.Equal(Blue, Bg(s, List + "0"));
            s.Do("click " + List + "0");
            Assert.True(s.Shown("Tips/itemShow"));
            Assert.Equal("物品72 x1", s.Text("Tips/itemShow/text"));
        }
    }

    [Fact]
    public void ItemSlotHidesMissingEmptyAndBadlyFormedItems()
    {
        using (var s = new Session())
        {
            var slot = NewSlot(s);
            // "55#3" shows item 55 with count 3, so the format is id#count. Each bad case is
            // applied right after a valid one, so the assertion proves the bad input actively
            // hides the slot: a missing count, an extra part, or a count of zero.
            foreach (var bad in new[] { "12", "1#2#3", "55#0" })
            {
                slot.Show("55#3");
                Assert.True(slot.gameObject.activeSelf);
                slot.Show(bad);
                Assert.False(slot.gameObject.activeSelf, bad);
            }
            // Show returns the slot, so calls chain, and a null Item hides it.
            slot.Show("55#3").Show((LogicSer.Item)null);
            Assert.False(slot.gameObject.activeSelf);
            // Showing valid data again after hiding must reactivate the slot and refill the count
            // and name.
            slot.Show("55#3");
            Assert.Equal("3", s.Text("GamePlay/ItemSlot/count"));
            Assert.Equal("物品55", s.Text("GamePlay/ItemSlot/name"));
        }
    }

    [Fact]
    public void EquipCollectionShowsUnlockedSetsAndPutsOwnedPiecesOn()
    {
        using (var s = new Session())
        {
            s.Do(Open(3));
            Assert.True(s.Shown(Col + "0"));
            Assert.False(s.Shown(Col + "1"));
            Assert.Equal("等级1时解锁\n普通奖励:金币 × 10000\t\n特殊奖励:\n物理攻击:0-2", s.Text(Col + "0/reward/Viewport/Content/Text"));
            // Red dots mark pieces 0 and 1 of set 0 but not piece 2.
            Assert.True(s.Shown(Col + "0/equipList/0/redDot"));
            Assert.True(s.Shown(Col + "0/equipList/1/redDot"));
            Assert.False(s.Shown(Col + "0/equipList/2/redDot"));
            Assert.False(s.Shown(Col + "0/complete"));

            s.Do("click " + Col + "0/equipList/0");
            Assert.Equal("装备115", s.Text(List + "0/name"));
            s.Do("click " + List + "0");
            // Collection is keyed by set id, and row 0 is set 1. The piece id is stored as a
            // string key, and its red dot clears.
            Assert.True(s.World.Collection[1].ContainsKey("115"));
            Assert.False(s.Shown(Col + "0/equipList/0/redDot"));
        }
    }

    [Fact]
    public void EquipCollectionShowsMoreSetsAtHigherLevelAndIgnoresTapsOnCompleteSet()
    {
        using (var s = new Session(w =>
        {
            w.Role.Level = 5;
            // Five stored pieces are enough for set 1 to show as complete.
            w.Collection[1] = new Dictionary<string, int> { { "116", 116 }, { "117", 117 }, { "118", 118 }, { "119", 119 }, { "120", 120 } };
        }))
        {
            s.Do(Open(3));
            Assert.True(s.Shown(Col + "1"));
            Assert.True(s.Shown(Col + "2"));
            Assert.False(s.Shown(Col + "3"));
            Assert.True(s.Shown(Col + "0/complete"));
            Assert.False(s.Shown(Col + "0/equipList/0/redDot"));
            s.Do("click " + Col + "0/equipList/0");
            // Tapping a piece of a completed set opens no item list.
            Assert.False(s.Shown("Tips/items"));
        }
    }

    [Fact]
    public void PracticeShowsCostLevelsUpAndShowsAttributes()
    {
        using (var s = new Session())
        {
            s.Do(Open(13));
            Assert.False(s.Shown(Pr + "Reward"));
            Assert.Equal("需求物：金币x10000  物品55x1", s.Text(Pr + "txtNeed"));
            s.Do("click " + Pr + "btnAwake");
            Assert.Equal(1, s.World.Role.PracticeLevel);
            // The role starts with 5,000,000 gold and 30 of item 55. One level costs 10,000 gold
            // and one item 55, and the next cost doubles to 20,000 and 2.
            Assert.Equal(4990000, s.World.Role.Gold);
            Assert.Equal(29, s.World.Role.Items.First(i => i.ItemId == 55).Count);
            Assert.Equal("生命上限:100", s.Text(Pr + "Reward/attr0"));
            Assert.Equal("物理防御:5-0", s.Text(Pr + "Reward/attr1"));
            Assert.Equal("经验增强:1%", s.Text(Pr + "Reward/attr2"));
            Assert.Equal("需求物：金币x20000  物品55x2", s.Text(Pr + "txtNeed"));
            Assert.Equal(Color.green, Light(s, "Image/img1"));
            Assert.Equal(Color.white, Light(s, "Image/img2"));
            Assert.Equal(Color.white, Light(s, "Images/Image0"));
        }
    }

    static Color Light(Session s, string path)
    {
        // Reads the Image colour of a practice light. The lights change colour with PracticeLevel.
        return s.At(Pr + path).GetComponent<Image>().color;
    }

    [Fact]
    public void PracticeRefusesAtMaxLevelAndWithoutGoldOrItem()
    {
        using (var s = new Session(w => w.Role.PracticeLevel = 9))
        {
            s.Do(Open(13));
            Assert.Equal(Color.yellow, Light(s, "Images/Image0"));
            Assert.Equal(Color.white, Light(s, "Images/Image1"));
            Assert.Equal(Color.green, Light(s, "Image/img0"));
            Assert.Equal(Color.white, Light(s, "Image/img1"));
            // From level 9, the first click reaches 10 and the second is refused with the
            // max-level message.
            s.Do("click " + Pr + "btnAwake", "click " + Pr + "btnAwake");
            Assert.Equal(10, s.World.Role.PracticeLevel);
            Assert.Equal("已达最大等级", s.Fly);
        }
        // 9999 gold is one short of the 10,000 needed for level 1, so the level stays at 0.
        using (var s = new Session(w => w.Role.Gold = 9999))
        {
            s.Do(Open(13));
            s.Do("click " + Pr + "btnAwake");
            Assert.Equal("金币不足", s.Fly);
            Assert.Equal(0, s.World.Role.PracticeLevel);
        }
        using (var s = new Session(w => w.Role.Items.RemoveAll(i => i.ItemId == 55)))
        {
            s.Do(Open(13));
            s.Do("click " + Pr + "btnAwake");
            Assert.Equal("物品55不足", s.Fly);
            Assert.Equal(0, s.World.Role.PracticeLevel);
        }
    }

    [Fact]
    public void StrengthenPicksEquipmentEnhancesAndRemovesIt()
    {
        using (var s = new Session(w => w.StrengthenRate = 100))
        {
            s.Do(Open(12));
            s.Do("click " + St + "imgSlot", "click " + List + "0");
            Assert.Equal("装备79", s.Text(St + "imgSlot/0/name"));
            // Level 0 needs one item 55, so one material slot is filled.
            Assert.Equal(new[] { "物品55", "", "", "" }, Slots(s));
            Assert.Equal("需要材料： 物品55x1", s.Text(St + "Text"));
            // Re-toggling the tab redraws without duplicating slots, which Slots checks through
            // its child-count assertion.
            s.Do("toggle " + Tabs + "12 off", "toggle " + Tabs + "12 on");
            Assert.Equal(new[] { "物品55", "", "", "" }, Slots(s));

            s.Do("click " + St + "btnStrengthen");
            Assert.Equal("强化成功", s.Fly);
            Assert.Equal(1, s.World.Role.Items[0].Level);
            // Each success raises the item level by one, and the next cost here grows to 55x2 with
            // two filled slots.
            Assert.Equal("需要材料： 物品55x2", s.Text(St + "Text"));
            Assert.Equal(new[] { "物品55", "物品55", "", "" }, Slots(s));
            s.World.StrengthenRate = 0;
            s.Do("click " + St + "btnStrengthen");
            Assert.Equal("强化失败", s.Fly);
            // With StrengthenRate 0 the attempt fails and the level is unchanged.
            Assert.Equal(1, s.World.Role.Items[0].Level);

            s.Do("click " + St + "imgSlot");
            Assert.Equal("装备79 x1 +1", s.Text("Tips/itemShow/text"));
            Assert.Equal("移除", s.Text("Tips/itemShow/btn/Text"));
            // Removing the equipment empties imgSlot and every material slot, and the need text
            // shows none.
            s.Do("click Tips/itemShow/btn");
            Assert.Equal(0, s.At(St + "imgSlot").childCount);
            Assert.Equal(new[] { "", "", "", "" }, Slots(s));
            Assert.Equal("材料：无", s.Text(St + "Text"));
        }
    }

    [Fact]
    public void StrengthenListsOnlyEnhanceableEquipmentAndRefusesMaxLevel()
    {
        using (var s = new Session())
        {
            s.Do(Open(12));
            s.Do("click " + St + "imgSlot");
            var names = Enumerable.Range(0, 14).Where(i => s.Shown(List + i)).Select(i => s.Text(List + i + "/name"));
            // Only these eight of up to 14 rows are shown, in this order.
            Assert.Equal(new[] { "装备79", "装备80", "装备81", "装备84", "装备85", "装备77", "装备115", "装备116" }, names);
            s.Do("click " + List + "2");
            // Row 2 is listed yet refused when picked, and nothing is placed in imgSlot.
            Assert.Equal("无法强化", s.Fly);
            Assert.Equal(0, s.At(St + "imgSlot").childCount);

            s.Do("click " + St + "imgSlot", "click " + List + "1");
            Assert.Equal(new[] { "物品55", "物品55", "物品55", "物品72" }, Slots(s));
            s.World.StrengthenRate = 100;
            s.Do("click " + St + "btnStrengthen", "click " + St + "btnStrengthen", "click " + St + "btnStrengthen");
            Assert.Equal(5, s.World.Role.Items[1].Level);
            // After three successes the item is at level 5, and all material slots are empty.
            Assert.Equal(new[] { "", "", "", "" }, Slots(s));
            var stdout = System.Console.Out;
            var log = new System.IO.StringWriter();
            // Console output is captured during the redraw so the test can assert that drawing a
            // level-5 item logs no "[Error]".
            System.Console.SetOut(log);
            s.Do("toggle " + Tabs + "12 off", "toggle " + Tabs + "12 on");
            System.Console.SetOut(stdout);
            Assert.DoesNotContain("[Error]", log.ToString());
            Assert.Equal(new[] { "", "", "", "" }, Slots(s));
        }
        using (var s = new Session(w => w.Role.Items.First(i => i.ItemId == 55).Count = 1))
        {
            s.Do(Open(12));
            s.Do("click " + St + "imgSlot", "click " + List + "1");
            // With one item 55 owned, only one slot shows it and item 72 moves up to slot 1, so
            // slots reflect owned materials rather than the full requirement.
            Assert.Equal(new[] { "物品55", "物品72", "", "" }, Slots(s));
        }
    }

    [Fact]
    public void BestiaryShowsNextTierAndClaimsItWhenEnoughKills()
    {
        using (var s = new Session())
        {
            s.Do(Open(2));
            Assert.Equal("中级图鉴", s.Text(Tj + "0/0/monName"));
            // Green text means the kill count meets the need: 120 of 50 here, while 5 of 10 below
            // is red.
            Assert.Equal("<color=green>骷髅战士\n120/50击杀</color>", s.Text(Tj + "0/0/need"));
            Assert.Equal("奖励内容:\n物品431*2000\n物品55*2\n生命上限:40\n物理攻击:2-0", s.Text(Tj + "0/0/reward"));
            Assert.Equal("<color=red>森林野猪\n5/10击杀</color>", s.Text(Tj + "0/2/need"));

            s.Do("click " + Tj + "0/0");
            // Claiming records the tier's kill need under the monster key, here 50, and advances
            // the cell to the next tier with need 100.
            Assert.Equal(50, s.World.Taken["5"]);
            Assert.Equal("高级图鉴", s.Text(Tj + "0/0/monName"));
            Assert.Equal("<color=green>骷髅战士\n120/100击杀</color>", s.Text(Tj + "0/0/need"));

            s.Do("click " + Tj + "0/2");
            // A red cell is refused and records nothing.
            Assert.Equal("击杀数不足", s.Fly);
            Assert.False(s.World.Taken.ContainsKey("9"));
        }
    }

    [Fact]
    public void BestiaryGroupsThreeARowEndsAfterLastTierAndRepeatsRowsPastTheEnd()
    {
        using (var s = new Session(w => w.Kills["6"] = 10))
        {
            s.Do(Open(2));
            Assert.Equal("<color=green>洞穴蝙蝠\n10/10击杀</color>", s.Text(Tj + "0/1/need"));
            Assert.Equal("<color=red>已结束</color>", s.Text(Tj + "1/0/need"));
            Assert.Equal("中级图鉴", s.Text(Tj + "1/0/monName"));
            // Cells are grouped three to a row, and the third row shows only its first cell.
            Assert.Equal(3, s.At(Tj).childCount);
            Assert.True(s.Shown(Tj + "2/0"));
            Assert.False(s.Shown(Tj + "2/1"));
            Assert.False(s.Shown(Tj + "2/2"));
            s.Do("click " + Tj + "1/0", "click " + Tj + "0/1");
            Assert.Equal(50, s.World.Taken["10"]);
            Assert.Equal(10, s.World.Taken["6"]);
            // After a pull, row 3 exists and repeats row 0's content.
            s.Do("pull " + Pages + "tujian/MonList");
            Assert.Equal(s.Text(Tj + "0/1/need"), s.Text(Tj + "3/1/need"));
        }
    }

    [Fact]
    public void AttributeHelpersListNonZeroStatsAndOpenItemDialog()
    {
        using (var s = new Session())
        {
            var a = new Attribute { Hpmax = 100, Atkmax = 5, Critical = 3, AttackRate = 7 };
            // Only non-zero stats are listed. Atkmax 5 with no minimum prints as the range 0-5,
            // and rates print with a percent sign.
            Assert.Equal("生命上限:100\n物理攻击:0-5\n暴击概率:3%\n攻击增幅:7%", extendItemShowCell.GetAttributeText(a));
            Assert.Equal("", extendItemShowCell.GetAttributeText(new Attribute()));

            var prefab = new GameObject("row").AddComponent<Text>().transform;
            prefab.SetParent(s.At("GamePlay"));
            Assert.Equal(new[] { "血量上限:100", "攻击力:0-5", "暴击率:3%" }, Rows(s, c => a.PutAttributeInContentView(c, prefab)));
            // The two content helpers use their own labels. Only the second includes AttackRate.
            Assert.Equal(new[] { "血量上限:100", "攻击力:0-5", "暴击率:3%", "攻击增幅:7%" }, Rows(s, c => a.PutAttributeInContentView2(c, prefab)));
            var elements = new Dictionary<int, Attribute> { { 1, new Attribute { AttackRate = 5 } }, { 2, new Attribute() }, { 3, new Attribute { AttackRate = 9 } }, { 4, new Attribute() } };
            // Element entries with all-zero attributes are skipped, and each shown element has its
            // own colour.
            Assert.Equal(new[] { "<color=#ff4040>火元素攻击:+5</color>", "<color=#c080ff>雷元素攻击:+9</color>" },
                Rows(s, c => extendItemShowCell.PutElementAttributeInContentView(c, prefab, elements)));

            new LogicSer.Item { ItemId = 55, Count = 3 }.OpenDialog();
            Assert.True(s.Shown("Tips/itemShow"));
            Assert.Equal("物品55 x3", s.Text("Tips/itemShow/text"));
        }
    }

    static string[] Rows(Session s, System.Action<Transform> fill)
    {
        // A fresh container per call keeps rows from different helpers apart.
        var content = new GameObject("content").transform;
        content.SetParent(s.At("GamePlay"));
        fill(content);
        var rows = Enumerable.Range(0, content.childCount).Select(content.GetChild).ToList();
        // Each helper leaves an inactive row last. The assertion checks it, and the filter drops
        // it with any other inactive rows.
        Assert.False(rows.Last().gameObject.activeSelf);
        return rows.Where(r => r.gameObject.activeSelf).Select(r => r.GetComponent<Text>().text).ToArray();
    }

    [Fact]
    public void ConfigTablesLoadOnceAndLookUpByIdAndInOrder()
    {
        Assert.Equal("兽人古墓", ConfigManager.GetConfigById<Instance>(1).Name);
        // classDataMap already holds 41 entries right after a single Instance lookup.
        Assert.Equal(41, ConfigManager.classDataMap.Count);
        Assert.Null(ConfigManager.GetConfigById<Instance>(999));
        var sets = ConfigManager.GetConfigList<EquipShow>().Select(e => e.Id);
        // GetConfigList returns rows in id order, keeping the gap between 21 and 29.
        Assert.Equal(Enumerable.Range(1, 21).Concat(new[] { 29, 30 }), sets);
        Assert.Equal(487, ConfigManager.GetGlobalData().TouXiangId);
        // The int extension looks up a config by the id it is called on.
        Assert.Equal("金币", 1.GetConfigById<PlanTable.Item>().Name);
    }
}
