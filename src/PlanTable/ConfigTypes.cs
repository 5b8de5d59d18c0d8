/*
 * Declares the row classes that the config tables hold: each extends ConfigBase, so its Id is the
 * table key, and adds plain public fields that the table-building code sets through object
 * initializers. ConfigManager finds a table by typeof(T).Name and casts each row with as T, so
 * renaming a class detaches it from its table. Compound values stay as unparsed text, such as
 * "itemId#count" strings, for the reading code to split.
 */
using System.Collections.Generic;

namespace PlanTable
{
    /// <summary>
    /// Declares no fields of its own, so its rows carry only Id.
    /// </summary>
    public class CodeQuestion : ConfigBase
    {
    }

    public class EquipShow : ConfigBase
    {
        public List<string> Reward;
        public List<string> Reward0;
        public int LevelNeed;
        public List<string> EquipNeeds;
    }

    /// <summary>
    /// ConfigManager.GetGlobalData reads only the row with Id 1, so these settings live in a single
    /// row. When that row is absent it returns null.
    /// </summary>
    public class Global : ConfigBase
    {
        public string RefineNeed;
        public int TouXiangId;
        public List<string> AreaSucceedReward;
        public List<string> AreaFailReward;
        public int EquipSlotMaterial;
        public string LotterGoodNeed;
        public string LotterNeed;
    }

    public class GuildAttackDamageReward : ConfigBase
    {
        public long Damage;
        public List<string> RewardMem;
        public List<string> RewardMaster;
    }

    public class Instance : ConfigBase
    {
        public string Name;
        public int Kind;
        public int GuildKind;
        public List<string> EnterNeed;
        public List<string> EnterClock;
        public int EnterTimeLimit;
        public bool Save;
        public int MapDmgDesc;
        public int MaxMon;
        public int MapMaxCnt;
        public int EnterMinLv;
        public int EneedMinLv;
        public int PkPointPer;
        public int PkDrop;
        public string PkMustDrop;
        public bool PkPunish;
        public bool PK;
        public List<string> BossList;
        public string Shows;
    }

    public class Kejin : ConfigBase
    {
        public int Spend;
        public string Mail;
        public string Describe;
        public List<string> Reward;
    }

    public class Sevenday : ConfigBase
    {
        public List<string> Reward;
    }

    public class SystemUnlock : ConfigBase
    {
        public string name;
        public string Content;
        public int OpenCross;
        public string UnlockDesc;
    }

    public class WorldBossDamageReward : ConfigBase
    {
        public int Damage;
        public List<string> Reward;
        public string Drop;
    }

    public class WorldBossWeekReward : ConfigBase
    {
        public int RankMin;
        public int RankMax;
        public List<string> Reward;
    }

    /// <summary>
    /// Kind is the item's LogicSer.EquipType value; StdMode tells sub-kinds apart (38: special
    /// rings that cannot be enhanced).
    /// </summary>
    public class Item : ConfigBase
    {
        public string Name;
        public int Star;
        public int StdMode;
        public int Kind;
    }

    public class Monster : ConfigBase
    {
        public string Name;
    }

    public class Element : ConfigBase
    {
        public string Color;
        public string Describe;
    }

    /// <summary>
    /// Bestiary reward tiers; the rows of one MonName are its tiers in ascending RewardNeed.
    /// </summary>
    public class TujianShow : ConfigBase
    {
        /// <summary>
        /// This field is text, not int, so matching it against Monster.Id needs a conversion, such
        /// as comparing it with the id's ToString().
        /// </summary>
        public string MonName;
        public string ShowName;
        public int RewardNeed;
        public List<string> Reward;
        public List<string> RewardAttribute;
    }

    /// <summary>
    /// Cost of enhancing an item to level Id.
    /// </summary>
    public class EquipStrengthUp : ConfigBase
    {
        public List<string> NeedItem;
    }

    /// <summary>
    /// Cultivation level Id: its cost (NeedGold and one "itemId#count" Item) and the attributes it
    /// grants.
    /// </summary>
    public class Saṃsāra : ConfigBase
    {
        /// <summary>
        /// Declared long, although the shown values stop at 100000, well inside the int range.
        /// </summary>
        public long NeedGold;
        /// <summary>
        /// A single "itemId#count" pair, unlike the list fields, so each level costs exactly one
        /// kind of item.
        /// </summary>
        public string Item;
        public List<string> RewardAttribute;
    }
}
