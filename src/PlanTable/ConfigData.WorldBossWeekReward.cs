/*
 * Builds the weekly world boss reward table in memory and registers it in the shared classDataMap
 * under the key "WorldBossWeekReward". Each record pairs an inclusive rank range, RankMin to
 * RankMax, with a list of reward strings. The thirteen records are keyed by their own Id.
 */
using System.Collections.Generic;

namespace PlanTable
{
	partial class ConfigData
	{
		public static void WorldBossWeekReward()
		{
			// The capacity of 13 matches the number of records added below, so the dictionary
			// should not need to grow; Add throws if an Id key repeats.
			Dictionary<int, ConfigBase> datas= new Dictionary<int, ConfigBase>(13);
			// Ranks 1, 2 and 3 each get a record of their own; from rank 4 onward each record
			// covers a block of ranks.
			datas.Add(1, new PlanTable.WorldBossWeekReward()
			{
			Id = 1,

			RankMin = 1,

			RankMax = 1,

			Reward = new List<string>()
			{ "431#170000",
"45#640",
"72#640",
"1290#25",
"1299#5",
 },
			});
			datas.Add(2, new PlanTable.WorldBossWeekReward()
			{
			Id = 2,

			RankMin = 2,

			RankMax = 2,

			Reward = new List<string>()
			{ "431#110000",
"45#440",
"72#440",
"1290#21",
"1299#3",
 },
			});
			datas.Add(3, new PlanTable.WorldBossWeekReward()
			{
			Id = 3,

			RankMin = 3,

			RankMax = 3,

			Reward = new List<string>()
			{ "431#70000",
"45#240",
"72#240",
"1290#17",
"1299#1",
 },
			});
			// The ranges run with no gaps or overlaps (4–10, 11–20, and so on up to 91–100), so a
			// rank such as 15 lies only in record 5's range.
			datas.Add(4, new PlanTable.WorldBossWeekReward()
			{
			Id = 4,

			RankMin = 4,

			RankMax = 10,

			Reward = new List<string>()
			{ "431#44000",
"45#180",
"72#180",
"1290#14",
"1327#6",
 },
			});
			datas.Add(5, new PlanTable.WorldBossWeekReward()
			{
			Id = 5,

			RankMin = 11,

			RankMax = 20,

			Reward = new List<string>()
			{ "431#32000",
"45#160",
"72#160",
"1290#13",
"1327#4",
 },
			});
			datas.Add(6, new PlanTable.WorldBossWeekReward()
			{
			Id = 6,

			RankMin = 21,

			RankMax = 30,

			Reward = new List<string>()
			{ "431#28000",
"45#140",
"72#140",
"1290#12",
"1327#2",
 },
			});
			// Each reward string joins two numbers with '#'; the first four strings keep the same
			// first number in every record, while the last string's first number changes between
			// rank bands.
			datas.Add(7, new PlanTable.WorldBossWeekReward()
			{
			Id = 7,

			RankMin = 31,

			RankMax = 40,

			Reward = new List<string>()
			{ "431#24000",
"45#120",
"72#120",
"1290#11",
"995#6",
 },
			});
			datas.Add(8, new PlanTable.WorldBossWeekReward()
			{
			Id = 8,

			RankMin = 41,

			RankMax = 50,

			Reward = new List<string>()
			{ "431#20000",
"45#100",
"72#100",
"1290#10",
"995#4",
 },
			});
			datas.Add(9, new PlanTable.WorldBossWeekReward()
			{
			Id = 9,

			RankMin = 51,

			RankMax = 60,

			Reward = new List<string>()
			{ "431#16000",
"45#80",
"72#80",
"1290#9",
"995#2",
 },
			});
			datas.Add(10, new PlanTable.WorldBossWeekReward()
			{
			Id = 10,

			RankMin = 61,

			RankMax = 70,

			Reward = new List<string>()
			{ "431#12000",
"45#60",
"72#60",
"1290#8",
"993#4",
 },
			});
			datas.Add(11, new PlanTable.WorldBossWeekReward()
			{
			Id = 11,

			RankMin = 71,

			RankMax = 80,

			Reward = new List<string>()
			{ "431#8000",
"45#40",
"72#40",
"1290#7",
"993#2",
 },
			});
			datas.Add(12, new PlanTable.WorldBossWeekReward()
			{
			Id = 12,

			RankMin = 81,

			RankMax = 90,

			Reward = new List<string>()
			{ "431#6000",
"45#30",
"72#30",
"1290#6",
"107#4",
 },
			});
			datas.Add(13, new PlanTable.WorldBossWeekReward()
			{
			Id = 13,

			RankMin = 91,

			RankMax = 100,

			Reward = new List<string>()
			{ "431#4000",
"45#20",
"72#20",
"1290#5",
"107#2",
 },
			});
			// The finished table is added to classDataMap only here, after all thirteen records
			// are in place.
			classDataMap.Add("WorldBossWeekReward", datas);
		}
	}
}
