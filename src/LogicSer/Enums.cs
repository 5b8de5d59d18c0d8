namespace LogicSer
{
    /// <summary>
    /// Message ids of the client/server protocol; requests and their replies share one id, the
    /// last four are pushes the server sends on its own.
    /// </summary>
    public enum MsgId
    {
        PutEquipOn = 1,
        GameInstanceLeave,
        GameInstanceEnterMap,
        GuildSetEnterMinLevel,
        GuildReward,
        GuildBulletinNotify,
        GuildLeaveGuild,
        GuildCreateGuild,
        AlterGuildBulletin,
        GuildList,
        GuildRequest,
        GuildPage,
        GuildRequestOption,
        GuildDelPerson,
        GuildSetOfficer,
        SelectTarget,
        TujianRewardTake,
        GuildJoinGongCheng,
        GuildLookGongCheng,
        TujianData,
        GuildTouxiShaBaKe,
        Practice,
        EquipStrengthen,
        RoleData,
        InstanceData,
        EquipCollectionInfo,
        InstanceMapRoles,
    }

    /// <summary>
    /// Guild ranks from lowest to highest; GuilderFu is the deputy, GuilderPlus the leader.
    /// </summary>
    public enum GuildPersonType
    {
        Member,
        Officer,
        GuilderFu,
        GuilderPlus,
    }

    /// <summary>
    /// Equipment kinds come first; ItemTypeAliasItemMAX marks their end, plain items follow it.
    /// </summary>
    public enum EquipType
    {
        ItemTypeWEAPON,
        ItemTypeCLOTHMAN,
        ItemTypeHET,
        ItemTypeNECKLACE,
        ItemTypeHAND,
        ItemTypeRING,
        ItemTypeBELT,
        ItemTypeSHOES,
        ItemTypeMEDAL,
        ItemTypeMASK,
        ItemTypeHorseMedal,
        ItemTypeDrum,
        ItemTypeAliasItemMAX,
        ItemTypeItem,
    }

    public enum ChangeType
    {
        None,
        Cover,
    }

    public enum BattleType
    {
        InstanceBattle,
    }

    public enum RoleKind
    {
        RoleTypePlayer,
        RoleTypeMonster,
    }
}
