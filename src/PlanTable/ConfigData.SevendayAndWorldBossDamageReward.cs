/*
 * Fills classDataMap with four fixed configuration tables, and each table has its own static
 * loader. Each loader creates a Dictionary<int, ConfigBase> sized to its row count. It adds one
 * object per row, keyed by the same number it stores in Id. It then adds the whole dictionary to
 * classDataMap under a literal table name. The loaders share no state other than classDataMap and
 * do not read each other's results, so their relative order does not matter, but each call adds
 * its name to classDataMap once.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PlanTable
{
	internal partial class ConfigData
	{
		/// <summary>
		/// Builds the seven-row table with keys 1 through 7. Every row sets only Id and Reward, and
		/// Reward always holds exactly four strings, each made of two numbers joined by '#'.
		/// </summary>
		public static void Sevenday()
		{
			// The capacity of 7 equals the number of Add calls below, so the dictionary does not
			// resize while loading. If rows change, a wrong number here only costs a resize, not
			// correctness.
			var configList = new Dictionary<int, ConfigBase>(7);
			// The dictionary key and the Id property are written separately and must be kept equal
			// by hand. Reusing a key makes Dictionary.Add throw ArgumentException, which stops the
			// loader before the table reaches classDataMap.
			configList.Add(1, new Sevenday()
			{
				Id = 1,
				Reward = new List<string>()
				{
					"432#1",
					"9#1",
					"1000#1",
					"431#1000",
				},
			});
			configList.Add(2, new Sevenday()
			{
				Id = 2,
				Reward = new List<string>()
				{
					"108#1",
					"1291#10",
					"55#20",
					"108#2",
				},
			});
			configList.Add(3, new Sevenday()
			{
				Id = 3,
				Reward = new List<string>()
				{
					"431#2000",
					"429#50",
					"55#30",
					"72#20",
				},
			});
			configList.Add(4, new Sevenday()
			{
				Id = 4,
				Reward = new List<string>()
				{
					"105#1",
					"1001#1",
					"434#15",
					"106#2",
				},
			});
			configList.Add(5, new Sevenday()
			{
				Id = 5,
				Reward = new List<string>()
				{
					"430#200",
					"1001#2",
					"434#30",
					"114#1",
				},
			});
			configList.Add(6, new Sevenday()
			{
				Id = 6,
				Reward = new List<string>()
				{
					"2#1000",
					"1290#10",
					"1291#25",
					"996#1",
				},
			});
			configList.Add(7, new Sevenday()
			{
				Id = 7,
				Reward = new List<string>()
				{
					"45#2000",
					"1328#1",
					"1290#20",
					"1291#50",
				},
			});
			// Registration comes after every row is added, so an exception from a row Add above
			// leaves no partly filled Sevenday table in classDataMap.
			classDataMap.Add("Sevenday", configList);
		}

		public static void EquipUseLevel()
		{
			// A capacity of 0 and no Add calls: the EquipUseLevel name is registered in
			// classDataMap, but any lookup by Id inside this table finds nothing.
			var configList = new Dictionary<int, ConfigBase>(0);
			classDataMap.Add("EquipUseLevel", configList);
		}

		/// <summary>
		/// Builds 44 rows keyed 1 to 44, whose Damage values rise strictly from 1 to 2,000,000,000
		/// as Id rises, so Id order and Damage order agree. Every fifth row (Ids 4, 9, 14 and so on
		/// up to 44) has a larger reward list and a non-empty Drop. That list has three strings, or
		/// four for Id 44. Every other row has two reward strings and sets Drop to an empty string
		/// rather than leaving it null.
		/// </summary>
		public static void WorldBossDamageReward()
		{
			// Capacity 44 matches the 44 Add calls below. Keep it in step if rows are added or
			// removed.
			var configList = new Dictionary<int, ConfigBase>(44);
			// The first threshold is 1 rather than 0, so the lowest row starts at the smallest
			// positive damage value.
			configList.Add(1, new WorldBossDamageReward()
			{
				Id = 1,
				Damage = 1,
				Reward = new List<string>()
				{
					"1291#1",
					"72#5",
				},
				Drop = "",
			});
			configList.Add(2, new WorldBossDamageReward()
			{
				Id = 2,
				Damage = 20000,
				Reward = new List<string>()
				{
					"1291#1",
					"72#5",
				},
				Drop = "",
			});
			configList.Add(3, new WorldBossDamageReward()
			{
				Id = 3,
				Damage = 30000,
				Reward = new List<string>()
				{
					"1291#1",
					"72#5",
				},
				Drop = "",
			});
			// First of the every-fifth rows. Compared with its neighbours Ids 3 and 5, which have
			// 1291#1 and 72#5 or 72#10, it carries much larger counts, 1291#6 and 72#100, plus a
			// third reward string.
			configList.Add(4, new WorldBossDamageReward()
			{
				Id = 4,
				Damage = 100000,
				Reward = new List<string>()
				{
					"1291#6",
					"72#100",
					"45#20",
				},
				Drop = "A十万爆率",
			});
			configList.Add(5, new WorldBossDamageReward()
			{
				Id = 5,
				Damage = 200000,
				Reward = new List<string>()
				{
					"1291#1",
					"72#10",
				},
				Drop = "",
			});
			configList.Add(6, new WorldBossDamageReward()
			{
				Id = 6,
				Damage = 300000,
				Reward = new List<string>()
				{
					"1291#1",
					"72#10",
				},
				Drop = "",
			});
			configList.Add(7, new WorldBossDamageReward()
			{
				Id = 7,
				Damage = 400000,
				Reward = new List<string>()
				{
					"1291#1",
					"72#15",
				},
				Drop = "",
			});
			configList.Add(8, new WorldBossDamageReward()
			{
				Id = 8,
				Damage = 500000,
				Reward = new List<string>()
				{
					"1291#1",
					"72#15",
				},
				Drop = "",
			});
			configList.Add(9, new WorldBossDamageReward()
			{
				Id = 9,
				Damage = 1000000,
				Reward = new List<string>()
				{
					"1291#8",
					"72#200",
					"55#5",
				},
				Drop = "B百万爆率",
			});
			configList.Add(10, new WorldBossDamageReward()
			{
				Id = 10,
				Damage = 2000000,
				Reward = new List<string>()
				{
					"1291#1",
					"72#20",
				},
				Drop = "",
			});
			configList.Add(11, new WorldBossDamageReward()
			{
				Id = 11,
				Damage = 3000000,
				Reward = new List<string>()
				{
					"1291#1",
					"72#20",
				},
				Drop = "",
			});
			configList.Add(12, new WorldBossDamageReward()
			{
				Id = 12,
				Damage = 4000000,
				Reward = new List<string>()
				{
					"1291#1",
					"72#25",
				},
				Drop = "",
			});
			configList.Add(13, new WorldBossDamageReward()
			{
				Id = 13,
				Damage = 5000000,
				Reward = new List<string>()
				{
					"1291#1",
					"72#25",
				},
				Drop = "",
			});
			configList.Add(14, new WorldBossDamageReward()
			{
				Id = 14,
				Damage = 10000000,
				Reward = new List<string>()
				{
					"1291#12",
					"72#400",
					"45#50",
				},
				Drop = "C千万爆率",
			});
			configList.Add(15, new WorldBossDamageReward()
			{
				Id = 15,
				Damage = 20000000,
				Reward = new List<string>()
				{
					"1291#2",
					"72#30",
				},
				Drop = "",
			});
			configList.Add(16, new WorldBossDamageReward()
			{
				Id = 16,
				Damage = 30000000,
				Reward = new List<string>()
				{
					"1291#2",
					"72#30",
				},
				Drop = "",
			});
			configList.Add(17, new WorldBossDamageReward()
			{
				Id = 17,
				Damage = 40000000,
				Reward = new List<string>()
				{
					"1291#2",
					"72#35",
				},
				Drop = "",
			});
			configList.Add(18, new WorldBossDamageReward()
			{
				Id = 18,
				Damage = 50000000,
				Reward = new List<string>()
				{
					"1291#2",
					"72#35",
				},
				Drop = "",
			});
			configList.Add(19, new WorldBossDamageReward()
			{
				Id = 19,
				Damage = 100000000,
				Reward = new List<string>()
				{
					"1291#15",
					"72#500",
					"55#10",
				},
				Drop = "D一亿爆率",
			});
			configList.Add(20, new WorldBossDamageReward()
			{
				Id = 20,
				Damage = 200000000,
				Reward = new List<string>()
				{
					"1291#2",
					"72#40",
				},
				Drop = "",
			});
			configList.Add(21, new WorldBossDamageReward()
			{
				Id = 21,
				Damage = 300000000,
				Reward = new List<string>()
				{
					"1291#2",
					"72#40",
				},
				Drop = "",
			});
			configList.Add(22, new WorldBossDamageReward()
			{
				Id = 22,
				Damage = 400000000,
				Reward = new List<string>()
				{
					"1291#2",
					"72#45",
				},
				Drop = "",
			});
			configList.Add(23, new WorldBossDamageReward()
			{
				Id = 23,
				Damage = 500000000,
				Reward = new List<string>()
				{
					"1291#2",
					"72#45",
				},
				Drop = "",
			});
			// Up to here thresholds grow in a 1, 2, 3, 4, 5, 10 pattern per power of ten; from
			// this row on, steps are 50,000,000 up to 1,200,000,000. After the jump to
			// 1,500,000,000 at Id 29, the steps range between 25,000,000 and 50,000,000.
			configList.Add(24, new WorldBossDamageReward()
			{
				Id = 24,
				Damage = 1000000000,
				Reward = new List<string>()
				{
					"1291#18",
					"72#600",
					"45#100",
				},
				Drop = "E十亿爆率",
			});
			configList.Add(25, new WorldBossDamageReward()
			{
				Id = 25,
				Damage = 1050000000,
				Reward = new List<string>()
				{
					"1291#2",
					"72#50",
				},
				Drop = "",
			});
			configList.Add(26, new WorldBossDamageReward()
			{
				Id = 26,
				Damage = 1100000000,
				Reward = new List<string>()
				{
					"1291#2",
					"72#50",
				},
				Drop = "",
			});
			configList.Add(27, new WorldBossDamageReward()
			{
				Id = 27,
				Damage = 1150000000,
				Reward = new List<string>()
				{
					"1291#2",
					"72#55",
				},
				Drop = "",
			});
			configList.Add(28, new WorldBossDamageReward()
			{
				Id = 28,
				Damage = 1200000000,
				Reward = new List<string>()
				{
					"1291#2",
					"72#55",
				},
				Drop = "",
			});
			configList.Add(29, new WorldBossDamageReward()
			{
				Id = 29,
				Damage = 1500000000,
				Reward = new List<string>()
				{
					"1291#21",
					"72#700",
					"55#15",
				},
				Drop = "F百亿爆率",
			});
			configList.Add(30, new WorldBossDamageReward()
			{
				Id = 30,
				Damage = 1550000000,
				Reward = new List<string>()
				{
					"1291#3",
					"72#60",
				},
				Drop = "",
			});
			configList.Add(31, new WorldBossDamageReward()
			{
				Id = 31,
				Damage = 1600000000,
				Reward = new List<string>()
				{
					"1291#3",
					"72#60",
				},
				Drop = "",
			});
			configList.Add(32, new WorldBossDamageReward()
			{
				Id = 32,
				Damage = 1650000000,
				Reward = new List<string>()
				{
					"1291#3",
					"72#65",
				},
				Drop = "",
			});
			configList.Add(33, new WorldBossDamageReward()
			{
				Id = 33,
				Damage = 1700000000,
				Reward = new List<string>()
				{
					"1291#3",
					"72#65",
				},
				Drop = "",
			});
			// Here the step is 30,000,000 (1,700,000,000 to 1,730,000,000), and the next row keeps
			// it. After that the table moves in 25,000,000 steps, except for the 40,000,000 step
			// to 1,800,000,000 at Id 36.
			configList.Add(34, new WorldBossDamageReward()
			{
				Id = 34,
				Damage = 1730000000,
				Reward = new List<string>()
				{
					"1291#24",
					"72#800",
					"45#200",
				},
				Drop = "G千亿爆率",
			});
			configList.Add(35, new WorldBossDamageReward()
			{
				Id = 35,
				Damage = 1760000000,
				Reward = new List<string>()
				{
					"1291#3",
					"72#70",
				},
				Drop = "",
			});
			configList.Add(36, new WorldBossDamageReward()
			{
				Id = 36,
				Damage = 1800000000,
				Reward = new List<string>()
				{
					"1291#3",
					"72#70",
				},
				Drop = "",
			});
			configList.Add(37, new WorldBossDamageReward()
			{
				Id = 37,
				Damage = 1825000000,
				Reward = new List<string>()
				{
					"1291#3",
					"72#75",
				},
				Drop = "",
			});
			configList.Add(38, new WorldBossDamageReward()
			{
				Id = 38,
				Damage = 1850000000,
				Reward = new List<string>()
				{
					"1291#3",
					"72#75",
				},
				Drop = "",
			});
			configList.Add(39, new WorldBossDamageReward()
			{
				Id = 39,
				Damage = 1875000000,
				Reward = new List<string>()
				{
					"1291#27",
					"72#900",
					"55#20",
				},
				Drop = "H万亿爆率",
			});
			configList.Add(40, new WorldBossDamageReward()
			{
				Id = 40,
				Damage = 1900000000,
				Reward = new List<string>()
				{
					"1291#3",
					"72#80",
				},
				Drop = "",
			});
			configList.Add(41, new WorldBossDamageReward()
			{
				Id = 41,
				Damage = 1925000000,
				Reward = new List<string>()
				{
					"1291#3",
					"72#80",
				},
				Drop = "",
			});
			configList.Add(42, new WorldBossDamageReward()
			{
				Id = 42,
				Damage = 1950000000,
				Reward = new List<string>()
				{
					"1291#3",
					"72#85",
				},
				Drop = "",
			});
			configList.Add(43, new WorldBossDamageReward()
			{
				Id = 43,
				Damage = 1975000000,
				Reward = new List<string>()
				{
					"1291#3",
					"72#85",
				},
				Drop = "",
			});
			// The last threshold, 2,000,000,000, is below int.MaxValue (2,147,483,647). A row
			// appended after it would need a larger Damage to keep the ascending order of every
			// row above, and that value must still fit Damage's type.
			configList.Add(44, new WorldBossDamageReward()
			{
				Id = 44,
				Damage = 2000000000,
				Reward = new List<string>()
				{
					"1291#30",
					"72#2500",
					"45#500",
					"55#50",
				},
				Drop = "I十万亿爆率",
			});
			// As in the other loaders, the table is registered only after its last row is added.
			// The literal "WorldBossDamageReward" is the lookup name, independent of the class
			// name.
			classDataMap.Add("WorldBossDamageReward", configList);
		}

		/// <summary>
		/// Registers ten rows keyed 1 to 10 that set only Id, so every other property of each
		/// CodeQuestion object keeps its default value.
		/// </summary>
		public static void CodeQuestion()
		{
			// Capacity 10 equals the ten Add calls that follow, and each key again repeats the Id
			// set inside the object.
			var configList = new Dictionary<int, ConfigBase>(10);
			configList.Add(1, new CodeQuestion()
			{
				Id = 1,
			});
			configList.Add(2, new CodeQuestion()
			{
				Id = 2,
			});
			configList.Add(3, new CodeQuestion()
			{
				Id = 3,
			});
			configList.Add(4, new CodeQuestion()
			{
				Id = 4,
			});
			configList.Add(5, new CodeQuestion()
			{
				Id = 5,
			});
			configList.Add(6, new CodeQuestion()
			{
				Id = 6,
			});
			configList.Add(7, new CodeQuestion()
			{
				Id = 7,
			});
			configList.Add(8, new CodeQuestion()
			{
				Id = 8,
			});
			configList.Add(9, new CodeQuestion()
			{
				Id = 9,
			});
			configList.Add(10, new CodeQuestion()
			{
				Id = 10,
			});
			// The name is a literal, so renaming this method or the CodeQuestion class does not
			// change the key under which the table is registered.
			classDataMap.Add("CodeQuestion", configList);
		}
	}
}
