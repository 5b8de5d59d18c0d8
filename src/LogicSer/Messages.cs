/*
 * Request, reply and push bodies of the protocol, carried as JSON by SocketTcp. Each request type
 * is named "Req" plus its MsgId name, which is how the dynamic SendDataToServer overload finds it;
 * replies use "Res". RoleData, InstanceData and ResEquipCollectionInfo arrive as pushes that
 * ServerData keeps whole, replacing the previous object each time. Lists and dictionaries start
 * empty, so a body that leaves them out still deserializes to empty collections instead of null.
 * Enums go over the wire as their numbers, so reordering any enum changes what the server reads.
 */
using System.Collections.Generic;

namespace LogicSer
{
    /// <summary>
    /// One stack in the bag; ItemUUID tells stacks of the same ItemId apart.
    /// </summary>
    public class Item
    {
        public long ItemUUID { get; set; }
        public int ItemId { get; set; }
        /// <summary>
        /// ServerData.CheckItemEnough adds up Count over every stack with the same ItemId, so
        /// stacks of 3 and 4 meet a need of 7 even though neither stack does alone.
        /// </summary>
        public long Count { get; set; }
        public EquipType ItemType { get; set; }
        public ChangeType ChangeType { get; set; }
        public int Star { get; set; }
        public int Level { get; set; }
        /// <summary>
        /// Has the same shape as ResEquipStrengthen.StrengthAttribute, the list a strengthen reply
        /// carries.
        /// </summary>
        public List<Attribute> StrengthAttribute { get; set; } = new List<Attribute>();
    }

    /// <summary>
    /// Stat block; attribute ids 1..23 in "id#value" strings follow the order of the properties.
    /// </summary>
    public class Attribute
    {
        public int Hpmax { get; set; }
        public int Mpmax { get; set; }
        public int Atkmin { get; set; }
        public int Atkmax { get; set; }
        public int Defmin { get; set; }
        public int Defmax { get; set; }
        public int DmgIncr { get; set; }
        public int DmgDesc { get; set; }
        public int Critical { get; set; }
        public int CriticalDmg { get; set; }
        public int Hit { get; set; }
        public int Luck { get; set; }
        public int AtkSpeed { get; set; }
        public int ExpUp { get; set; }
        public int HpPercent { get; set; }
        public int MpPercent { get; set; }
        public int AttackRate { get; set; }
        public int DefRate { get; set; }
        public int SuckBlood { get; set; }
        public int IgnoreDef { get; set; }
        public int Batter { get; set; }
        public int GoldGainUp { get; set; }
        /// <summary>
        /// Counting Hpmax as id 1, this is id 23, the last one.
        /// </summary>
        public int SkillCdDown { get; set; }
    }

    public class Package
    {
        public List<Item> Items { get; set; } = new List<Item>();
    }

    /// <summary>
    /// The player's own state, pushed on connect and after every change the server makes.
    /// </summary>
    public class RoleData
    {
        /// <summary>
        /// ServerData.GetRoleUid and GetRoleLv read straight from the stored RoleData, so they must
        /// not be called before the first RoleData push.
        /// </summary>
        public long Uid { get; set; }
        public string Name { get; set; }
        public int Level { get; set; }
        /// <summary>
        /// Each RoleData push also copies Gold into ServerData.goldCnt.
        /// </summary>
        public long Gold { get; set; }
        public string GuildName { get; set; }
        public int GuildId { get; set; }
        public int PracticeLevel { get; set; }
        /// <summary>
        /// ServerData.GetItemByItemId filters Package.Items and keeps bag order, so the first match
        /// is the first stack in the bag.
        /// </summary>
        public Package Package { get; set; } = new Package();
    }

    /// <summary>
    /// Maps the server runs, by Instance config id.
    /// </summary>
    public class InstanceData
    {
        /// <summary>
        /// An InstanceData push replaces the whole object and raises an event, so pages reading it
        /// should re-read after that event instead of holding on to an old dictionary.
        /// </summary>
        public Dictionary<int, WorldInstance> InstanceList { get; set; } = new Dictionary<int, WorldInstance>();
    }

    /// <summary>
    /// Channels of one map (channel index -> players) and the player's stay time left there.
    /// </summary>
    public class WorldInstance
    {
        public Dictionary<int, int> InstanceList { get; set; } = new Dictionary<int, int>();
        public long LeftTime { get; set; }
    }

    public class EquipCollection
    {
        /// <summary>
        /// Collected item ids (as EquipShow.EquipNeeds writes them) -> the item put in.
        /// </summary>
        public Dictionary<string, int> ItemNameList { get; set; } = new Dictionary<string, int>();
    }

    public class ResEquipCollectionInfo
    {
        /// <summary>
        /// Keyed by EquipShow config Id. The equipment collection page passes a null collection to
        /// a slot whose set has no entry here.
        /// </summary>
        public Dictionary<int, EquipCollection> CollectionInfo { get; set; } = new Dictionary<int, EquipCollection>();
    }

    public class ReqPutEquipOn
    {
        public int CnfId { get; set; }
        public long ItemUid { get; set; }
    }

    public class ResPutEquipOn
    {
        public EquipCollection NewCnf { get; set; } = new EquipCollection();
    }

    /// <summary>
    /// Empty request types serialize to an empty JSON object, so the frame's MsgId is the only
    /// thing that identifies the request.
    /// </summary>
    public class ReqGameInstanceLeave { }
    public class ResGameInstanceLeave { }

    public class ReqGameInstanceEnterMap
    {
        public int CnfMapId { get; set; }
        public int MId { get; set; }
    }

    public class ResGameInstanceEnterMap
    {
        public long LeftSec { get; set; }
    }

    public class RoleBaseInfo
    {
        public RoleKind RoleKind { get; set; }
        public int GuildId { get; set; }
        public bool Red { get; set; }
        public string RoleName { get; set; }
    }

    public class BattleRole
    {
        /// <summary>
        /// BattleInstance uses this as the key in RoleMap, and FindRoleInMap looks roles up by it.
        /// </summary>
        public long Uid { get; set; }
        /// <summary>
        /// BattleInstance names each role object after BattleKind.RoleName, and Role.RoleGuild
        /// reads GuildId from here. Because the property starts non-null, a body without it gives
        /// an empty name and guild 0 instead of throwing.
        /// </summary>
        public RoleBaseInfo BattleKind { get; set; } = new RoleBaseInfo();
    }

    /// <summary>
    /// Pushed after entering a map: everyone on it, monsters included, and the boss owner.
    /// </summary>
    public class InstanceMapRoles
    {
        /// <summary>
        /// On each push BattleInstance first destroys every role it holds and clears the selection,
        /// then builds one child object for each entry here.
        /// </summary>
        public List<BattleRole> Roles { get; set; } = new List<BattleRole>();
        /// <summary>
        /// Copied as is into BattleInstance.bossBelong before InstanceMapChange is raised.
        /// </summary>
        public long BossBelong { get; set; }
    }

    public class ReqSelectTarget
    {
        public long TargetUid { get; set; }
    }

    public class ResSelectTarget { }

    public class ReqGuildSetEnterMinLevel
    {
        public int Level { get; set; }
    }

    public class ResGuildSetEnterMinLevel { }
    public class ReqGuildReward { }
    public class ResGuildReward { }

    public class GuildBulletinNotify
    {
        public string Bulletin { get; set; }
    }

    public class ReqGuildLeaveGuild { }
    public class ResGuildLeaveGuild { }

    public class ReqGuildCreateGuild
    {
        public string GuildName { get; set; }
    }

    public class ResGuildCreateGuild
    {
        public int GuildId { get; set; }
    }

    public class ReqAlterGuildBulletin
    {
        public string Msg { get; set; }
    }

    public class ResAlterGuildBulletin { }
    public class ReqGuildList { }

    public class GuildInfo
    {
        public string GuildName { get; set; }
        public string Owner { get; set; }
        public int NumOfPerson { get; set; }
        public int LevelEnter { get; set; }
    }

    public class ResGuildList
    {
        public List<GuildInfo> List { get; set; } = new List<GuildInfo>();
        public int Max { get; set; }
    }

    public class ReqGuildRequest
    {
        public string GuildName { get; set; }
    }

    public class ResGuildRequest { }
    public class ReqGuildPage { }

    public class GuildPerson
    {
        public long RoleId { get; set; }
        public string Name { get; set; }
        public GuildPersonType TypeOfPerson { get; set; }
        public int Level { get; set; }
        public bool Online { get; set; }
        public long LastOnlineTime { get; set; }
    }

    public class ResGuildPage
    {
        public string Bulletin { get; set; }
        public string GuildName { get; set; }
        public string Owner { get; set; }
        public List<GuildPerson> PersonList { get; set; } = new List<GuildPerson>();
        public List<GuildPerson> RequestList { get; set; } = new List<GuildPerson>();
    }

    public class ReqGuildRequestOption
    {
        /// <summary>
        /// A single request can answer several applicants at once. Reject picks refusal or
        /// acceptance for all of them together.
        /// </summary>
        public List<long> UserId { get; set; } = new List<long>();
        public bool Reject { get; set; }
    }

    public class ResGuildRequestOption { }

    public class ReqGuildDelPerson
    {
        public long PersonUid { get; set; }
    }

    public class ResGuildDelPerson { }

    public class ReqGuildSetOfficer
    {
        public long PersonUid { get; set; }
        /// <summary>
        /// A GuildPersonType value. Its numeric order runs from Member up to GuilderPlus.
        /// </summary>
        public GuildPersonType Tp { get; set; }
    }

    public class ResGuildSetOfficer { }
    public class ReqGuildJoinGongCheng { }
    public class ResGuildJoinGongCheng { }
    public class ReqGuildLookGongCheng { }

    public class ResGuildLookGongCheng
    {
        /// <summary>
        /// Signed-up guild name -> its member count.
        /// </summary>
        public Dictionary<string, int> GuildList { get; set; } = new Dictionary<string, int>();
    }

    public class ReqGuildTouxiShaBaKe { }
    public class ResGuildTouxiShaBaKe { }

    public class ReqTujianRewardTake
    {
        public string MonName { get; set; }
    }

    public class ResTujianRewardTake { }
    public class ReqTujianData { }

    public class ResTujianData
    {
        /// <summary>
        /// Monster name -> kills.
        /// </summary>
        public Dictionary<string, int> KillMap { get; set; } = new Dictionary<string, int>();
        /// <summary>
        /// Monster name -> RewardNeed of the highest tier claimed.
        /// </summary>
        public Dictionary<string, int> TakeList { get; set; } = new Dictionary<string, int>();
    }

    public class ReqPractice { }

    public class ResPractice
    {
        public int Level { get; set; }
    }

    public class ReqEquipStrengthen
    {
        public long ItemUid { get; set; }
    }

    public class ResEquipStrengthen
    {
        /// <summary>
        /// Succeed and Level come together in one reply. StrengthAttribute is a list, so it can
        /// hold more than one stat block.
        /// </summary>
        public bool Succeed { get; set; }
        public int Level { get; set; }
        public List<Attribute> StrengthAttribute { get; set; } = new List<Attribute>();
    }
}
