// Stand-in for the game server, which cannot be had: it keeps one player's world from a JSON file
// and answers the client's requests from it and the config tables. This file holds the network
// side and the request handlers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using LogicSer;

namespace GameServerStub
{
    /// <summary>
    /// Listens for clients; each connection has its own reader thread, and every request is handled
    /// under one lock on the world. A request with MsgId X (body ReqX) gets a reply with the same
    /// MsgId (body ResX); pushes follow the reply.
    /// </summary>
    public class GameServer
    {
        public World World;
        readonly object gate = new object();
        readonly List<TcpClient> clients = new List<TcpClient>();
        readonly Random random = new Random();
        TcpListener listener;

        public GameServer(World world)
        {
            World = world;
        }

        /// <summary>
        /// Port 0 takes any free port; returns the port listened on.
        /// </summary>
        public int Start(string host, int port)
        {
            // The tables load lazily and unsynchronized, so load them here before any client.
            PlanTable.ConfigManager.GetGlobalData();
            IPAddress address;
            if (!IPAddress.TryParse(host, out address))
            {
                address = Dns.GetHostAddresses(host)[0];
            }
            listener = new TcpListener(address, port);
            listener.Start();
            var accept = new Thread(AcceptLoop) { IsBackground = true };
            accept.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            listener.Stop();
            lock (clients)
            {
                foreach (var client in clients)
                {
                    client.Close();
                }
                clients.Clear();
            }
        }

        void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    var client = listener.AcceptTcpClient();
                    lock (clients)
                    {
                        clients.Add(client);
                    }
                    var reader = new Thread(() => Serve(client)) { IsBackground = true };
                    reader.Start();
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        void Serve(TcpClient client)
        {
            try
            {
                var stream = client.GetStream();
                lock (gate)
                {
                    Send(stream, MsgId.RoleData, World.ToRoleData());
                    Send(stream, MsgId.InstanceData, World.ToInstanceData());
                    Send(stream, MsgId.EquipCollectionInfo, World.ToCollectionInfo());
                }
                KeyValuePair<MsgId, string>? frame;
                while ((frame = SocketTcp.ReadFrame(stream)) != null)
                {
                    lock (gate)
                    {
                        try
                        {
                            Handle(stream, frame.Value.Key, frame.Value.Value);
                        }
                        catch (Exception e) when (!(e is IOException || e is ObjectDisposedException))
                        {
                            Console.Error.WriteLine("GameServer: {0} failed: {1}", frame.Value.Key, e);
                        }
                    }
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
            finally
            {
                lock (clients)
                {
                    clients.Remove(client);
                }
                client.Close();
            }
        }

        static void Send(Stream stream, MsgId id, object body)
        {
            SocketTcp.WriteFrame(stream, id, body);
        }

        static T Read<T>(string json) where T : new()
        {
            return string.IsNullOrWhiteSpace(json) ? new T() : JsonSerializer.Deserialize<T>(json) ?? new T();
        }

        /// <summary>
        /// Sends to every connected client; one that has gone away is skipped.
        /// </summary>
        void Broadcast(MsgId id, object body)
        {
            List<TcpClient> all;
            lock (clients)
            {
                all = clients.ToList();
            }
            foreach (var client in all)
            {
                try
                {
                    Send(client.GetStream(), id, body);
                }
                catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                }
            }
        }

        void Handle(Stream s, MsgId id, string json)
        {
            var w = World;
            var role = w.Role;
            var guild = w.GuildOf(role.Uid);
            switch (id)
            {
                case MsgId.GuildList:
                {
                    var res = new ResGuildList { Max = w.MaxMembers };
                    foreach (var g in w.Guilds)
                    {
                        res.List.Add(new GuildInfo { GuildName = g.Name, Owner = w.NameOf(g.Leader()), NumOfPerson = g.Members.Count, LevelEnter = g.LevelEnter });
                    }
                    Send(s, id, res);
                    break;
                }
                case MsgId.GuildRequest:
                {
                    var req = Read<ReqGuildRequest>(json);
                    var g = w.Guilds.FirstOrDefault(x => x.Name == req.GuildName);
                    if (g != null && !g.Requests.Contains(role.Uid))
                    {
                        g.Requests.Add(role.Uid);
                    }
                    Send(s, id, new ResGuildRequest());
                    break;
                }
                case MsgId.GuildCreateGuild:
                {
                    var req = Read<ReqGuildCreateGuild>(json);
                    if (guild == null && !string.IsNullOrEmpty(req.GuildName) && w.Guilds.All(g => g.Name != req.GuildName))
                    {
                        guild = new Guild
                        {
                            Id = w.Guilds.Count == 0 ? 1 : w.Guilds.Max(g => g.Id) + 1,
                            Name = req.GuildName,
                            Members = new List<GuildMember> { new GuildMember { Uid = role.Uid, Type = GuildPersonType.GuilderPlus } },
                            Requests = w.Applicants.Where(uid => w.GuildOf(uid) == null).ToList(),
                        };
                        w.Guilds.Add(guild);
                        Send(s, id, new ResGuildCreateGuild { GuildId = guild.Id });
                    }
                    Send(s, MsgId.RoleData, w.ToRoleData());
                    break;
                }
                case MsgId.GuildPage:
                {
                    var res = new ResGuildPage();
                    if (guild != null)
                    {
                        res.Bulletin = guild.Bulletin;
                        res.GuildName = guild.Name;
                        res.Owner = w.NameOf(guild.Leader());
                        res.PersonList = guild.Members.Select(m => w.Person(m.Uid, m.Type)).ToList();
                        res.RequestList = guild.Requests.Select(uid => w.Person(uid, GuildPersonType.Member)).ToList();
                    }
                    Send(s, id, res);
                    break;
                }
                case MsgId.GuildRequestOption:
                {
                    var req = Read<ReqGuildRequestOption>(json);
                    foreach (var uid in guild == null ? new List<long>() : req.UserId)
                    {
                        // One who has joined a guild meanwhile is dropped; with the guild full the
                        // request stays.
                        bool join = !req.Reject && w.GuildOf(uid) == null;
                        if (!guild.Requests.Contains(uid) || (join && guild.Members.Count >= w.MaxMembers))
                        {
                            continue;
                        }
                        guild.Requests.Remove(uid);
                        if (join)
                        {
                            guild.Members.Add(new GuildMember { Uid = uid, Type = GuildPersonType.Member });
                        }
                    }
                    Send(s, id, new ResGuildRequestOption());
                    break;
                }
                case MsgId.GuildDelPerson:
                {
                    var req = Read<ReqGuildDelPerson>(json);
                    var m = guild == null ? null : guild.Member(req.PersonUid);
                    if (m != null && m.Uid != role.Uid && m.Type != GuildPersonType.GuilderPlus)
                    {
                        guild.Members.Remove(m);
                    }
                    Send(s, id, new ResGuildDelPerson());
                    break;
                }
                case MsgId.GuildSetOfficer:
                {
                    var req = Read<ReqGuildSetOfficer>(json);
                    var m = guild == null ? null : guild.Member(req.PersonUid);
                    bool handOver = req.Tp == GuildPersonType.GuilderPlus;
                    // Only the leader can hand the guild over.
                    if (m != null && m.Uid != role.Uid && (!handOver || guild.Member(role.Uid).Type == GuildPersonType.GuilderPlus))
                    {
                        m.Type = req.Tp;
                        if (handOver)
                        {
                            guild.Member(role.Uid).Type = GuildPersonType.Member;
                        }
                    }
                    Send(s, id, new ResGuildSetOfficer());
                    Send(s, MsgId.RoleData, w.ToRoleData());
                    break;
                }
                case MsgId.AlterGuildBulletin:
                {
                    var req = Read<ReqAlterGuildBulletin>(json);
                    if (guild != null)
                    {
                        guild.Bulletin = req.Msg ?? "";
                    }
                    Send(s, id, new ResAlterGuildBulletin());
                    if (guild != null)
                    {
                        Broadcast(MsgId.GuildBulletinNotify, new GuildBulletinNotify { Bulletin = guild.Bulletin });
                    }
                    break;
                }
                case MsgId.GuildSetEnterMinLevel:
                {
                    var req = Read<ReqGuildSetEnterMinLevel>(json);
                    if (guild != null)
                    {
                        guild.LevelEnter = req.Level;
                    }
                    Send(s, id, new ResGuildSetEnterMinLevel());
                    break;
                }
                case MsgId.GuildReward:
                {
                    var today = DateTime.Now.ToString("yyyy-MM-dd");
                    if (role.LastSignDay != today)
                    {
                        role.LastSignDay = today;
                        w.Give(role.SignReward);
                    }
                    Send(s, id, new ResGuildReward());
                    Send(s, MsgId.RoleData, w.ToRoleData());
                    break;
                }
                case MsgId.GuildLeaveGuild:
                {
                    var self = guild == null ? null : guild.Member(role.Uid);
                    if (self != null)
                    {
                        guild.Members.Remove(self);
                        if (guild.Members.Count == 0)
                        {
                            w.Guilds.Remove(guild);
                        }
                        else if (self.Type == GuildPersonType.GuilderPlus)
                        {
                            var top = guild.Members.Max(m => m.Type);
                            guild.Members.First(m => m.Type == top).Type = GuildPersonType.GuilderPlus;
                        }
                    }
                    Send(s, id, new ResGuildLeaveGuild());
                    Send(s, MsgId.RoleData, w.ToRoleData());
                    break;
                }
                case MsgId.GuildJoinGongCheng:
                {
                    int token = PlanTable.ConfigManager.GetGlobalData().TouXiangId;
                    if (guild != null && w.CountOf(token) >= 1)
                    {
                        guild.Siege = true;
                        w.Take(token, 1);
                    }
                    Send(s, id, new ResGuildJoinGongCheng());
                    Send(s, MsgId.RoleData, w.ToRoleData());
                    break;
                }
                case MsgId.GuildLookGongCheng:
                {
                    var res = new ResGuildLookGongCheng();
                    foreach (var g in w.Guilds.Where(g => g.Siege))
                    {
                        res.GuildList[g.Name] = g.Members.Count;
                    }
                    Send(s, id, res);
                    break;
                }
                case MsgId.GuildTouxiShaBaKe:
                    Send(s, id, new ResGuildTouxiShaBaKe());
                    break;
                case MsgId.SelectTarget:
                    Send(s, id, new ResSelectTarget());
                    break;
                case MsgId.GameInstanceEnterMap:
                    EnterMap(s, Read<ReqGameInstanceEnterMap>(json));
                    break;
                case MsgId.GameInstanceLeave:
                    LeaveMap();
                    Send(s, id, new ResGameInstanceLeave());
                    Send(s, MsgId.InstanceData, w.ToInstanceData());
                    break;
                case MsgId.PutEquipOn:
                {
                    var req = Read<ReqPutEquipOn>(json);
                    var cnf = PlanTable.ConfigManager.GetConfigById<PlanTable.EquipShow>(req.CnfId);
                    var item = role.Items.FirstOrDefault(i => i.ItemUUID == req.ItemUid);
                    if (cnf != null && item != null)
                    {
                        var name = item.ItemId.ToString();
                        Dictionary<string, int> names;
                        if (!w.Collection.TryGetValue(cnf.Id, out names))
                        {
                            names = new Dictionary<string, int>();
                        }
                        if (cnf.EquipNeeds.Contains(name) && !names.ContainsKey(name))
                        {
                            w.Collection[cnf.Id] = names;
                            item.Count -= 1;
                            if (item.Count <= 0)
                            {
                                role.Items.Remove(item);
                            }
                            names[name] = item.ItemId;
                            if (names.Count >= cnf.EquipNeeds.Count)
                            {
                                w.Give(cnf.Reward);
                            }
                        }
                    }
                    Send(s, id, new ResPutEquipOn { NewCnf = w.CollectionOf(req.CnfId) });
                    Send(s, MsgId.RoleData, w.ToRoleData());
                    Send(s, MsgId.EquipCollectionInfo, w.ToCollectionInfo());
                    break;
                }
                case MsgId.Practice:
                {
                    var cnf = PlanTable.ConfigManager.GetConfigById<PlanTable.Saṃsāra>(role.PracticeLevel + 1);
                    if (cnf != null && role.Gold >= cnf.NeedGold && w.Has(new[] { cnf.Item }))
                    {
                        role.Gold -= cnf.NeedGold;
                        w.Take(new[] { cnf.Item });
                        role.PracticeLevel += 1;
                    }
                    Send(s, id, new ResPractice { Level = role.PracticeLevel });
                    Send(s, MsgId.RoleData, w.ToRoleData());
                    break;
                }
                case MsgId.EquipStrengthen:
                {
                    var req = Read<ReqEquipStrengthen>(json);
                    var item = role.Items.FirstOrDefault(i => i.ItemUUID == req.ItemUid);
                    var cnf = item == null ? null : PlanTable.ConfigManager.GetConfigById<PlanTable.EquipStrengthUp>(item.Level + 1);
                    var res = new ResEquipStrengthen();
                    if (cnf != null && w.Has(cnf.NeedItem))
                    {
                        w.Take(cnf.NeedItem);
                        res.Succeed = random.Next(100) < w.StrengthenRate;
                        if (res.Succeed)
                        {
                            item.Level += 1;
                        }
                    }
                    if (item != null)
                    {
                        res.Level = item.Level;
                        res.StrengthAttribute = item.StrengthAttribute.ToList();
                    }
                    Send(s, id, res);
                    Send(s, MsgId.RoleData, w.ToRoleData());
                    break;
                }
                case MsgId.TujianData:
                    Send(s, id, new ResTujianData { KillMap = new Dictionary<string, int>(w.Kills), TakeList = new Dictionary<string, int>(w.Taken) });
                    break;
                case MsgId.TujianRewardTake:
                {
                    var req = Read<ReqTujianRewardTake>(json);
                    int taken, kills;
                    w.Taken.TryGetValue(req.MonName ?? "", out taken);
                    w.Kills.TryGetValue(req.MonName ?? "", out kills);
                    var tier = PlanTable.ConfigManager.GetConfigList<PlanTable.TujianShow>()
                        .FirstOrDefault(t => t.MonName == req.MonName && t.RewardNeed > taken);
                    if (tier != null && kills >= tier.RewardNeed)
                    {
                        w.Taken[req.MonName] = tier.RewardNeed;
                        w.Give(tier.Reward);
                    }
                    Send(s, id, new ResTujianRewardTake());
                    Send(s, MsgId.RoleData, w.ToRoleData());
                    break;
                }
            }
        }

        /// <summary>
        /// Pays the entry cost when no time is left on a timed map, puts the role on the channel,
        /// then replies and pushes the channels and the roles on the map. When the cost cannot be
        /// paid the role stays out: no reply and no roles push.
        /// </summary>
        void EnterMap(Stream s, ReqGameInstanceEnterMap req)
        {
            var w = World;
            var map = w.FindMap(req.CnfMapId);
            var cnf = PlanTable.ConfigManager.GetConfigById<PlanTable.Instance>(req.CnfMapId);
            long leftSec = 0;
            bool paid = false;
            bool entered = false;
            if (map != null && cnf != null)
            {
                if (map.LeftTime > 0)
                {
                    leftSec = map.LeftTime;
                    entered = true;
                }
                else if (cnf.EnterTimeLimit > 0)
                {
                    if (w.Has(cnf.EnterNeed))
                    {
                        w.Take(cnf.EnterNeed);
                        map.LeftTime = cnf.EnterTimeLimit * 60L;
                        leftSec = map.LeftTime;
                        paid = true;
                        entered = true;
                    }
                }
                else
                {
                    entered = true;
                }
            }
            if (entered)
            {
                LeaveMap();
                int count;
                map.Channels.TryGetValue(req.MId, out count);
                map.Channels[req.MId] = count + 1;
                w.InMap = map.Id;
                w.InChannel = req.MId;
            }
            if (entered)
            {
                Send(s, MsgId.GameInstanceEnterMap, new ResGameInstanceEnterMap { LeftSec = leftSec });
            }
            if (paid)
            {
                Send(s, MsgId.RoleData, w.ToRoleData());
            }
            Send(s, MsgId.InstanceData, w.ToInstanceData());
            if (entered)
            {
                Send(s, MsgId.InstanceMapRoles, MapRoles(map));
            }
        }

        /// <summary>
        /// Takes the role off the channel he is on, if any.
        /// </summary>
        void LeaveMap()
        {
            var w = World;
            var map = w.FindMap(w.InMap);
            int count;
            if (map != null && map.Channels.TryGetValue(w.InChannel, out count))
            {
                map.Channels[w.InChannel] = Math.Max(0, count - 1);
            }
            w.InMap = 0;
            w.InChannel = 0;
        }

        /// <summary>
        /// The role first, then the map's players in world order, then its monsters.
        /// </summary>
        InstanceMapRoles MapRoles(Map map)
        {
            var w = World;
            var res = new InstanceMapRoles { BossBelong = map.BossBelong };
            var guild = w.GuildOf(w.Role.Uid);
            res.Roles.Add(Battler(w.Role.Uid, RoleKind.RoleTypePlayer, guild == null ? 0 : guild.Id, false, w.Role.Name));
            foreach (var uid in map.Players.Where(uid => uid != w.Role.Uid))
            {
                var p = w.FindPlayer(uid);
                if (p != null)
                {
                    var g = w.GuildOf(uid);
                    res.Roles.Add(Battler(uid, RoleKind.RoleTypePlayer, g == null ? 0 : g.Id, p.Red, p.Name));
                }
            }
            for (int i = 0; i < map.Monsters.Count; i++)
            {
                res.Roles.Add(Battler(9000000 + i, RoleKind.RoleTypeMonster, 0, false, map.Monsters[i]));
            }
            return res;
        }

        static BattleRole Battler(long uid, RoleKind kind, int guildId, bool red, string name)
        {
            return new BattleRole { Uid = uid, BattleKind = new RoleBaseInfo { RoleKind = kind, GuildId = guildId, Red = red, RoleName = name } };
        }
    }

    public static class Program
    {
        /// <summary>
        /// args[0] is the world file (default world.json beside the program); the address is the
        /// setting GAME_SERVER ("host:port", default 127.0.0.1:7100). Runs until killed.
        /// </summary>
        public static void Main(string[] args)
        {
            var path = args.Length > 0 ? args[0] : Path.Combine(AppContext.BaseDirectory, "world.json");
            var address = Environment.GetEnvironmentVariable("GAME_SERVER");
            if (string.IsNullOrEmpty(address))
            {
                address = "127.0.0.1:7100";
            }
            var parts = address.Split(':');
            var server = new GameServer(World.Load(path));
            int port = server.Start(parts[0], int.Parse(parts[1]));
            Console.WriteLine("GameServer listening on {0}:{1}", parts[0], port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
