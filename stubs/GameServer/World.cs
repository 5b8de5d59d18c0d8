// Stand-in for the game server, which cannot be had: it keeps one player's world from a JSON file
// and answers the client's requests from it and the config tables. This file holds the world.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using LogicSer;

namespace GameServerStub
{
    /// <summary>
    /// The player's world as world.json gives it; a guild's members are the only record of who is
    /// in which guild.
    /// </summary>
    public class World
    {
        public Role Role { get; set; } = new Role();
        public List<Player> Players { get; set; } = new List<Player>();
        public List<Guild> Guilds { get; set; } = new List<Guild>();
        public int MaxMembers { get; set; }
        /// <summary>
        /// Guildless players who ask to join any guild the player creates.
        /// </summary>
        public List<long> Applicants { get; set; } = new List<long>();
        public List<Map> Maps { get; set; } = new List<Map>();
        /// <summary>
        /// Monster id string -> kills.
        /// </summary>
        public Dictionary<string, int> Kills { get; set; } = new Dictionary<string, int>();
        /// <summary>
        /// Monster id string -> RewardNeed of the highest tier claimed.
        /// </summary>
        public Dictionary<string, int> Taken { get; set; } = new Dictionary<string, int>();
        /// <summary>
        /// EquipShow id -> collected item id string -> item id.
        /// </summary>
        public Dictionary<int, Dictionary<string, int>> Collection { get; set; } = new Dictionary<int, Dictionary<string, int>>();
        /// <summary>
        /// Percent chance that an enhancement succeeds.
        /// </summary>
        public int StrengthenRate { get; set; }

        /// <summary>
        /// Map and channel the role is on (not saved); InMap 0 when on none.
        /// </summary>
        public int InMap;
        public int InChannel;

        public static World Load(string path)
        {
            return JsonSerializer.Deserialize<World>(File.ReadAllText(path));
        }

        public static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        public Guild GuildOf(long uid)
        {
            return Guilds.FirstOrDefault(g => g.Members.Any(m => m.Uid == uid));
        }

        public Player FindPlayer(long uid)
        {
            return Players.FirstOrDefault(p => p.Uid == uid);
        }

        public Map FindMap(int id)
        {
            return Maps.FirstOrDefault(m => m.Id == id);
        }

        public string NameOf(long uid)
        {
            if (uid == Role.Uid)
            {
                return Role.Name;
            }
            var p = FindPlayer(uid);
            return p == null ? "" : p.Name;
        }

        /// <summary>
        /// A roster or request row; the role himself is always online.
        /// </summary>
        public GuildPerson Person(long uid, GuildPersonType type)
        {
            var person = new GuildPerson { RoleId = uid, Name = NameOf(uid), TypeOfPerson = type };
            if (uid == Role.Uid)
            {
                person.Level = Role.Level;
                person.Online = true;
                return person;
            }
            var p = FindPlayer(uid);
            if (p != null)
            {
                person.Level = p.Level;
                person.Online = p.Online;
                person.LastOnlineTime = p.Online ? 0 : Now() - p.LastOnline;
            }
            return person;
        }

        public RoleData ToRoleData()
        {
            var guild = GuildOf(Role.Uid);
            foreach (var item in Role.Items)
            {
                item.ItemType = ItemShow.GetItemType(item.ItemId);
            }
            return new RoleData
            {
                Uid = Role.Uid,
                Name = Role.Name,
                Level = Role.Level,
                Gold = Role.Gold,
                GuildName = guild == null ? "" : guild.Name,
                GuildId = guild == null ? 0 : guild.Id,
                PracticeLevel = Role.PracticeLevel,
                Package = new Package { Items = Role.Items.ToList() },
            };
        }

        public InstanceData ToInstanceData()
        {
            var data = new InstanceData();
            foreach (var map in Maps)
            {
                data.InstanceList[map.Id] = new WorldInstance { InstanceList = new Dictionary<int, int>(map.Channels), LeftTime = map.LeftTime };
            }
            return data;
        }

        public LogicSer.EquipCollection CollectionOf(int setId)
        {
            Dictionary<string, int> names;
            Collection.TryGetValue(setId, out names);
            return new LogicSer.EquipCollection { ItemNameList = names == null ? new Dictionary<string, int>() : new Dictionary<string, int>(names) };
        }

        public ResEquipCollectionInfo ToCollectionInfo()
        {
            var info = new ResEquipCollectionInfo();
            foreach (var setId in Collection.Keys)
            {
                info.CollectionInfo[setId] = CollectionOf(setId);
            }
            return info;
        }

        /// <summary>
        /// Item 1 is gold.
        /// </summary>
        public long CountOf(int itemId)
        {
            return itemId == 1 ? Role.Gold : Role.Items.Where(i => i.ItemId == itemId).Sum(i => i.Count);
        }

        public bool Has(IEnumerable<string> items)
        {
            return items.Select(item => item.SplitAttribute()).GroupBy(p => p.itemId).All(g => CountOf(g.Key) >= g.Sum(p => p.count));
        }

        public void Take(IEnumerable<string> items)
        {
            foreach (var (id, count) in items.Select(item => item.SplitAttribute()))
            {
                Take(id, count);
            }
        }

        /// <summary>
        /// Takes from the stacks of that id in bag order, dropping emptied stacks.
        /// </summary>
        public void Take(int itemId, long count)
        {
            if (itemId == 1)
            {
                Role.Gold -= count;
                return;
            }
            foreach (var stack in Role.Items.Where(i => i.ItemId == itemId).ToList())
            {
                if (count <= 0)
                {
                    break;
                }
                long n = Math.Min(count, stack.Count);
                stack.Count -= n;
                count -= n;
                if (stack.Count <= 0)
                {
                    Role.Items.Remove(stack);
                }
            }
        }

        public void Give(IEnumerable<string> items)
        {
            foreach (var (id, count) in items.Select(item => item.SplitAttribute()))
            {
                Give(id, count);
            }
        }

        /// <summary>
        /// Plain items stack onto an existing stack; equipment gets one new stack per piece.
        /// </summary>
        public void Give(int itemId, long count)
        {
            if (itemId == 1)
            {
                Role.Gold += count;
                return;
            }
            var type = ItemShow.GetItemType(itemId);
            if (type >= EquipType.ItemTypeAliasItemMAX)
            {
                var stack = Role.Items.FirstOrDefault(i => i.ItemId == itemId);
                if (stack != null)
                {
                    stack.Count += count;
                }
                else
                {
                    NewStack(itemId, count, type);
                }
                return;
            }
            for (long k = 0; k < count; k++)
            {
                NewStack(itemId, 1, type);
            }
        }

        void NewStack(int itemId, long count, EquipType type)
        {
            var cnf = PlanTable.ConfigManager.GetConfigById<PlanTable.Item>(itemId);
            Role.Items.Add(new Item
            {
                ItemUUID = Role.Items.Count == 0 ? 1 : Role.Items.Max(i => i.ItemUUID) + 1,
                ItemId = itemId,
                Count = count,
                ItemType = type,
                Star = cnf == null ? 0 : cnf.Star,
            });
        }
    }

    public class Role
    {
        public long Uid { get; set; }
        public string Name { get; set; }
        public int Level { get; set; }
        public long Gold { get; set; }
        public int PracticeLevel { get; set; }
        public List<Item> Items { get; set; } = new List<Item>();
        /// <summary>
        /// "itemId#count" given by the guild sign-in, once per calendar day.
        /// </summary>
        public List<string> SignReward { get; set; } = new List<string>();
        /// <summary>
        /// yyyy-MM-dd of the last sign-in; "" when never.
        /// </summary>
        public string LastSignDay { get; set; } = "";
    }

    public class Player
    {
        public long Uid { get; set; }
        public string Name { get; set; }
        public int Level { get; set; }
        public bool Online { get; set; }
        /// <summary>
        /// Unix seconds of their last time online.
        /// </summary>
        public long LastOnline { get; set; }
        /// <summary>
        /// Red-named.
        /// </summary>
        public bool Red { get; set; }
    }

    public class Guild
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Bulletin { get; set; } = "";
        public int LevelEnter { get; set; }
        /// <summary>
        /// Signed up for the siege.
        /// </summary>
        public bool Siege { get; set; }
        public List<GuildMember> Members { get; set; } = new List<GuildMember>();
        /// <summary>
        /// Uids asking to join.
        /// </summary>
        public List<long> Requests { get; set; } = new List<long>();

        public GuildMember Member(long uid)
        {
            return Members.FirstOrDefault(m => m.Uid == uid);
        }

        /// <summary>
        /// Uid of the GuilderPlus member, 0 when none.
        /// </summary>
        public long Leader()
        {
            var leader = Members.FirstOrDefault(m => m.Type == GuildPersonType.GuilderPlus);
            return leader == null ? 0 : leader.Uid;
        }
    }

    public class GuildMember
    {
        public long Uid { get; set; }
        [JsonConverter(typeof(JsonStringEnumConverter<GuildPersonType>))]
        public GuildPersonType Type { get; set; }
    }

    public class Map
    {
        /// <summary>
        /// The PlanTable.Instance config id.
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Channel index -> players.
        /// </summary>
        public Dictionary<int, int> Channels { get; set; } = new Dictionary<int, int>();
        /// <summary>
        /// Unix seconds when the player's time on the map runs out.
        /// </summary>
        public long EndTime;
        /// <summary>
        /// Seconds the player has left on the map (never below 0); kept as EndTime so it counts
        /// down in real time.
        /// </summary>
        public long LeftTime
        {
            get { return Math.Max(0, EndTime - World.Now()); }
            set { EndTime = World.Now() + value; }
        }
        /// <summary>
        /// Uids of the other players on the map.
        /// </summary>
        public List<long> Players { get; set; } = new List<long>();
        public List<string> Monsters { get; set; } = new List<string>();
        /// <summary>
        /// Uid of the boss owner, 0 when none.
        /// </summary>
        public long BossBelong { get; set; }
    }
}
