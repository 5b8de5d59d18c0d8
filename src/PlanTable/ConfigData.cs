/*
 * Builds the game's configuration tables in memory. The static constructor takes the map shared
 * with ConfigManager and calls one loader per table. Each loader fills a Dictionary keyed by row
 * Id and registers it under the table's name, so lookups go first by table name, then by Id.
 * GetInstance hands out one lazily created object, while the tables themselves live in the static
 * map.
 */
using System.Collections.Generic;

namespace PlanTable
{
    partial class ConfigData
    {
        /// <summary>
        /// Every loader adds its table here under its table name; a second Add with the same name
        /// throws ArgumentException.
        /// </summary>
        public static Dictionary<string, Dictionary<int, ConfigBase>> classDataMap;

        static ConfigData instance;
        /// <summary>
        /// The first call creates the instance, and every later call returns that same object.
        /// </summary>
        public static ConfigData GetInstance()
        {
            if (instance == null)
            {
                instance = new ConfigData();
            }
            return instance;
        }

        /// <summary>
        /// Runs once, before the first use of any static member. Because classDataMap refers to
        /// ConfigManager's dictionary, the tables added below appear there as well.
        /// </summary>
        static ConfigData()
        {
            classDataMap = ConfigManager.classDataMap;
// The loaders are public, so calling one again after this constructor throws on its duplicate
// table name.
Global();
SystemUnlock();
Magic();
SpecialCombine();
Lottery();
AreaRankReward();
Instance();
Buff();
Question();
EquipStrengthUp();
EquipSuperBuff();
Integral();
Priceshop();
Sign();
Kejin();
Sevenday();
EquipUseLevel();
WorldBossDamageReward();
CodeQuestion();
Task();
EquipSuit();
GroceryStore();
GuildAttackDamageReward();
EquipSlotStrength();
TujianShow();
MagicLevelUp();
LvCnf();
WorldBossWeekReward();
Achieve();
MapInfo();
MonsterBuff();
Saṃsāra();
Reincarnation();
Element();
Make();
Monster();
EquipShow();
EquipSuper();
GameTown();
Item();
Endless();

        }
        public static void Global()
        {
            // The capacity matches the single row, and Id 1 is both the key and the row's Id.
            Dictionary<int, ConfigBase> dic = new Dictionary<int, ConfigBase>(1);
            // The list fields start out empty rather than null.
            dic.Add(1, new Global{
Id=1,RefineNeed="55#5",TouXiangId=487,AreaSucceedReward=new List<string>(),AreaFailReward=new List<string>(),EquipSlotMaterial=431,LotterGoodNeed="200000#1950000#200#1880",LotterNeed="429#434",});
            classDataMap.Add("Global", dic);
        }

        public static void SystemUnlock()
        {
            // The capacity of 17 matches the 17 rows added below.
            Dictionary<int, ConfigBase> dic = new Dictionary<int, ConfigBase>(17);
            // Each row's OpenCross matches the level named in its UnlockDesc; for example, Id 6
            // has 35 in both.
            dic.Add(1, new SystemUnlock{
Id=1,name="新手村",Content="你可以进入新手村购买一些必需品",OpenCross=3,UnlockDesc="等级达到3级后解锁",});
dic.Add(2, new SystemUnlock{
Id=2,name="多人副本",Content="激情在燃烧，多人副本已经开启（前期地图为安全区域）",OpenCross=10,UnlockDesc="等级到达10级后解锁",});
dic.Add(3, new SystemUnlock{
Id=3,name="装备图鉴",Content="该功能在玩法内，可以收集一些装备获得属性。",OpenCross=2,UnlockDesc="等级到达2级后解锁",});
dic.Add(4, new SystemUnlock{
Id=4,name="成就奖励",Content="你已经渐入佳境，开启了解锁成就之旅（玩法内）",OpenCross=5,UnlockDesc="等级达到5级后解锁",});
dic.Add(5, new SystemUnlock{
Id=5,name="任务功能",Content="每日任务可以获得金币和材料，每周任务获得稀有材料（玩法内）",OpenCross=7,UnlockDesc="等级达到7级后解锁",});
dic.Add(6, new SystemUnlock{
Id=6,name="金币抽奖",Content="你可以把获取到的金币用于抽奖，这个完全看人品，请量力而行。",OpenCross=35,UnlockDesc="等级达到35级后解锁",});
dic.Add(7, new SystemUnlock{
Id=7,name="元宝抽奖",Content="元宝抽奖可以获得更好的装备和材料，助力你快人一步。",OpenCross=42,UnlockDesc="等级达到42级后解锁",});
dic.Add(8, new SystemUnlock{
Id=8,name="装备栏强化",Content="盟重土城的铁匠铺可以强化装备栏属性（换装不消失）快去看看吧",OpenCross=30,UnlockDesc="等级达到30级后解锁",});
// Some rows, such as this one and Id 10, have an empty Content.
dic.Add(9, new SystemUnlock{
Id=9,name="聊天",Content="",OpenCross=10,UnlockDesc="等级达到10级后解锁",});
dic.Add(10, new SystemUnlock{
Id=10,name="拆解",Content="",OpenCross=6,UnlockDesc="等级达到6级后解锁",});
dic.Add(11, new SystemUnlock{
Id=11,name="一键合成",Content="装备可以一键合成（确保低级图鉴已经完成再使用）",OpenCross=40,UnlockDesc="等级达到40级后解锁",});
dic.Add(12, new SystemUnlock{
Id=12,name="工会",Content="解锁工会",OpenCross=35,UnlockDesc="等级达到35级后解锁",});
dic.Add(13, new SystemUnlock{
Id=13,name="炼体",Content="通过不断修炼增强自身的血量体质和防御体质，甚至还有经验增幅哟",OpenCross=30,UnlockDesc="等级达到30级后解锁",});
dic.Add(14, new SystemUnlock{
Id=14,name="首饰盒",Content="收纳不同种类的神兵和特戒，为接下来的战斗增添异彩",OpenCross=50,UnlockDesc="等级达到50级后解锁",});
dic.Add(15, new SystemUnlock{
Id=15,name="爬塔",Content="每天爬塔验证自己的实力，争当全服最靓的仔",OpenCross=35,UnlockDesc="等级达到35级后解锁",});
dic.Add(16, new SystemUnlock{
Id=16,name="世界BOSS",Content="每日都可以参加击杀世界BOSS，快来做周排行王者吧",OpenCross=45,UnlockDesc="等级达到45级后解锁",});
dic.Add(17, new SystemUnlock{
Id=17,name="交易所",Content="自由交易",OpenCross=45,UnlockDesc="等级达到45级后解锁",});
            classDataMap.Add("SystemUnlock", dic);
        }
    }
}
