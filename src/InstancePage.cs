/*
 * Shows the dungeon maps of the kind set in instanceType as two lists: a top list of maps, and,
 * once one is picked, the list of its channels with their player counts. Both lists draw only what
 * ServerData.instanceData has cached. Picking a channel first checks a five-second cooldown after
 * leaving, then either enters at once or shows the entry items to confirm. The enter reply starts
 * the stay countdown, shows the battle page on the GamePlay UI and binds its close button to a
 * leave request. thisCnf holds the map whose channels are shown; OnEnable and the refresh event
 * redraw from it, and loadBigWorldList clears it.
 */
using Mopsicus.InfiniteScroll;
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using PlanTable;

public class InstancePage : MonoBehaviour
{
    /// <summary>
    /// content holds the map rows and childContent the channel rows; pageNode and childPageNode are
    /// toggled together so only one of the two lists is visible.
    /// </summary>
    Transform content;
    Transform childContent;
    Transform maskBtn;
    /// <summary>
    /// Not under this object: the battle page on the GamePlay UI, found in Start and shown or
    /// hidden around entering and leaving.
    /// </summary>
    Transform instancePage;
    Transform childPageNode;
    Transform pageNode;


    Text timeText;
    /// <summary>
    /// Config Kind this page lists; maps of Kind 1 are treated as guild-only, both in their label
    /// and in the entry check.
    /// </summary>
    public int instanceType = 0;
    void Awake()
    {
        content = transform.Find("page/view/Content");
        childContent = transform.Find("childPage/view/Content");
        maskBtn = transform.Find("mask");
        maskBtn.gameObject.SetActive(false);
        // The mask is only shown while inside a dungeon, so clicking it takes the player back to
        // the battle page.
        Utils.Btn(maskBtn, () =>
        {
            var gameUI = UIManager.GetUI<GamePlay>(UIManager.UIType.GamePlay);
            gameUI.OpenBattlePage();
        });
        // Redraws the channels of the current map; at the top list thisCnf is null, so LoadMapList
        // returns at once.
        EventManager.Add("副本刷新", () =>
        {
            LoadMapList(thisCnf);
        });
        childPageNode = transform.Find("childPage");
        pageNode = transform.Find("page");
        // Clicking the background of the channel list goes back to the map list.
        Utils.Btn(childPageNode.Find("bg"), () =>
        {
            loadBigWorldList();
        });
    }

    /// <summary>
    /// Null while the map list is shown, and set to the picked map by LoadMapList.
    /// </summary>
    Instance thisCnf;
    void Start()
    {
        var gameUI = UIManager.GetUI<GamePlay>(UIManager.UIType.GamePlay);
        // This field is the countdown text on the battle page, not the per-row timeInfo text,
        // which uses a local of the same name.
        timeText = Utils.Find<Text>(gameUI.transform, "instanceBattlePage/time");

        instancePage = gameUI.transform.Find("instanceBattlePage");
    }

    private void OnEnable()
    {
        // The page is shared by kinds: a channel list of another kind also goes back to the list.
        if (thisCnf == null || thisCnf.Kind != instanceType)
        {
            // 回到大世界副本界面
            loadBigWorldList();
            return;
        }
        LoadMapList(thisCnf);
    }

    /// <summary>
    /// 初始化大世界列表
    /// </summary>
    void loadBigWorldList()
    {
        thisCnf = null;
        childPageNode.gameObject.SetActive(false);
        pageNode.gameObject.SetActive(true);
        // cnt carries the row index from one ReloadViewListWithOldChild call to the next; each
        // call's return value becomes the index for the next map.
        var cnt = 0;
        content.CloseAllChild(false);
        foreach (var cnf in ConfigManager.GetConfigList<Instance>())
        {
            if (cnf.Kind != instanceType)
            {
                continue;
            }
            // A map with no entry in the cache is skipped, so the list shows only maps the server
            // has reported.
            if (ServerData.instanceData.InstanceList.TryGetValue(cnf.Id, out var worldData))
            {
                cnt = content.ReloadViewListWithOldChild(cnt, child =>
                {
                    Utils.Find<Text>(child, "name").text = cnf.Name;
                    var queryText = Utils.Find<Text>(child, "desc");
                    var str = string.Format("进入需求等级 {0} ", cnf.EnterMinLv);
                    string pkInfo;
                    // Label rules: Kind 1 is guild-only (magenta); otherwise a non-PK map is
                    // green, a PK map with PkPunish is red, and a PK map without it is yellow.
                    if (cnf.Kind != 1)
                    {
                        if (!cnf.PK)
                        {
                            pkInfo = "安全地图".ColorText("green");
                        }
                        else
                        {
                            pkInfo = cnf.PkPunish ? "战斗地图".ColorText("red") : "PK地图".ColorText("yellow");
                        }
                    }
                    else
                    {
                        pkInfo = "行会专属图".ColorText("magenta");
                    }
                    queryText.text = str + pkInfo;

                    var timeText = Utils.Find<Text>(child, "timeInfo");

                    if (cnf.EnterClock.Count > 0)
                    {
                        var clockText = "限制进入时间  ";
                        foreach (var enterTime in cnf.EnterClock)
                        {
                            // Each EnterClock entry is two values joined by '#'; for example
                            // "8#10" shows as "8-10", and a part that is not a number shows as 0.
                            var timeStr = enterTime.Split('#');
                            int.TryParse(timeStr[0], out var day);
                            int.TryParse(timeStr[1], out var night);
                            clockText += string.Format("{0}-{1}\t", day, night);
                        }
                        timeText.text = clockText;
                    }
                    else
                    {
                        timeText.text = "";
                    }

                    Utils.Btn(child.Find("btn"), () =>
                    {
                        // The guild check runs only when the button is clicked; guild maps are
                        // still listed for everyone.
                        if (cnf.Kind == 1 && string.IsNullOrEmpty(ServerData.GetRoleData().GuildName))
                        {
                            ExtentOfTips.Fly("非行会成员无法进入行会专属图");
                            return;
                        }
                        childPageNode.gameObject.SetActive(true);
                        pageNode.gameObject.SetActive(false);
                        LoadMapList(cnf);
                    });
                });
            }
        }
    }
    void LoadMapList(Instance cnf)
    {
        // This guard is what makes the refresh event harmless while the map list is shown.
        if (cnf == null)
        {
            return;
        }
        // thisCnf is set before the cache check, so a later refresh event retries the same map
        // even if it was missing this time.
        thisCnf = cnf;
        var cnt = 0;
        childContent.CloseAllChild(false);

        // 缓存里没有就属于错误
        if (!ServerData.instanceData.InstanceList.TryGetValue(cnf.Id, out var worldData))
        {
            return;
        }
        // Channels are drawn in ascending key order and labelled key + 1, so channel 0 shows as
        // number 1.
        var channelList = new List<int>(worldData.InstanceList.Keys);
        channelList.Sort();
        foreach (var key in channelList)
        {
            worldData.InstanceList.TryGetValue(key, out var roleCnt);
            cnt = childContent.ReloadViewListWithOldChild(cnt, child =>
            {
                Utils.Find<Text>(child, "name").text = $"{cnf.Name}{key + 1}号";
                Utils.Find<Text>(child, "desc").text = $"当前人数 ：{roleCnt}";
                Utils.Btn(child.Find("btn"), () =>
                {
                    // Enforces a 5000 ms gap after leaving, since the leave confirmation stores
                    // its time in GamePlay.instanceExistTime. For example, leaving at t and
                    // clicking at t + 3000 is refused.
                    if (UtilsExtend.CurTimeOfMills() - GamePlay.instanceExistTime < 5000)
                    {
                        ExtentOfTips.Fly("操作过于频繁，稍后5秒");
                        return;
                    }
                    // Each EnterNeed entry is split into an item id and a count; the list is used
                    // only by the confirmation window.
                    var list = new List<LogicSer.Item>();
                    foreach (var itemStr in cnf.EnterNeed)
                    {
                        var (itemId, itemCnt) = itemStr.SplitAttribute();
                        list.Add(new LogicSer.Item { ItemId = itemId, Count = itemCnt, ItemType = ItemShow.GetItemType(itemId) });
                    }
                    // Enters without asking while time is left (LeftTime > 0) or when the map has
                    // a negative EnterTimeLimit. Otherwise the items are shown first, and in that
                    // branch an EnterTimeLimit of 0 reads as unlimited stay.
                    if ((worldData.LeftTime > 0 || cnf.EnterTimeLimit < 0))
                    {
                        enterInstancePage(key, cnf);
                    }
                    else
                    {
                        TipsManager.GetInstance().ItemShowWindows(list,
                            (list.Count == 0 ?  "免费进入".ColorText("green") : "需求下列物品进入该副本".ColorText("red")) + 
                            "\n副本停留时间 " + (cnf.EnterTimeLimit > 0 ?  string.Format("{0}分钟", cnf.EnterTimeLimit) : "无限制"), () =>
                        {
                            enterInstancePage(key, cnf);
                        }, () => { });
                    }
                });
            });
        }
    }

    void enterInstancePage(int key, Instance cnf)
    {
        var net = LogicService.GetInstance().net;
        var gameUI = UIManager.GetUI<GamePlay>(UIManager.UIType.GamePlay);
        // Asks the server to enter channel key of map cnf.Id; everything below runs only on its
        // reply.
        net.SendAndListen<LogicSer.ReqGameInstanceEnterMap, LogicSer.ResGameInstanceEnterMap>(LogicSer.MsgId.GameInstanceEnterMap, req =>
        {
            req.CnfMapId = cnf.Id;
            req.MId = key;
        }, res =>
        {
            // endTime is absolute, so each update recomputes the remaining time from the clock
            // instead of counting down. DOKill first stops any countdown left from an earlier
            // entry on the same text.
            if (res.LeftSec > 0)
            {
                timeText.gameObject.SetActive(true);
                var endTime = UtilsExtend.CurTimeOfSeconds() + res.LeftSec;
                timeText.text = "副本停留时间剩余" + UtilsExtend.GetDay(res.LeftSec);
                timeText.transform.DOKill();
                // Whichever comes first ends the countdown: the update when the clock passes
                // endTime, or the tween completing. Killing the tween in the update path keeps
                // OnComplete from firing, so the alert shows once.
                timeText.transform.WaitForSeconds(res.LeftSec).OnUpdate(() =>
                {
                    var dur = endTime - UtilsExtend.CurTimeOfSeconds();
                    timeText.text = "副本停留时间剩余" + UtilsExtend.GetDay(dur);
                    if (dur <= 0)
                    {
                        timeText.gameObject.SetActive(false);
                        ExtentOfTips.Alert("副本时间已到，请重新进入");
                        timeText.transform.DOKill();
                    }
                }).OnComplete(() =>
                {
                    timeText.gameObject.SetActive(false);
                    ExtentOfTips.Alert("副本时间已到，请重新进入");
                    timeText.transform.DOKill();
                });
            }
            else
            {
                // A reply with no stay limit hides the timer and stops any countdown still
                // running.
                timeText.transform.DOKill();
                timeText.gameObject.SetActive(false);
            }
            maskBtn.gameObject.SetActive(true);
            // The battle for dungeons is told which channel and map it is in before the page is
            // shown.
            var battle = BattleAreaManager.GetBattle(LogicSer.BattleType.InstanceBattle);
            battle.index = key;
            battle.curMapCnf = cnf;
            // Bound on entering, so leaving hides the mask of the page the dungeon was entered
            // from.
            //退出当前副本
            Utils.Btn(gameUI.transform.Find("instanceBattlePage/close"), () =>
            {
                // On confirm, the leave time is stored to start the cooldown and the mask is
                // hidden before the request is sent. The reply hides the battle page and clears
                // the monsters.
                ExtentOfTips.Confirm("是否确定退出副本？", () =>
                {
                    var net = LogicService.GetInstance().net;
                    GamePlay.instanceExistTime = UtilsExtend.CurTimeOfMills();
                    maskBtn.gameObject.SetActive(false);
                    net.SendAndListen<LogicSer.ReqGameInstanceLeave, LogicSer.ResGameInstanceLeave>(LogicSer.MsgId.GameInstanceLeave, res =>
                    {
                        instancePage.gameObject.SetActive(false);
                        battle.ClearAllMon(false);
                    }, true);

                }, null);
            });
            // The battle page is shown only after the timer, battle state and close button have
            // been set up.
            instancePage.gameObject.SetActive(true);
        }, false);

    }
}
