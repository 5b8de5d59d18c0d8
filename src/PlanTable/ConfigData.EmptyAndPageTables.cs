/*
 * Fills the shared table map with config tables, each keyed by row Id and added under its row
 * type's name. Some tables are registered empty through RegisterEmpty; the others are built from
 * fixed literal rows. The filled tables point at each other by id: TujianShow's MonName holds
 * Monster ids, and the "itemId#count" texts in TujianShow, Saṃsāra and EquipStrengthUp name items
 * 55, 72 and 431, all of which are rows in Item. Every method ends with Dictionary.Add on the map,
 * which throws when the name is already a key, so each method can run only once against a given
 * map.
 */
using System.Collections.Generic;

namespace PlanTable
{
    partial class ConfigData
    {
        // No script reads these tables yet, so they are registered with no rows, the same way as
        // EquipUseLevel: a lookup finds an empty table instead of a missing key.
        static void RegisterEmpty(string name)
        {
            // Capacity 0 only means no buckets are allocated up front. The table is still an
            // ordinary dictionary and would grow if rows were added, so callers see a present
            // table with no rows.
            var configList = new Dictionary<int, ConfigBase>(0);
            // Add is used, not the indexer, so registering a name that is already present throws
            // ArgumentException instead of quietly replacing the table stored there.
            classDataMap.Add(name, configList);
        }

        /// <summary>
        /// Each wrapper registers one name and does nothing else. ConfigManager looks tables up by
        /// typeof(T).Name, so the string passed must match the row class name character for
        /// character.
        /// </summary>
        public static void Magic()
        {
            RegisterEmpty("Magic");
        }

        public static void SpecialCombine()
        {
            // Like every wrapper, this one throws if called twice, because its name is then
            // already a key in the map.
            RegisterEmpty("SpecialCombine");
        }

        public static void Lottery()
        {
            RegisterEmpty("Lottery");
        }

        public static void AreaRankReward()
        {
            RegisterEmpty("AreaRankReward");
        }

        public static void Buff()
        {
            RegisterEmpty("Buff");
        }

        public static void Question()
        {
            RegisterEmpty("Question");
        }

        public static void EquipSuperBuff()
        {
            RegisterEmpty("EquipSuperBuff");
        }

        public static void Integral()
        {
            RegisterEmpty("Integral");
        }

        /// <summary>
        /// Keys compare case-sensitively with the default string comparer, so a row class spelt
        /// PriceShop would not find the table registered here as "Priceshop".
        /// </summary>
        public static void Priceshop()
        {
            RegisterEmpty("Priceshop");
        }

        public static void Sign()
        {
            RegisterEmpty("Sign");
        }

        /// <summary>
        /// This is a static method named Task inside ConfigData, not a reference to the threading
        /// type; the file imports only System.Collections.Generic, so no name clash arises.
        /// </summary>
        public static void Task()
        {
            RegisterEmpty("Task");
        }

        public static void EquipSuit()
        {
            RegisterEmpty("EquipSuit");
        }

        public static void GroceryStore()
        {
            RegisterEmpty("GroceryStore");
        }

        public static void EquipSlotStrength()
        {
            RegisterEmpty("EquipSlotStrength");
        }

        public static void MagicLevelUp()
        {
            RegisterEmpty("MagicLevelUp");
        }

        /// <summary>
        /// The key keeps this spelling as it stands; a row class meant to read this table has to
        /// use exactly the same name.
        /// </summary>
        public static void LvCnf()
        {
            RegisterEmpty("LvCnf");
        }

        public static void Achieve()
        {
            RegisterEmpty("Achieve");
        }

        public static void MapInfo()
        {
            RegisterEmpty("MapInfo");
        }

        public static void MonsterBuff()
        {
            RegisterEmpty("MonsterBuff");
        }

        public static void Reincarnation()
        {
            RegisterEmpty("Reincarnation");
        }

        public static void Make()
        {
            RegisterEmpty("Make");
        }

        public static void EquipSuper()
        {
            RegisterEmpty("EquipSuper");
        }

        public static void GameTown()
        {
            RegisterEmpty("GameTown");
        }

        public static void Endless()
        {
            RegisterEmpty("Endless");
        }

        /// <summary>
        /// One row for every item id that the other tables name. Names are placeholders where the
        /// real name is unknown; item 1 is gold and 487 is the token handed in to sign up for a
        /// siege. Kind is the LogicSer.EquipType value: 0 to 11 for equipment, 13 for a plain item.
        /// StdMode is 0 for plain items; rings use 22, and 38 marks the one ring that cannot be
        /// enhanced.
        /// </summary>
        public static void Item()
        {
            // The capacity of 216 equals the number of Add calls below, so the dictionary does not
            // resize while filling. Adding a row beyond that count still works; it only triggers a
            // resize.
            Dictionary<int, ConfigBase> dic = new Dictionary<int, ConfigBase>(216);
            // Ids are sparse (1, 2, 9, 15, ...). GetConfigById for an id that falls between them,
            // such as 3, finds no row and returns null.
            dic.Add(1, new Item{Id=1,Name="金币",Star=2,StdMode=0,Kind=13,});
            // Plain items all carry StdMode 0 and Kind 13, and their Name is a fixed prefix
            // followed by the Id. Star ranges from 1 to 5 across the table.
            dic.Add(2, new Item{Id=2,Name="物品2",Star=3,StdMode=0,Kind=13,});
            dic.Add(9, new Item{Id=9,Name="物品9",Star=5,StdMode=0,Kind=13,});
            dic.Add(15, new Item{Id=15,Name="物品15",Star=1,StdMode=0,Kind=13,});
            dic.Add(21, new Item{Id=21,Name="物品21",Star=2,StdMode=0,Kind=13,});
            dic.Add(22, new Item{Id=22,Name="物品22",Star=3,StdMode=0,Kind=13,});
            dic.Add(23, new Item{Id=23,Name="物品23",Star=4,StdMode=0,Kind=13,});
            dic.Add(24, new Item{Id=24,Name="物品24",Star=5,StdMode=0,Kind=13,});
            dic.Add(25, new Item{Id=25,Name="物品25",Star=1,StdMode=0,Kind=13,});
            dic.Add(26, new Item{Id=26,Name="物品26",Star=2,StdMode=0,Kind=13,});
            dic.Add(27, new Item{Id=27,Name="物品27",Star=3,StdMode=0,Kind=13,});
            dic.Add(44, new Item{Id=44,Name="物品44",Star=5,StdMode=0,Kind=13,});
            dic.Add(45, new Item{Id=45,Name="物品45",Star=1,StdMode=0,Kind=13,});
            dic.Add(50, new Item{Id=50,Name="物品50",Star=1,StdMode=0,Kind=13,});
            dic.Add(51, new Item{Id=51,Name="物品51",Star=2,StdMode=0,Kind=13,});
            dic.Add(52, new Item{Id=52,Name="物品52",Star=3,StdMode=0,Kind=13,});
            dic.Add(53, new Item{Id=53,Name="物品53",Star=4,StdMode=0,Kind=13,});
            dic.Add(54, new Item{Id=54,Name="物品54",Star=5,StdMode=0,Kind=13,});
            dic.Add(55, new Item{Id=55,Name="物品55",Star=1,StdMode=0,Kind=13,});
            dic.Add(72, new Item{Id=72,Name="物品72",Star=3,StdMode=0,Kind=13,});
            dic.Add(75, new Item{Id=75,Name="物品75",Star=1,StdMode=0,Kind=13,});
            // Equipment rows follow one mapping: StdMode is Kind + 10. Here Kind 10 pairs with
            // StdMode 20. The exception is Kind 5, which uses StdMode 22 or 38 instead of 15, and
            // no row uses StdMode 15.
            dic.Add(77, new Item{Id=77,Name="装备77",Star=3,StdMode=20,Kind=10,});
            dic.Add(78, new Item{Id=78,Name="装备78",Star=4,StdMode=21,Kind=11,});
            // From 79 to 101 the ids step by one and Kind cycles 0 to 11 and then starts over at
            // 0. Kind 0 pairs with StdMode 10.
            dic.Add(79, new Item{Id=79,Name="装备79",Star=5,StdMode=10,Kind=0,});
            dic.Add(80, new Item{Id=80,Name="装备80",Star=1,StdMode=11,Kind=1,});
            dic.Add(81, new Item{Id=81,Name="装备81",Star=2,StdMode=12,Kind=2,});
            dic.Add(82, new Item{Id=82,Name="装备82",Star=3,StdMode=13,Kind=3,});
            dic.Add(83, new Item{Id=83,Name="装备83",Star=4,StdMode=14,Kind=4,});
            // This row is the Kind 5 exception: the Kind + 10 rule would give StdMode 15, but it
            // carries 22.
            dic.Add(84, new Item{Id=84,Name="装备84",Star=5,StdMode=22,Kind=5,});
            dic.Add(85, new Item{Id=85,Name="装备85",Star=1,StdMode=16,Kind=6,});
            dic.Add(86, new Item{Id=86,Name="装备86",Star=2,StdMode=17,Kind=7,});
            dic.Add(87, new Item{Id=87,Name="装备87",Star=3,StdMode=18,Kind=8,});
            dic.Add(88, new Item{Id=88,Name="装备88",Star=4,StdMode=19,Kind=9,});
            dic.Add(89, new Item{Id=89,Name="装备89",Star=5,StdMode=20,Kind=10,});
            dic.Add(90, new Item{Id=90,Name="装备90",Star=1,StdMode=21,Kind=11,});
            dic.Add(91, new Item{Id=91,Name="装备91",Star=2,StdMode=10,Kind=0,});
            dic.Add(92, new Item{Id=92,Name="装备92",Star=3,StdMode=11,Kind=1,});
            dic.Add(93, new Item{Id=93,Name="装备93",Star=4,StdMode=12,Kind=2,});
            dic.Add(94, new Item{Id=94,Name="装备94",Star=5,StdMode=13,Kind=3,});
            dic.Add(95, new Item{Id=95,Name="装备95",Star=1,StdMode=14,Kind=4,});
            dic.Add(96, new Item{Id=96,Name="装备96",Star=2,StdMode=22,Kind=5,});
            dic.Add(97, new Item{Id=97,Name="装备97",Star=3,StdMode=16,Kind=6,});
            dic.Add(98, new Item{Id=98,Name="装备98",Star=4,StdMode=17,Kind=7,});
            dic.Add(99, new Item{Id=99,Name="装备99",Star=5,StdMode=18,Kind=8,});
            dic.Add(100, new Item{Id=100,Name="装备100",Star=1,StdMode=19,Kind=9,});
            dic.Add(101, new Item{Id=101,Name="装备101",Star=2,StdMode=20,Kind=10,});
            dic.Add(105, new Item{Id=105,Name="物品105",Star=1,StdMode=0,Kind=13,});
            dic.Add(106, new Item{Id=106,Name="物品106",Star=2,StdMode=0,Kind=13,});
            dic.Add(107, new Item{Id=107,Name="物品107",Star=3,StdMode=0,Kind=13,});
            dic.Add(108, new Item{Id=108,Name="物品108",Star=4,StdMode=0,Kind=13,});
            dic.Add(109, new Item{Id=109,Name="物品109",Star=5,StdMode=0,Kind=13,});
            dic.Add(114, new Item{Id=114,Name="物品114",Star=5,StdMode=0,Kind=13,});
            // From 115 to 168 the same Kind cycle repeats with consecutive ids. No row in the
            // table uses Kind 12, so between equipment (0 to 11) and plain items (13) that value
            // is never filled.
            dic.Add(115, new Item{Id=115,Name="装备115",Star=1,StdMode=10,Kind=0,});
            dic.Add(116, new Item{Id=116,Name="装备116",Star=2,StdMode=11,Kind=1,});
            dic.Add(117, new Item{Id=117,Name="装备117",Star=3,StdMode=12,Kind=2,});
            dic.Add(118, new Item{Id=118,Name="装备118",Star=4,StdMode=13,Kind=3,});
            dic.Add(119, new Item{Id=119,Name="装备119",Star=5,StdMode=14,Kind=4,});
            dic.Add(120, new Item{Id=120,Name="装备120",Star=1,StdMode=22,Kind=5,});
            dic.Add(121, new Item{Id=121,Name="装备121",Star=2,StdMode=16,Kind=6,});
            dic.Add(122, new Item{Id=122,Name="装备122",Star=3,StdMode=17,Kind=7,});
            dic.Add(123, new Item{Id=123,Name="装备123",Star=4,StdMode=18,Kind=8,});
            dic.Add(124, new Item{Id=124,Name="装备124",Star=5,StdMode=19,Kind=9,});
            dic.Add(125, new Item{Id=125,Name="装备125",Star=1,StdMode=20,Kind=10,});
            dic.Add(126, new Item{Id=126,Name="装备126",Star=2,StdMode=21,Kind=11,});
            dic.Add(127, new Item{Id=127,Name="装备127",Star=3,StdMode=10,Kind=0,});
            dic.Add(128, new Item{Id=128,Name="装备128",Star=4,StdMode=11,Kind=1,});
            dic.Add(129, new Item{Id=129,Name="装备129",Star=5,StdMode=12,Kind=2,});
            dic.Add(130, new Item{Id=130,Name="装备130",Star=1,StdMode=13,Kind=3,});
            dic.Add(131, new Item{Id=131,Name="装备131",Star=2,StdMode=14,Kind=4,});
            dic.Add(132, new Item{Id=132,Name="装备132",Star=3,StdMode=22,Kind=5,});
            dic.Add(133, new Item{Id=133,Name="装备133",Star=4,StdMode=16,Kind=6,});
            dic.Add(134, new Item{Id=134,Name="装备134",Star=5,StdMode=17,Kind=7,});
            dic.Add(135, new Item{Id=135,Name="装备135",Star=1,StdMode=18,Kind=8,});
            dic.Add(136, new Item{Id=136,Name="装备136",Star=2,StdMode=19,Kind=9,});
            dic.Add(137, new Item{Id=137,Name="装备137",Star=3,StdMode=20,Kind=10,});
            dic.Add(138, new Item{Id=138,Name="装备138",Star=4,StdMode=21,Kind=11,});
            dic.Add(139, new Item{Id=139,Name="装备139",Star=5,StdMode=10,Kind=0,});
            dic.Add(140, new Item{Id=140,Name="装备140",Star=1,StdMode=11,Kind=1,});
            dic.Add(141, new Item{Id=141,Name="装备141",Star=2,StdMode=12,Kind=2,});
            dic.Add(142, new Item{Id=142,Name="装备142",Star=3,StdMode=13,Kind=3,});
            dic.Add(143, new Item{Id=143,Name="装备143",Star=4,StdMode=14,Kind=4,});
            dic.Add(144, new Item{Id=144,Name="装备144",Star=5,StdMode=22,Kind=5,});
            dic.Add(145, new Item{Id=145,Name="装备145",Star=1,StdMode=16,Kind=6,});
            dic.Add(146, new Item{Id=146,Name="装备146",Star=2,StdMode=17,Kind=7,});
            dic.Add(147, new Item{Id=147,Name="装备147",Star=3,StdMode=18,Kind=8,});
            dic.Add(148, new Item{Id=148,Name="装备148",Star=4,StdMode=19,Kind=9,});
            dic.Add(149, new Item{Id=149,Name="装备149",Star=5,StdMode=20,Kind=10,});
            dic.Add(150, new Item{Id=150,Name="装备150",Star=1,StdMode=21,Kind=11,});
            dic.Add(151, new Item{Id=151,Name="装备151",Star=2,StdMode=10,Kind=0,});
            dic.Add(152, new Item{Id=152,Name="装备152",Star=3,StdMode=11,Kind=1,});
            dic.Add(153, new Item{Id=153,Name="装备153",Star=4,StdMode=12,Kind=2,});
            dic.Add(154, new Item{Id=154,Name="装备154",Star=5,StdMode=13,Kind=3,});
            dic.Add(155, new Item{Id=155,Name="装备155",Star=1,StdMode=14,Kind=4,});
            dic.Add(156, new Item{Id=156,Name="装备156",Star=2,StdMode=22,Kind=5,});
            dic.Add(157, new Item{Id=157,Name="装备157",Star=3,StdMode=16,Kind=6,});
            dic.Add(158, new Item{Id=158,Name="装备158",Star=4,StdMode=17,Kind=7,});
            dic.Add(159, new Item{Id=159,Name="装备159",Star=5,StdMode=18,Kind=8,});
            dic.Add(160, new Item{Id=160,Name="装备160",Star=1,StdMode=19,Kind=9,});
            dic.Add(161, new Item{Id=161,Name="装备161",Star=2,StdMode=20,Kind=10,});
            dic.Add(162, new Item{Id=162,Name="装备162",Star=3,StdMode=21,Kind=11,});
            dic.Add(163, new Item{Id=163,Name="装备163",Star=4,StdMode=10,Kind=0,});
            dic.Add(164, new Item{Id=164,Name="装备164",Star=5,StdMode=11,Kind=1,});
            dic.Add(165, new Item{Id=165,Name="装备165",Star=1,StdMode=12,Kind=2,});
            dic.Add(166, new Item{Id=166,Name="装备166",Star=2,StdMode=13,Kind=3,});
            dic.Add(167, new Item{Id=167,Name="装备167",Star=3,StdMode=14,Kind=4,});
            dic.Add(168, new Item{Id=168,Name="装备168",Star=4,StdMode=22,Kind=5,});
            // From here on the equipment ids leave gaps (185, 187, 203, ...). Walking ids by
            // counting up therefore meets many nulls; GetConfigList enumerates the stored rows
            // instead.
            dic.Add(185, new Item{Id=185,Name="装备185",Star=1,StdMode=21,Kind=11,});
            dic.Add(187, new Item{Id=187,Name="装备187",Star=3,StdMode=18,Kind=8,});
            dic.Add(203, new Item{Id=203,Name="装备203",Star=4,StdMode=10,Kind=0,});
            dic.Add(205, new Item{Id=205,Name="装备205",Star=1,StdMode=19,Kind=9,});
            dic.Add(221, new Item{Id=221,Name="装备221",Star=2,StdMode=11,Kind=1,});
            dic.Add(223, new Item{Id=223,Name="装备223",Star=4,StdMode=20,Kind=10,});
            dic.Add(240, new Item{Id=240,Name="装备240",Star=1,StdMode=12,Kind=2,});
            dic.Add(242, new Item{Id=242,Name="装备242",Star=3,StdMode=21,Kind=11,});
            dic.Add(259, new Item{Id=259,Name="装备259",Star=5,StdMode=13,Kind=3,});
            dic.Add(261, new Item{Id=261,Name="装备261",Star=2,StdMode=10,Kind=0,});
            dic.Add(277, new Item{Id=277,Name="装备277",Star=3,StdMode=14,Kind=4,});
            dic.Add(279, new Item{Id=279,Name="装备279",Star=5,StdMode=11,Kind=1,});
            dic.Add(295, new Item{Id=295,Name="装备295",Star=1,StdMode=22,Kind=5,});
            dic.Add(297, new Item{Id=297,Name="装备297",Star=3,StdMode=12,Kind=2,});
            dic.Add(313, new Item{Id=313,Name="装备313",Star=4,StdMode=16,Kind=6,});
            dic.Add(315, new Item{Id=315,Name="装备315",Star=1,StdMode=13,Kind=3,});
            dic.Add(331, new Item{Id=331,Name="装备331",Star=2,StdMode=17,Kind=7,});
            dic.Add(333, new Item{Id=333,Name="装备333",Star=4,StdMode=14,Kind=4,});
            dic.Add(349, new Item{Id=349,Name="装备349",Star=5,StdMode=16,Kind=6,});
            dic.Add(353, new Item{Id=353,Name="装备353",Star=4,StdMode=17,Kind=7,});
            dic.Add(357, new Item{Id=357,Name="装备357",Star=3,StdMode=18,Kind=8,});
            dic.Add(361, new Item{Id=361,Name="装备361",Star=2,StdMode=19,Kind=9,});
            dic.Add(365, new Item{Id=365,Name="装备365",Star=1,StdMode=20,Kind=10,});
            dic.Add(369, new Item{Id=369,Name="装备369",Star=5,StdMode=21,Kind=11,});
            dic.Add(373, new Item{Id=373,Name="装备373",Star=4,StdMode=10,Kind=0,});
            dic.Add(377, new Item{Id=377,Name="装备377",Star=3,StdMode=11,Kind=1,});
            dic.Add(381, new Item{Id=381,Name="装备381",Star=2,StdMode=12,Kind=2,});
            dic.Add(387, new Item{Id=387,Name="装备387",Star=3,StdMode=13,Kind=3,});
            dic.Add(393, new Item{Id=393,Name="装备393",Star=4,StdMode=14,Kind=4,});
            dic.Add(399, new Item{Id=399,Name="装备399",Star=5,StdMode=22,Kind=5,});
            dic.Add(405, new Item{Id=405,Name="装备405",Star=1,StdMode=16,Kind=6,});
            dic.Add(411, new Item{Id=411,Name="装备411",Star=2,StdMode=17,Kind=7,});
            dic.Add(417, new Item{Id=417,Name="装备417",Star=3,StdMode=18,Kind=8,});
            dic.Add(423, new Item{Id=423,Name="装备423",Star=4,StdMode=19,Kind=9,});
            // Plain items resume from 429. Ids such as 433 and 435 are skipped, so they have no
            // row.
            dic.Add(429, new Item{Id=429,Name="物品429",Star=5,StdMode=0,Kind=13,});
            dic.Add(430, new Item{Id=430,Name="物品430",Star=1,StdMode=0,Kind=13,});
            dic.Add(431, new Item{Id=431,Name="物品431",Star=2,StdMode=0,Kind=13,});
            dic.Add(432, new Item{Id=432,Name="物品432",Star=3,StdMode=0,Kind=13,});
            dic.Add(434, new Item{Id=434,Name="物品434",Star=5,StdMode=0,Kind=13,});
            dic.Add(438, new Item{Id=438,Name="物品438",Star=4,StdMode=0,Kind=13,});
            dic.Add(440, new Item{Id=440,Name="物品440",Star=1,StdMode=0,Kind=13,});
            dic.Add(442, new Item{Id=442,Name="物品442",Star=3,StdMode=0,Kind=13,});
            dic.Add(444, new Item{Id=444,Name="物品444",Star=5,StdMode=0,Kind=13,});
            // Apart from its name, this row matches every other plain item: Kind 13 and StdMode 0.
            // The same holds for item 1.
            dic.Add(487, new Item{Id=487,Name="头像",Star=3,StdMode=0,Kind=13,});
            dic.Add(488, new Item{Id=488,Name="物品488",Star=4,StdMode=0,Kind=13,});
            dic.Add(489, new Item{Id=489,Name="装备489",Star=5,StdMode=12,Kind=2,});
            dic.Add(505, new Item{Id=505,Name="装备505",Star=1,StdMode=13,Kind=3,});
            dic.Add(521, new Item{Id=521,Name="装备521",Star=2,StdMode=14,Kind=4,});
            dic.Add(540, new Item{Id=540,Name="装备540",Star=1,StdMode=22,Kind=5,});
            dic.Add(556, new Item{Id=556,Name="装备556",Star=2,StdMode=12,Kind=2,});
            dic.Add(572, new Item{Id=572,Name="装备572",Star=3,StdMode=21,Kind=11,});
            dic.Add(588, new Item{Id=588,Name="装备588",Star=4,StdMode=16,Kind=6,});
            dic.Add(604, new Item{Id=604,Name="装备604",Star=5,StdMode=13,Kind=3,});
            dic.Add(620, new Item{Id=620,Name="装备620",Star=1,StdMode=10,Kind=0,});
            dic.Add(636, new Item{Id=636,Name="装备636",Star=2,StdMode=17,Kind=7,});
            dic.Add(652, new Item{Id=652,Name="装备652",Star=3,StdMode=14,Kind=4,});
            dic.Add(668, new Item{Id=668,Name="装备668",Star=4,StdMode=11,Kind=1,});
            dic.Add(684, new Item{Id=684,Name="装备684",Star=5,StdMode=18,Kind=8,});
            dic.Add(700, new Item{Id=700,Name="装备700",Star=1,StdMode=22,Kind=5,});
            dic.Add(716, new Item{Id=716,Name="装备716",Star=2,StdMode=12,Kind=2,});
            dic.Add(732, new Item{Id=732,Name="装备732",Star=3,StdMode=19,Kind=9,});
            dic.Add(748, new Item{Id=748,Name="装备748",Star=4,StdMode=16,Kind=6,});
            dic.Add(764, new Item{Id=764,Name="装备764",Star=5,StdMode=13,Kind=3,});
            dic.Add(780, new Item{Id=780,Name="装备780",Star=1,StdMode=20,Kind=10,});
            dic.Add(796, new Item{Id=796,Name="装备796",Star=2,StdMode=17,Kind=7,});
            dic.Add(812, new Item{Id=812,Name="装备812",Star=3,StdMode=14,Kind=4,});
            dic.Add(828, new Item{Id=828,Name="装备828",Star=4,StdMode=21,Kind=11,});
            dic.Add(844, new Item{Id=844,Name="装备844",Star=5,StdMode=18,Kind=8,});
            dic.Add(860, new Item{Id=860,Name="装备860",Star=1,StdMode=22,Kind=5,});
            dic.Add(876, new Item{Id=876,Name="装备876",Star=2,StdMode=10,Kind=0,});
            dic.Add(892, new Item{Id=892,Name="装备892",Star=3,StdMode=19,Kind=9,});
            dic.Add(908, new Item{Id=908,Name="装备908",Star=4,StdMode=16,Kind=6,});
            dic.Add(924, new Item{Id=924,Name="装备924",Star=5,StdMode=11,Kind=1,});
            dic.Add(940, new Item{Id=940,Name="装备940",Star=1,StdMode=20,Kind=10,});
            dic.Add(956, new Item{Id=956,Name="装备956",Star=2,StdMode=17,Kind=7,});
            // Ids 988 to 1001 are a run of plain items with Kind 13 and StdMode 0. Among them, 997
            // to 999 have no row.
            dic.Add(988, new Item{Id=988,Name="物品988",Star=4,StdMode=0,Kind=13,});
            dic.Add(993, new Item{Id=993,Name="物品993",Star=4,StdMode=0,Kind=13,});
            dic.Add(995, new Item{Id=995,Name="物品995",Star=1,StdMode=0,Kind=13,});
            dic.Add(996, new Item{Id=996,Name="物品996",Star=2,StdMode=0,Kind=13,});
            dic.Add(1000, new Item{Id=1000,Name="物品1000",Star=1,StdMode=0,Kind=13,});
            dic.Add(1001, new Item{Id=1001,Name="物品1001",Star=2,StdMode=0,Kind=13,});
            dic.Add(1002, new Item{Id=1002,Name="装备1002",Star=3,StdMode=18,Kind=8,});
            dic.Add(1018, new Item{Id=1018,Name="装备1018",Star=4,StdMode=22,Kind=5,});
            dic.Add(1034, new Item{Id=1034,Name="装备1034",Star=5,StdMode=19,Kind=9,});
            dic.Add(1050, new Item{Id=1050,Name="装备1050",Star=1,StdMode=16,Kind=6,});
            dic.Add(1066, new Item{Id=1066,Name="装备1066",Star=2,StdMode=20,Kind=10,});
            dic.Add(1082, new Item{Id=1082,Name="装备1082",Star=3,StdMode=17,Kind=7,});
            dic.Add(1098, new Item{Id=1098,Name="装备1098",Star=4,StdMode=21,Kind=11,});
            dic.Add(1114, new Item{Id=1114,Name="装备1114",Star=5,StdMode=18,Kind=8,});
            dic.Add(1130, new Item{Id=1130,Name="装备1130",Star=1,StdMode=10,Kind=0,});
            dic.Add(1146, new Item{Id=1146,Name="装备1146",Star=2,StdMode=19,Kind=9,});
            dic.Add(1162, new Item{Id=1162,Name="装备1162",Star=3,StdMode=11,Kind=1,});
            dic.Add(1178, new Item{Id=1178,Name="装备1178",Star=4,StdMode=20,Kind=10,});
            dic.Add(1194, new Item{Id=1194,Name="装备1194",Star=5,StdMode=12,Kind=2,});
            dic.Add(1210, new Item{Id=1210,Name="装备1210",Star=1,StdMode=21,Kind=11,});
            dic.Add(1226, new Item{Id=1226,Name="装备1226",Star=2,StdMode=13,Kind=3,});
            dic.Add(1242, new Item{Id=1242,Name="装备1242",Star=3,StdMode=10,Kind=0,});
            dic.Add(1258, new Item{Id=1258,Name="装备1258",Star=4,StdMode=14,Kind=4,});
            dic.Add(1274, new Item{Id=1274,Name="装备1274",Star=5,StdMode=11,Kind=1,});
            dic.Add(1290, new Item{Id=1290,Name="物品1290",Star=1,StdMode=0,Kind=13,});
            dic.Add(1291, new Item{Id=1291,Name="物品1291",Star=2,StdMode=0,Kind=13,});
            // This is the only row with StdMode 38. It keeps Kind 5, so grouping by Kind puts it
            // with the other Kind 5 rows; only StdMode sets it apart.
            dic.Add(1293, new Item{Id=1293,Name="装备1293",Star=4,StdMode=38,Kind=5,});
            dic.Add(1294, new Item{Id=1294,Name="装备1294",Star=5,StdMode=16,Kind=6,});
            dic.Add(1295, new Item{Id=1295,Name="装备1295",Star=1,StdMode=17,Kind=7,});
            dic.Add(1296, new Item{Id=1296,Name="装备1296",Star=2,StdMode=18,Kind=8,});
            dic.Add(1297, new Item{Id=1297,Name="装备1297",Star=3,StdMode=19,Kind=9,});
            dic.Add(1298, new Item{Id=1298,Name="装备1298",Star=4,StdMode=20,Kind=10,});
            // Ids 1299 to 1328 are plain items again. The table ends at 1328, so any larger id has
            // no row.
            dic.Add(1299, new Item{Id=1299,Name="物品1299",Star=5,StdMode=0,Kind=13,});
            dic.Add(1327, new Item{Id=1327,Name="物品1327",Star=3,StdMode=0,Kind=13,});
            dic.Add(1328, new Item{Id=1328,Name="物品1328",Star=4,StdMode=0,Kind=13,});
            // The table is registered only after every row is in. If a repeated Id makes a dic.Add
            // above throw, this line is never reached and no Item table is added.
            classDataMap.Add("Item", dic);
        }

        /// <summary>
        /// Seven monsters; the bestiary shows them three to a row. It strips trailing digits from
        /// the name, so "洞穴蝙蝠2" shows as "洞穴蝙蝠".
        /// </summary>
        public static void Monster()
        {
            // The capacity of 7 matches the rows: ids 5, 6, 9, 10, 11, 12 and 15. TujianShow names
            // each of these through MonName.
            Dictionary<int, ConfigBase> dic = new Dictionary<int, ConfigBase>(7);
            dic.Add(5, new Monster{Id=5,Name="骷髅战士",});
            // The stored Name keeps its trailing digit, so GetConfigById returns it with the 2.
            // Any stripping happens where the name is shown, not in this table.
            dic.Add(6, new Monster{Id=6,Name="洞穴蝙蝠2",});
            dic.Add(9, new Monster{Id=9,Name="森林野猪",});
            dic.Add(10, new Monster{Id=10,Name="沼泽毒蛛3",});
            dic.Add(11, new Monster{Id=11,Name="石像守卫",});
            dic.Add(12, new Monster{Id=12,Name="暗影法师",});
            dic.Add(15, new Monster{Id=15,Name="赤焰魔王",});
            classDataMap.Add("Monster", dic);
        }

        /// <summary>
        /// Bestiary reward tiers. MonName is the monster's Id as a string; the tiers of one monster
        /// are consecutive rows with RewardNeed rising. Reward holds "itemId#count" pairs and
        /// RewardAttribute holds "attrId#value" pairs, which may be empty.
        /// </summary>
        public static void TujianShow()
        {
            // The capacity of 18 equals the row count: seven monsters, four with three tiers and
            // three with two (4 × 3 + 3 × 2 = 18).
            Dictionary<int, ConfigBase> dic = new Dictionary<int, ConfigBase>(18);
            // Monster 5 has three tiers at RewardNeed 10, 50 and 100. The 431 count grows 1000,
            // 2000, 3000, and attribute 1 grows 20, 40, 60 in step with the tier number.
            dic.Add(1, new TujianShow{Id=1,MonName="5",ShowName="初级图鉴",RewardNeed=10,
                Reward=new List<string>{"431#1000",},RewardAttribute=new List<string>{"1#20",},});
            dic.Add(2, new TujianShow{Id=2,MonName="5",ShowName="中级图鉴",RewardNeed=50,
                Reward=new List<string>{"431#2000","55#2",},RewardAttribute=new List<string>{"1#40","3#2",},});
            dic.Add(3, new TujianShow{Id=3,MonName="5",ShowName="高级图鉴",RewardNeed=100,
                Reward=new List<string>{"431#3000","55#4",},RewardAttribute=new List<string>{"1#60","3#3",},});
            // Monster 6 has only two tiers. Its first tier grants no attribute, stored as an empty
            // list rather than null, so a loop over RewardAttribute simply runs zero times.
            dic.Add(4, new TujianShow{Id=4,MonName="6",ShowName="初级图鉴",RewardNeed=10,
                Reward=new List<string>{"431#2000",},RewardAttribute=new List<string>{},});
            dic.Add(5, new TujianShow{Id=5,MonName="6",ShowName="中级图鉴",RewardNeed=50,
                Reward=new List<string>{"431#4000","55#2",},RewardAttribute=new List<string>{"2#80","5#2",},});
            // The 431 amount is the monster's position in table order × 1000 × tier. Monster 9
            // comes third, so it pays 3000, 6000 and 9000; monster 15 comes seventh, so it pays
            // 7000, 14000 and 21000.
            dic.Add(6, new TujianShow{Id=6,MonName="9",ShowName="初级图鉴",RewardNeed=10,
                Reward=new List<string>{"431#3000",},RewardAttribute=new List<string>{"3#3",},});
            // The middle and top tiers add 2 and 4 of item 55 and a second attribute valued 2 and
            // 3. Here that is 6#2, which becomes 6#3 in the next row.
            dic.Add(7, new TujianShow{Id=7,MonName="9",ShowName="中级图鉴",RewardNeed=50,
                Reward=new List<string>{"431#6000","55#2",},RewardAttribute=new List<string>{"3#6","6#2",},});
            dic.Add(8, new TujianShow{Id=8,MonName="9",ShowName="高级图鉴",RewardNeed=100,
                Reward=new List<string>{"431#9000","55#4",},RewardAttribute=new List<string>{"3#9","6#3",},});
            dic.Add(9, new TujianShow{Id=9,MonName="10",ShowName="初级图鉴",RewardNeed=10,
                Reward=new List<string>{"431#4000",},RewardAttribute=new List<string>{"1#80",},});
            // The first attribute scales with the tier: tier 1 gives 80 and tier 2 gives 160,
            // which is 80 × 2.
            dic.Add(10, new TujianShow{Id=10,MonName="10",ShowName="中级图鉴",RewardNeed=50,
                Reward=new List<string>{"431#8000","55#2",},RewardAttribute=new List<string>{"1#160","9#2",},});
            dic.Add(11, new TujianShow{Id=11,MonName="11",ShowName="初级图鉴",RewardNeed=10,
                Reward=new List<string>{"431#5000",},RewardAttribute=new List<string>{"5#5",},});
            dic.Add(12, new TujianShow{Id=12,MonName="11",ShowName="中级图鉴",RewardNeed=50,
                Reward=new List<string>{"431#10000","55#2",},RewardAttribute=new List<string>{"5#10","11#2",},});
            dic.Add(13, new TujianShow{Id=13,MonName="11",ShowName="高级图鉴",RewardNeed=100,
                Reward=new List<string>{"431#15000","55#4",},RewardAttribute=new List<string>{"5#15","11#3",},});
            dic.Add(14, new TujianShow{Id=14,MonName="12",ShowName="初级图鉴",RewardNeed=10,
                Reward=new List<string>{"431#6000",},RewardAttribute=new List<string>{"4#6",},});
            dic.Add(15, new TujianShow{Id=15,MonName="12",ShowName="中级图鉴",RewardNeed=50,
                Reward=new List<string>{"431#12000","55#2",},RewardAttribute=new List<string>{"4#12","12#2",},});
            // Rows stay grouped by monster in ascending Id. Adding a tier to an earlier monster
            // while keeping its rows consecutive therefore shifts the Ids of all later rows.
            dic.Add(16, new TujianShow{Id=16,MonName="15",ShowName="初级图鉴",RewardNeed=10,
                Reward=new List<string>{"431#7000",},RewardAttribute=new List<string>{"6#7",},});
            dic.Add(17, new TujianShow{Id=17,MonName="15",ShowName="中级图鉴",RewardNeed=50,
                Reward=new List<string>{"431#14000","55#2",},RewardAttribute=new List<string>{"6#14","14#2",},});
            dic.Add(18, new TujianShow{Id=18,MonName="15",ShowName="高级图鉴",RewardNeed=100,
                Reward=new List<string>{"431#21000","55#4",},RewardAttribute=new List<string>{"6#21","14#3",},});
            classDataMap.Add("TujianShow", dic);
        }

        /// <summary>
        /// Cultivation levels 1 to 10. Each level costs NeedGold plus one "itemId#count" Item and
        /// grants exactly three attributes (Hpmax, Defmin, ExpUp), one for each Reward text on the
        /// page.
        /// </summary>
        public static void Saṃsāra()
        {
            // Levels 1 to 10 fill the 10 slots exactly. GetConfigById for level 11 or 0 finds no
            // row and returns null.
            Dictionary<int, ConfigBase> dic = new Dictionary<int, ConfigBase>(10);
            // Level n costs n × 10000 gold and grants 1#(n × 100), 5#(n × 5) and 14#n. Level 3,
            // for example, costs 30000 gold and grants 300, 15 and 3.
            dic.Add(1, new Saṃsāra{Id=1,NeedGold=10000,Item="55#1",RewardAttribute=new List<string>{"1#100","5#5","14#1",},});
            dic.Add(2, new Saṃsāra{Id=2,NeedGold=20000,Item="55#2",RewardAttribute=new List<string>{"1#200","5#10","14#2",},});
            dic.Add(3, new Saṃsāra{Id=3,NeedGold=30000,Item="55#3",RewardAttribute=new List<string>{"1#300","5#15","14#3",},});
            dic.Add(4, new Saṃsāra{Id=4,NeedGold=40000,Item="55#4",RewardAttribute=new List<string>{"1#400","5#20","14#4",},});
            dic.Add(5, new Saṃsāra{Id=5,NeedGold=50000,Item="55#5",RewardAttribute=new List<string>{"1#500","5#25","14#5",},});
            // The cost item switches from 55 to 72 at level 6, and its count starts again from 1:
            // level 6 needs 72#1 and level 10 needs 72#5.
            dic.Add(6, new Saṃsāra{Id=6,NeedGold=60000,Item="72#1",RewardAttribute=new List<string>{"1#600","5#30","14#6",},});
            dic.Add(7, new Saṃsāra{Id=7,NeedGold=70000,Item="72#2",RewardAttribute=new List<string>{"1#700","5#35","14#7",},});
            dic.Add(8, new Saṃsāra{Id=8,NeedGold=80000,Item="72#3",RewardAttribute=new List<string>{"1#800","5#40","14#8",},});
            dic.Add(9, new Saṃsāra{Id=9,NeedGold=90000,Item="72#4",RewardAttribute=new List<string>{"1#900","5#45","14#9",},});
            dic.Add(10, new Saṃsāra{Id=10,NeedGold=100000,Item="72#5",RewardAttribute=new List<string>{"1#1000","5#50","14#10",},});
            // The key carries the same diacritics as the class name Saṃsāra. A plain-ASCII
            // spelling would be a different string and would not find this table.
            classDataMap.Add("Saṃsāra", dic);
        }

        /// <summary>
        /// Items needed to enhance an item to level Id, as "itemId#count" pairs.
        /// </summary>
        public static void EquipStrengthUp()
        {
            // Five enhancement levels. A lookup for level 6 or above finds no row and returns
            // null.
            Dictionary<int, ConfigBase> dic = new Dictionary<int, ConfigBase>(5);
            // Level n needs n of item 55. From level 3 on it also needs n − 2 of item 72, so level
            // 5 asks for 55#5 and 72#3.
            dic.Add(1, new EquipStrengthUp{Id=1,NeedItem=new List<string>{"55#1",},});
            dic.Add(2, new EquipStrengthUp{Id=2,NeedItem=new List<string>{"55#2",},});
            dic.Add(3, new EquipStrengthUp{Id=3,NeedItem=new List<string>{"55#3","72#1",},});
            dic.Add(4, new EquipStrengthUp{Id=4,NeedItem=new List<string>{"55#4","72#2",},});
            dic.Add(5, new EquipStrengthUp{Id=5,NeedItem=new List<string>{"55#5","72#3",},});
            classDataMap.Add("EquipStrengthUp", dic);
        }

        /// <summary>
        /// Element attacks. Color is a hex RGB string without the leading '#'.
        /// </summary>
        public static void Element()
        {
            // Ids run 1 to 4 with no row 0, so an element id of 0 finds nothing.
            Dictionary<int, ConfigBase> dic = new Dictionary<int, ConfigBase>(4);
            // The six hex digits read as two-digit pairs: ff4040 is red ff, green 40, blue 40.
            dic.Add(1, new Element{Id=1,Color="ff4040",Describe="火元素攻击",});
            dic.Add(2, new Element{Id=2,Color="40c0ff",Describe="冰元素攻击",});
            dic.Add(3, new Element{Id=3,Color="c080ff",Describe="雷元素攻击",});
            dic.Add(4, new Element{Id=4,Color="40ff40",Describe="毒元素攻击",});
            classDataMap.Add("Element", dic);
        }
    }
}
