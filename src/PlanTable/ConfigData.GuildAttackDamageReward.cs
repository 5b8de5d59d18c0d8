/*
 * Builds a fixed table of seventeen damage-tier reward rows and registers it in classDataMap under
 * the key "GuildAttackDamageReward", a map shared by this partial ConfigData class. The single
 * method fills each row in its own block, sets its fields, and adds it to a local dictionary keyed
 * by Id. The dictionary is stored only after the last row is added. Its values are typed
 * ConfigBase, so code reading them back must cast to GuildAttackDamageReward.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using PlanTable;

namespace PlanTable
{
	partial class ConfigData
	{
		/// <summary>
		/// Static and parameterless. Each call builds a fresh dictionary and hands it to
		/// classDataMap.Add, so it is meant to run once during table loading.
		/// </summary>
		public static void GuildAttackDamageReward()
		{
			{
				// The capacity of 17 equals the number of rows below. Adding more rows only makes
				// the dictionary grow.
				Dictionary<int, ConfigBase> dic = new Dictionary<int, ConfigBase>(17);
				{
					// Each row pairs a Damage threshold with two lists of strings, each made of
					// two numbers joined by '#'. In every row, both numbers in RewardMaster are
					// five times those in RewardMem. For example, 40 becomes 200 here, and 5
					// becomes 25 in row 2.
					var data = new GuildAttackDamageReward();
					data.Id = 1;
					data.Damage = 1;
					data.RewardMem = new List<string>
{
"431#40",
};
					data.RewardMaster = new List<string>
{
"431#200",
};
					// The key always equals data.Id. Dictionary.Add throws on a repeated key, so a
					// copied block whose key is not updated fails at load time.
					dic.Add(1, data);
				}
				{
					var data = new GuildAttackDamageReward();
					data.Id = 2;
					// Thresholds rise strictly from row to row. They start at 1 and grow roughly
					// by alternating factors of 5 and 2, until the final jump to 9000000000000.
					data.Damage = 100000;
					data.RewardMem = new List<string>
{
"431#400",
"988#5",
};
					data.RewardMaster = new List<string>
{
"431#2000",
"988#25",
};
					dic.Add(2, data);
				}
				{
					var data = new GuildAttackDamageReward();
					data.Id = 3;
					data.Damage = 500000;
					data.RewardMem = new List<string>
{
"431#600",
"988#5",
};
					data.RewardMaster = new List<string>
{
"431#3000",
"988#25",
};
					dic.Add(3, data);
				}
				{
					var data = new GuildAttackDamageReward();
					data.Id = 4;
					data.Damage = 1000000;
					data.RewardMem = new List<string>
{
"431#800",
"988#5",
};
					data.RewardMaster = new List<string>
{
"431#4000",
"988#25",
};
					dic.Add(4, data);
				}
				{
					var data = new GuildAttackDamageReward();
					data.Id = 5;
					data.Damage = 5000000;
					data.RewardMem = new List<string>
{
"431#1000",
"988#10",
};
					data.RewardMaster = new List<string>
{
"431#5000",
"988#50",
};
					dic.Add(5, data);
				}
				{
					var data = new GuildAttackDamageReward();
					data.Id = 6;
					data.Damage = 10000000;
					data.RewardMem = new List<string>
{
"431#1200",
"988#10",
};
					data.RewardMaster = new List<string>
{
"431#6000",
"988#50",
};
					dic.Add(6, data);
				}
				{
					var data = new GuildAttackDamageReward();
					data.Id = 7;
					data.Damage = 50000000;
					data.RewardMem = new List<string>
{
"431#1400",
"988#10",
};
					data.RewardMaster = new List<string>
{
"431#7000",
"988#50",
};
					dic.Add(7, data);
				}
				{
					var data = new GuildAttackDamageReward();
					data.Id = 8;
					data.Damage = 100000000;
					data.RewardMem = new List<string>
{
"431#1600",
"988#15",
};
					data.RewardMaster = new List<string>
{
"431#8000",
"988#75",
};
					dic.Add(8, data);
				}
				{
					var data = new GuildAttackDamageReward();
					data.Id = 9;
					data.Damage = 500000000;
					data.RewardMem = new List<string>
{
"431#1800",
"988#15",
};
					data.RewardMaster = new List<string>
{
"431#9000",
"988#75",
};
					dic.Add(9, data);
				}
				{
					var data = new GuildAttackDamageReward();
					data.Id = 10;
					data.Damage = 1000000000;
					data.RewardMem = new List<string>
{
"431#2000",
"988#15",
};
					data.RewardMaster = new List<string>
{
"431#10000",
"988#75",
};
					dic.Add(10, data);
				}
				{
					var data = new GuildAttackDamageReward();
					data.Id = 11;
					// 5000000000 is larger than int.MaxValue (2147483647), so this literal is a
					// long. Damage must therefore be a 64-bit or wider type for this and later
					// rows to compile.
					data.Damage = 5000000000;
					data.RewardMem = new List<string>
{
"431#3000",
"988#20",
};
					data.RewardMaster = new List<string>
{
"431#15000",
"988#100",
};
					dic.Add(11, data);
				}
				{
					var data = new GuildAttackDamageReward();
					data.Id = 12;
					data.Damage = 10000000000;
					data.RewardMem = new List<string>
{
"431#4000",
"988#20",
};
					data.RewardMaster = new List<string>
{
"431#20000",
"988#100",
};
					dic.Add(12, data);
				}
				{
					var data = new GuildAttackDamageReward();
					data.Id = 13;
					data.Damage = 50000000000;
					data.RewardMem = new List<string>
{
"431#5000",
"988#20",
};
					data.RewardMaster = new List<string>
{
"431#25000",
"988#100",
};
					dic.Add(13, data);
				}
				{
					var data = new GuildAttackDamageReward();
					data.Id = 14;
					data.Damage = 100000000000;
					data.RewardMem = new List<string>
{
"431#6000",
"988#20",
};
					data.RewardMaster = new List<string>
{
"431#30000",
"988#100",
};
					dic.Add(14, data);
				}
				{
					var data = new GuildAttackDamageReward();
					data.Id = 15;
					data.Damage = 500000000000;
					data.RewardMem = new List<string>
{
"431#7000",
"988#25",
};
					data.RewardMaster = new List<string>
{
"431#35000",
"988#125",
};
					dic.Add(15, data);
				}
				{
					var data = new GuildAttackDamageReward();
					data.Id = 16;
					data.Damage = 1000000000000;
					data.RewardMem = new List<string>
{
"431#10000",
"988#25",
};
					data.RewardMaster = new List<string>
{
"431#50000",
"988#125",
};
					dic.Add(16, data);
				}
				{
					var data = new GuildAttackDamageReward();
					data.Id = 17;
					// The final row's threshold is nine times the one before it. Its RewardMem
					// numbers also jump more than usual, from 10000 to 16000 and from 25 to 50.
					data.Damage = 9000000000000;
					data.RewardMem = new List<string>
{
"431#16000",
"988#50",
};
					data.RewardMaster = new List<string>
{
"431#80000",
"988#250",
};
					dic.Add(17, data);
				}
				// Registration happens last, so a failure in any row above leaves the table out of
				// classDataMap.
				classDataMap.Add("GuildAttackDamageReward", dic);
			}
		}
	}
}
