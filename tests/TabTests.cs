/*
 * Drives the tab bar through Session's typed commands and checks which page shows, and which
 * flying message appears when a locked tab refuses.
 */
using Xunit;

public class TabTests
{
    const string Tabs = "GamePlay/pageBg/btnGroup/Viewport/Content/";
    const string Pages = "GamePlay/pageBg/pageContent/";

    [Fact]
    public void TabsSwitchPagesAndLockedTabsRefuse()
    {
        using (var s = new Session())
        {
            // Tab children are named by index, so 3 is 收集, 6 is 多人副本, 12 is 强化 and 13 is 炼体.
            var names = new[] { "福利", "成就", "图鉴", "收集", "任务", "抽奖", "多人副本", "行会", "挖矿", "世界BOSS", "交易所", "转生", "强化", "炼体", "苍穹塔" };
            for (var i = 0; i < names.Length; i++)
            {
                Assert.Equal(names[i], s.Text(Tabs + i + "/Text"));
            }
            Assert.True(s.Shown(Pages + "rewardPage"));
            Assert.True(s.Shown(Tabs + "1/lock"));
            Assert.False(s.Shown(Tabs + "3/lock"));

            s.Do("toggle " + Tabs + "1 on");
            Assert.False(s.Shown(Pages + "achieve"));
            Assert.Equal("等级达到5级后解锁", s.Fly);

            s.Do("toggle " + Tabs + "0 off", "toggle " + Tabs + "12 on");
            Assert.False(s.Shown(Pages + "rewardPage"));
            Assert.True(s.Shown(Pages + "strengthen"));
        }
    }

    [Fact]
    public void LockedTabRefusesUntilLevelRisesAndDiscardedCheckNeverRefuses()
    {
        // The setup runs before the server starts, so the role begins at level 1.
        using (var s = new Session(world => world.Role.Level = 1))
        {
            Assert.True(s.Shown(Tabs + "3/lock"));
            s.Do("toggle " + Tabs + "3 on");
            Assert.False(s.Shown(Pages + "equipCollection"));
            Assert.Equal("等级到达2级后解锁", s.Fly);

            Assert.True(s.Shown(Tabs + "6/lock"));
            // Tab 6 shows its lock, yet the test expects its page to open.
            s.Do("toggle " + Tabs + "6 on");
            Assert.True(s.Shown(Pages + "instancePage"));

            // After the level is raised, the test opens tab 13, clicks btnAwake, then toggles tab
            // 3 off and on before expecting its page.
            s.World.Role.Level = 2;
            s.Do("toggle " + Tabs + "13 on", "click " + Pages + "practice/btnAwake", "toggle " + Tabs + "3 off", "toggle " + Tabs + "3 on");
            Assert.True(s.Shown(Pages + "equipCollection"));
        }
    }
}
