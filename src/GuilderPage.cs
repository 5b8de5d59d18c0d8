/*
 * Runs the siege sign-up panel. Submitting is allowed only to a GuilderPlus who holds an item
 * whose id matches the global TouXiangId. OnEnable checks the inventory, shows the first matching
 * item in a slot and records whether one exists. An item-change event re-runs that check while the
 * panel is active. A separate view lists the guilds signed up and how many people each has.
 */
using Game;
using LogicSer;
using PlanTable;
using UnityEngine;
using UnityEngine.UI;
using Item = LogicSer.Item;

public class GuilderPage : MonoBehaviour
{
    /// <summary>
    /// This flag is written only by OnEnable and decides whether confirmBtn sends the sign-up.
    /// </summary>
    bool hasTouXiang;

    void Awake()
    {
        Utils.Btn(transform.Find("closeBtn"), () =>
        {
            gameObject.SetActive(false);
        });

        var net = LogicService.GetInstance().net;
        Utils.Btn(transform.Find("confirmBtn"), () =>
        {
            // The rank comes from Guild's static field, so it reflects the last guild page load.
            if (Guild.guildPersonSelfType != GuildPersonType.GuilderPlus)
            {
                ExtentOfTips.Fly("非会长无法提交");
                return;
            }
            if (!hasTouXiang)
            {
                ExtentOfTips.Fly("你没有头像可以提交");
                return;
            }
            ExtentOfTips.Confirm("确定参加攻城战吗？", () =>
            {
                net.SendAndListen<ReqGuildJoinGongCheng, ResGuildJoinGongCheng>(MsgId.GuildJoinGongCheng, (res) =>
                {
                    ExtentOfTips.Fly("提交成功,请等待周六8-10点的战斗吧");
                }, true);
            });
        });


        Utils.Btn(transform.Find("pageOfView/close"), () =>
        {
            transform.Find("pageOfView").gameObject.SetActive(false);
        });

        Utils.Btn(transform.Find("lookBtn"), () =>
                 {
                     transform.Find("pageOfView").gameObject.SetActive(true);
                     net.SendAndListen<ReqGuildLookGongCheng, ResGuildLookGongCheng>(MsgId.GuildLookGongCheng, (res) =>
                     {
                         var list = transform.Find("pageOfView/list/Viewport/Content");
                         var cnt = 0;
                         list.CloseAllChild();
                         foreach (var val in res.GuildList)
                         {
                             // Each entry's Key is shown as the guild name in yellow and its Value
                             // as a person count in green. Old rows are hidden first and then
                             // reused in order.
                             cnt = list.ReloadViewListWithOldChild(cnt, (child) =>
                              {
                                  child.GetComponent<Text>().text = val.Key.ColorText("yellow") + " 行会\t\t\t  " + (val.Value + "").ColorText("green") + "人";
                              });
                         }
                     }, true);
                 });

        // Changes to the inventory while the panel is hidden are ignored, because OnEnable runs
        // again on activation anyway.
        Game.EventManager.Add(Game.EventManager.EType.ItemChangeChange, () =>
        {
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            OnEnable();
        });
    }

    private void OnEnable()
    {
        // Only the first matching item is used. An empty result leaves item null, so the slot
        // shows nothing and hasTouXiang becomes false.
        var items = ServerData.GetItemByItemId(PlanTable.ConfigManager.GetGlobalData().TouXiangId);
        Item item = null;
        if (items.Count > 0)
        {
            item = items[0];
        }
        ItemSlot slot;

        var itemSlot = transform.Find("slot");
        // The slot is reused if one exists and created from the prefab otherwise, so enabling the
        // panel again does not stack slots.
        if (itemSlot.childCount > 0)
        {
            slot = itemSlot.GetChild(0).GetComponent<ItemSlot>();
        }
        else
        {
            slot = GameObject.Instantiate<Transform>(ResourcesLoader.getItemSlotPrefab(), itemSlot).GetComponent<ItemSlot>();
        }
        slot.Show(item);
        hasTouXiang = item != null;
    }
}
