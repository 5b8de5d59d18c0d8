using System.Collections.Generic;
using System.Linq;
using LogicSer;

/// <summary>
/// Client-side copy of the server's state, replaced by each push the server sends.
/// </summary>
public static class ServerData
{
    private static RoleData roleData;
    public static long goldCnt;
    public static InstanceData instanceData = new InstanceData();
    public static ResEquipCollectionInfo ResEquipCollectionInfo = new ResEquipCollectionInfo();

    /// <summary>
    /// Starts a new connection's state empty: the role counts as arrived only when pushed.
    /// </summary>
    public static void Listen(SocketTcp net)
    {
        roleData = null;
        net.RegistFunc<RoleData>(MsgId.RoleData, data =>
        {
            roleData = data;
            goldCnt = data.Gold;
            Game.EventManager.Send(Game.EventManager.EType.ItemChangeChange);
        });
        net.RegistFunc<InstanceData>(MsgId.InstanceData, data =>
        {
            instanceData = data;
            EventManager.Send("副本刷新");
        });
        net.RegistFunc<ResEquipCollectionInfo>(MsgId.EquipCollectionInfo, data =>
        {
            ResEquipCollectionInfo = data;
        });
    }

    public static RoleData GetRoleData()
    {
        return roleData;
    }

    public static long GetRoleUid()
    {
        return roleData.Uid;
    }

    public static int GetRoleLv()
    {
        return roleData.Level;
    }

    /// <summary>
    /// The bag's stacks of that item, in bag order.
    /// </summary>
    public static List<Item> GetItemByItemId(int itemId)
    {
        return roleData.Package.Items.Where(item => item.ItemId == itemId).ToList();
    }

    public static bool CheckItemEnough(int itemId, int count)
    {
        return GetItemByItemId(itemId).Sum(item => item.Count) >= count;
    }
}
