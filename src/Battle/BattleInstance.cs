using System.Collections.Generic;
using LogicSer;
using PlanTable;
using UnityEngine;

public static class BattleAreaManager
{
    private static readonly Dictionary<BattleType, BattleInstance> battles = new Dictionary<BattleType, BattleInstance>();

    public static void Regist(BattleType type, BattleInstance battle)
    {
        battles[type] = battle;
    }

    /// <summary>
    /// Null until a battle of that type has been initialised.
    /// </summary>
    public static BattleInstance GetBattle(BattleType type)
    {
        BattleInstance battle;
        battles.TryGetValue(type, out battle);
        return battle;
    }
}

/// <summary>
/// The map the player is on: its config and channel (set on entering), the roles on it (one child
/// object each, from the server's push) and the chosen target.
/// </summary>
public class BattleInstance : MonoBehaviour
{
    public int index;
    public Instance curMapCnf;
    public Game.Role lastSelectRole;
    public long bossBelong;
    public Dictionary<long, Game.Role> RoleMap = new Dictionary<long, Game.Role>();

    /// <summary>
    /// Registers the battle under its type and fills it from each InstanceMapRoles push, then
    /// raises InstanceMapChange.
    /// </summary>
    public void InitState(BattleType type)
    {
        BattleAreaManager.Regist(type, this);
        LogicService.GetInstance().net.RegistFunc<InstanceMapRoles>(MsgId.InstanceMapRoles, res =>
        {
            ClearAllMon(false);
            foreach (var bean in res.Roles)
            {
                var role = new GameObject(bean.BattleKind.RoleName).AddComponent<Game.Role>();
                role.transform.SetParent(transform);
                role.roleNetBean = bean;
                role.SetSelect(false);
                RoleMap[bean.Uid] = role;
            }
            bossBelong = res.BossBelong;
            EventManager.Send(EventManager.EType.InstanceMapChange);
        });
    }

    public Game.Role FindRoleInMap(long uid)
    {
        Game.Role role;
        RoleMap.TryGetValue(uid, out role);
        return role;
    }

    /// <summary>
    /// Removes every role and the selection. The flag's meaning is not visible from the callers;
    /// it has no effect here.
    /// </summary>
    public void ClearAllMon(bool flag)
    {
        foreach (var role in RoleMap.Values)
        {
            DestroyImmediate(role.gameObject);
        }
        RoleMap.Clear();
        lastSelectRole = null;
    }
}

namespace Game
{
    public class Role : MonoBehaviour
    {
        public BattleRole roleNetBean;

        /// <summary>
        /// Shows or hides the role's selection mark.
        /// </summary>
        public void SetSelect(bool selected)
        {
            transform.Find("select").gameObject.SetActive(selected);
        }

        public int RoleGuild()
        {
            return roleNetBean.BattleKind.GuildId;
        }
    }
}
