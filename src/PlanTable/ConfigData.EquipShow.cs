/*
 * Builds the EquipShow configuration table as 23 entries keyed by Id and registers it in
 * classDataMap under the name "EquipShow". Each entry holds a Reward list, a Reward0 list, a
 * LevelNeed number and an EquipNeeds list of equipment identifiers stored as strings. The reward
 * strings are kept unparsed, as two numbers joined by '#', for example "1#10000" or "14#1".
 * Nothing is read back here, and the table can be reached through classDataMap only after the
 * final Add has run.
 */
using System.Collections.Generic;

namespace PlanTable
{
    partial class ConfigData
    {
        /// <summary>
        /// Fills and registers the table in one step and returns nothing. It takes no inputs, so
        /// every call produces the same 23 entries. Each call builds new EquipShow objects and new
        /// lists, so nothing is shared between the results of separate calls.
        /// </summary>
        public static void EquipShow()
        {
            // The capacity of 23 equals the number of entries, so the dictionary should not need
            // to grow while it is filled. The collection initializer calls Add once per entry, so
            // a repeated key would throw ArgumentException while this runs. Each key equals the Id
            // set inside its object. Ids run from 1 to 21 and then jump to 29 and 30, so 22 to 28
            // have no entry. LevelNeed does not rise with Id: entry 9 needs 35, while entry 10
            // needs only 10. EquipNeeds lengths also vary, from 3 in entry 29 to 9 in several
            // entries.
            Dictionary<int, ConfigBase> d = new Dictionary<int, ConfigBase>(23){
                {
                  1,
                  new EquipShow{Id=1, Reward=new List<string>{"1#10000", }, Reward0=new List<string>{"4#2", }, LevelNeed=1, EquipNeeds=new List<string>{"115", "116", "117", "118", "119", }, }
                },
                {
                  2,
                  new EquipShow{Id=2, Reward=new List<string>{"1#20000", }, Reward0=new List<string>{"3#2", }, LevelNeed=5, EquipNeeds=new List<string>{"120", "121", "122", "123", "124", "125", "126", }, }
                },
                {
                  3,
                  new EquipShow{Id=3, Reward=new List<string>{"1#30000", }, Reward0=new List<string>{"6#2", }, LevelNeed=5, EquipNeeds=new List<string>{"127", "128", "129", "130", "131", "132", "133", }, }
                },
                {
                  4,
                  new EquipShow{Id=4, Reward=new List<string>{"1#40000", }, Reward0=new List<string>{"5#2", }, LevelNeed=10, EquipNeeds=new List<string>{"134", "135", "136", "137", "138", "139", "140", "141", "142", }, }
                },
                {
                  5,
                  new EquipShow{Id=5, Reward=new List<string>{"1#50000", }, Reward0=new List<string>{"1#30", }, LevelNeed=15, EquipNeeds=new List<string>{"143", "144", "145", "146", "147", "148", "149", "150", "151", }, }
                },
                {
                  6,
                  new EquipShow{Id=6, Reward=new List<string>{"1#70000", }, Reward0=new List<string>{"2#30", }, LevelNeed=18, EquipNeeds=new List<string>{"152", "153", "154", "155", "156", "157", "158", "159", "160", }, }
                },
                {
                  7,
                  new EquipShow{Id=7, Reward=new List<string>{"1#100000", }, Reward0=new List<string>{"4#5", }, LevelNeed=20, EquipNeeds=new List<string>{"161", "162", "163", "164", "165", "166", "167", "168", }, }
                },
                {
                  8,
                  new EquipShow{Id=8, Reward=new List<string>{"1#200000", }, Reward0=new List<string>{"6#5", }, LevelNeed=25, EquipNeeds=new List<string>{"349", "353", "357", "361", "365", "369", "373", "377", }, }
                },
                {
                  9,
                  new EquipShow{Id=9, Reward=new List<string>{"1#350000", }, Reward0=new List<string>{"1#50", }, LevelNeed=35, EquipNeeds=new List<string>{"381", "387", "393", "399", "405", "411", "417", "423", }, }
                },
                {
                  10,
                  new EquipShow{Id=10, Reward=new List<string>{"1#500000", }, Reward0=new List<string>{"14#1", "3#1", "4#1", }, LevelNeed=10, EquipNeeds=new List<string>{"77", "78", "79", "80", "81", }, }
                },
                {
                  11,
                  new EquipShow{Id=11, Reward=new List<string>{"1#600000", }, Reward0=new List<string>{"14#2", "3#2", "4#2", }, LevelNeed=15, EquipNeeds=new List<string>{"82", "83", "84", "85", "86", }, }
                },
                {
                  12,
                  new EquipShow{Id=12, Reward=new List<string>{"1#700000", }, Reward0=new List<string>{"14#3", "3#3", "4#3", }, LevelNeed=20, EquipNeeds=new List<string>{"87", "88", "89", "90", "91", }, }
                },
                {
                  13,
                  new EquipShow{Id=13, Reward=new List<string>{"1#800000", }, Reward0=new List<string>{"14#4", "3#4", "4#4", }, LevelNeed=25, EquipNeeds=new List<string>{"92", "93", "94", "95", "96", }, }
                },
                {
                  14,
                  new EquipShow{Id=14, Reward=new List<string>{"1#900000", }, Reward0=new List<string>{"14#5", "3#5", "4#5", }, LevelNeed=30, EquipNeeds=new List<string>{"97", "98", "99", "100", "101", }, }
                },
                {
                  15,
                  new EquipShow{Id=15, Reward=new List<string>{"1#1000000", }, Reward0=new List<string>{"1#80", "2#80", }, LevelNeed=28, EquipNeeds=new List<string>{"185", "203", "221", "240", "259", "277", "295", "313", "331", }, }
                },
                {
                  16,
                  new EquipShow{Id=16, Reward=new List<string>{"1#2000000", }, Reward0=new List<string>{"1#100", "2#100", }, LevelNeed=32, EquipNeeds=new List<string>{"187", "205", "223", "242", "261", "279", "297", "315", "333", }, }
                },
                {
                  17,
                  new EquipShow{Id=17, Reward=new List<string>{"1#3000000", }, Reward0=new List<string>{"3#10", "4#10", }, LevelNeed=35, EquipNeeds=new List<string>{"540", "588", "636", "684", "732", "780", "828", "876", "924", }, }
                },
                {
                  18,
                  new EquipShow{Id=18, Reward=new List<string>{"1#4000000", }, Reward0=new List<string>{"5#10", "6#10", }, LevelNeed=36, EquipNeeds=new List<string>{"556", "604", "652", "700", "748", "796", "844", "892", "940", }, }
                },
                {
                  19,
                  new EquipShow{Id=19, Reward=new List<string>{"1#5000000", }, Reward0=new List<string>{"1#200", "2#200", }, LevelNeed=37, EquipNeeds=new List<string>{"572", "620", "668", "716", "764", "812", "860", "908", "956", }, }
                },
                {
                  20,
                  new EquipShow{Id=20, Reward=new List<string>{"1#7000000", }, Reward0=new List<string>{"5#15", "6#15", }, LevelNeed=38, EquipNeeds=new List<string>{"1002", "1034", "1066", "1098", "1130", "1162", "1194", "1226", "1258", }, }
                },
                {
                  21,
                  new EquipShow{Id=21, Reward=new List<string>{"1#9000000", }, Reward0=new List<string>{"3#15", "4#15", }, LevelNeed=39, EquipNeeds=new List<string>{"1018", "1050", "1082", "1114", "1146", "1178", "1210", "1242", "1274", }, }
                },
                {
                  29,
                  new EquipShow{Id=29, Reward=new List<string>{"1#12000000", }, Reward0=new List<string>{"9#5", "10#15", }, LevelNeed=46, EquipNeeds=new List<string>{"489", "505", "521", }, }
                },
                {
                  30,
                  new EquipShow{Id=30, Reward=new List<string>{"1#15000000", }, Reward0=new List<string>{"7#5", "14#50", }, LevelNeed=47, EquipNeeds=new List<string>{"1293", "1294", "1295", "1296", "1297", "1298", }, }
                }
            };
            // The dictionary is registered under the literal key "EquipShow" only after all of it
            // is built, so a throw inside the initializer leaves classDataMap without this entry.
            // The key is fixed, so calling this method a second time adds the same name again. If
            // classDataMap is a Dictionary, that second Add throws ArgumentException.
            classDataMap.Add("EquipShow", d);
        }
    }
}
