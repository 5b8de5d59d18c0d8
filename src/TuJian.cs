/*
 * A monster compendium grid. Awake groups the TujianShow configs by MonName into listOfShow,
 * keeping config order, and registers the handler for the server's data reply. OnEnable requests
 * the data, and each reply runs loadAll, which feeds an EndlessScroll with three groups per row.
 * Each cell hands its group and the kill and take counts to a TujianSlot.
 */
using System.Collections.Generic;
using LogicSer;
using Mopsicus.InfiniteScroll;
using UnityEngine;
using UnityEngine.UI;
using PlanTable;
using UnityEngine.Events;

public class TuJian : MonoBehaviour
{

    /// <summary>
    /// Static, so the grouping is shared by instances; each Awake clears it and groups the configs
    /// again.
    /// </summary>
    static List<List<TujianShow>> listOfShow = new List<List<TujianShow>>();
    Transform content;
    EndlessScroll scroll;

    private void Awake()
    {
        scroll = Utils.Find<EndlessScroll>(transform, "MonList");
        listOfShow.Clear();
        foreach (var show in ConfigManager.GetConfigList<TujianShow>())
        {
            bool isAdd = false;
            foreach (var item in listOfShow)
            {
                // The first config with a given MonName starts a group, and later configs with
                // that name are appended to it.
                if (item != null && item[0].MonName == show.MonName)
                {
                    isAdd = true;
                    item.Add(show);
                    break;
                }
            }
            if (!isAdd)
            {
                listOfShow.Add(new List<TujianShow> { show });
            }
        }


        // Registered once in Awake, so every data reply, including the re-request after claiming a
        // reward, redraws the grid.
        LogicService.GetInstance().net.RegistFunc<ResTujianData>(MsgId.TujianData, (ResTujianData res) =>
        {
            loadAll(res);
        });
    }

    private void OnEnable()
    {
        LogicService.GetInstance().net.SendDataToServer<ReqTujianData>(MsgId.TujianData, null, false);

    }
    void loadAll(ResTujianData res)
    {
        var tmpCount = listOfShow.Count;
        // Rows are the number of groups divided by three, rounded up; for example, 7 groups give 3
        // rows.
        int count = tmpCount % 3 == 0 ? tmpCount / 3 : tmpCount / 3 + 1;
        tmpCount = count;
        scroll.OnFill = (offset, node) =>
        {
            // tmpCount keeps the original row count while count grows on pull, so the offset
            // wraps: with 3 rows, offset 4 draws row 1.
            var index = offset % tmpCount;
            // 第几行
            var loopCnt = (index + 1) * 3;
            for (var i = index * 3; i < loopCnt; i++)
            {
                // i % 3 picks the cell within the row. Cells past the last group are hidden; with
                // 7 groups, row 2 shows i = 6 and hides 7 and 8.
                node.transform.ReloadViewListWithOldChild(i % 3, child =>
                {
                    if (i >= listOfShow.Count)
                    {
                        child.gameObject.SetActive(false);
                        return;
                    }
                    var showListTmp = listOfShow[i];
                    var monName = showListTmp[0].MonName;
                    // MonName is read as a monster id; when the parse fails, the config Id is
                    // logged and id stays 0.
                    if (!int.TryParse(monName, out var id))
                    {
                        Debug.LogError(showListTmp[0].Id);
                    }
                    var killCnt = res.KillMap.GetValue(monName);
                    var takedCnt = res.TakeList.GetValue(monName);
                    Monster monCnf = id.GetConfigById<Monster>();
                    if (monCnf == null)
                    {
                        return;
                    }
                    // The callback re-requests the data so the grid redraws after a reward is
                    // claimed.
                    child.GetComponent<TujianSlot>().Show(killCnt, takedCnt, monCnf.Name, delegate { OnEnable(); }, showListTmp);
                });
            }
        };
        scroll.OnHeight = (offset) =>
        {
            return 300;
        };
        scroll.OnPull = (direction) =>
        {
            count++;
            scroll.ApplyDataTo(count, 1, direction);
        };
        scroll.InitData(count);
    }
}
