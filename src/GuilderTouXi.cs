/*
 * Runs a siege panel where the guild owner sends GuildTouxiShaBaKe. The request goes out only if
 * at least 20 roles from the player's own guild were counted in the instance battle when the panel
 * was enabled. The panel closes when the server replies.
 */
using Game;
using LogicSer;
using UnityEngine;
using UnityEngine.UI;

public class GuilderTouXi : MonoBehaviour
{

    /// <summary>
    /// Recounted only by OnEnable, and it stays 0 until a count has run.
    /// </summary>
    private int peopleCnt = 0;
    // Use this for initialization
    void Awake()
    {
        Utils.Btn(transform.Find("closeBtn"), () =>
        {
            gameObject.SetActive(false);
        });

        Utils.Btn(transform.Find("confirmBtn"), () =>
         {
             if (Guild.guildPersonSelfType != GuildPersonType.GuilderPlus)
             {
                 ExtentOfTips.Fly("不是会长没有操作权限");
                 return;
             }
             // For example, 19 counted members are refused here, while 20 members go on to the
             // confirm prompt.
             if (peopleCnt < 20)
             {
                 ExtentOfTips.Fly("'人数不足20人，去送吗？");
                 return;
             }
             ExtentOfTips.Confirm("准备好了就上？", () =>
               {
                   LogicService.GetInstance().net.SendAndListen<ReqGuildTouxiShaBaKe, ResGuildTouxiShaBaKe>(MsgId.GuildTouxiShaBaKe, (res) =>
                   {
                       gameObject.SetActive(false);
                   }, false);
               });
         });
    }

    private void OnEnable()
    {
        var battle = BattleAreaManager.GetBattle(BattleType.InstanceBattle);
        if (battle.curMapCnf == null) //表示不在攻城战
        {
            // Returning here leaves peopleCnt and the label as the previous count set them.
            return;
        }
        peopleCnt = 0;
        int guildId = ServerData.GetRoleData().GuildId;
        // This counts every entry in RoleMap whose RoleGuild equals the player's GuildId.
        foreach (var role in battle.RoleMap)
        {

            if (role.Value.RoleGuild() == guildId)
            {
                peopleCnt++;
            }
        }

        Utils.Find<Text>(transform, "peopleCnt").text = string.Format("栈道本行会人员数量{0}人", peopleCnt);
    }
}
