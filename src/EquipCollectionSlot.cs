/*
 * Draws one equipment-collection entry in a UI list: a reward text, a row of item slots for the
 * equipment the set needs, and a completion marker. Show caches child transforms through load,
 * writes the reward text and stores a delegate that OnEnable replays, so each later activation
 * hides or redraws the slot by role level. Refresh builds the item slots and marks with a red dot
 * each need that has a matching item in the pack and is not yet in the collection. Clicking such a
 * slot sends a PutEquipOn request, and the reply stores the new collection in ServerData and calls
 * Show again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using LitJson;
using LogicSer;
using PlanTable;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EquipCollectionSlot : MonoBehaviour
{
    private Transform content;
    private GameObject completeText;
    private Transform rewardContent;
    private bool init;
    private UnityAction enableEvent;

    /// <summary>
    /// Guarded by init so the Find calls run once; Show calls it first because Refresh relies on
    /// completeText and content.
    /// </summary>
    void load()
    {
        if(init)
        {
            return;
        }

        init = true; 

        content = transform.Find("equipList");
        rewardContent = transform.Find("reward/Viewport/Content");
        completeText = transform.Find("complete").gameObject;
    }

    void OnEnable()
    {
        if(enableEvent != null)
        {
            enableEvent.Invoke();
        }
    }

    public void Show(PlanTable.EquipShow cnf, LogicSer.EquipCollection collection)
    {
        load();

        UIManager.GetInstance();

        // Runs on every later activation: hides the slot while the role level is below the unlock
        // level, otherwise redraws it. Refresh clears it once the set is complete.
        enableEvent = delegate
        {
            if(cnf.LevelNeed > ServerData.GetRoleLv())
            {
                gameObject.SetActive(false);
                return;
            }
            gameObject.SetActive(true);
            Refresh(cnf, collection);
        };
        // If the slot was inactive, this activation fires OnEnable and so the delegate just
        // assigned, before the level check below runs.
        gameObject.SetActive(true);

        if(cnf.LevelNeed > ServerData.GetRoleLv())
        {
            gameObject.SetActive(false);
            return;
        }

        string specialRewardString = "";
        if(cnf.Reward0.Count > 0)
        {
            LogicSer.Attribute attribute = new LogicSer.Attribute();
            Extend.Add(attribute, cnf.Reward0);
            specialRewardString = extendItemShowCell.GetAttributeText(attribute);
        }

        string rewardString = "";
        // Each Reward entry is "id#count"; an entry "1001#2" adds that item's name, " × 2" and a
        // tab.
        cnf.Reward.Each(e =>
        { 
            string[] s = e.Split('#');
            var item = extendOfConfig.GetConfigById<PlanTable.Item>(int.Parse(s[0]));
            rewardString += item.Name + " × " + s[1] + "\t";
            return true;
        });

        rewardContent.GetChild(0).GetComponent<Text>().text = string.Format("等级{0}时解锁\n普通奖励:{1}\n特殊奖励:\n{2}", cnf.LevelNeed, rewardString, specialRewardString);

        Refresh(cnf, collection);
    }

    void Refresh(PlanTable.EquipShow cnf, LogicSer.EquipCollection collection)
    {
        int index = 0;
        bool complete = false;
        completeText.SetActive(false);
        // Completion is judged by count alone: once the collection holds at least as many names as
        // EquipNeeds, enableEvent is dropped so later activations no longer redraw.
        if(collection != null && collection.ItemNameList.Count >= cnf.EquipNeeds.Count)
        {
            complete = true;
            enableEvent = null;
            completeText.SetActive(true);
        }

        var count = cnf.EquipNeeds.Count;
        for(int i = 0; i < count; i++)
        {
            int itemId;
            var name = cnf.EquipNeeds[i];
            // EquipNeeds holds strings; on a failed parse itemId stays 0, while the raw string is
            // still the key checked in ItemNameList.
            int.TryParse(name, out itemId);
            var item = extendOfConfig.GetConfigById<PlanTable.Item>(itemId);
            bool notCollection = collection == null || !collection.ItemNameList.ContainsKey(name);
            // The returned index is passed back on the next pass, so each need is handed the next
            // child of content.
            index = UtilsExtend.ReloadViewListWithOldChild(content, index, ResourcesLoader.getItemSlotPrefab(), delegate(Transform child)
            {
                var slot = child.GetComponent<ItemSlot>();
                List<LogicSer.Item> itemInpack = null;
                child.SetRedDotOff();
                if(!complete)
                {
                    // itemInpack stays null when complete; the click handler reads it only after
                    // returning on complete.
                    itemInpack = ServerData.GetItemByItemId(itemId);
                    if(itemInpack.Count > 0 && notCollection)
                    {
                        child.SetOnRedDot();
                    }
                }

                slot.Show(item.Id).SetSize(75, 75); 
                child.Btn(() =>
                {
                    if(complete)
                    {
                        return;
                    }

                    if(cnf.LevelNeed > ServerData.GetRoleLv())
                    {
                        ExtentOfTips.Fly("等级不足,收集未解锁");
                        return;
                    }

                    // Nothing to choose when the pack holds no such item or this need is already
                    // filled.
                    if(itemInpack.Count == 0 || !notCollection)
                    {
                        return; 
                    }

                    TipsManager.GetInstance().ItemShowFunctionWin(itemInpack, "选择装备", delegate(LogicSer.Item thisItem)
                    {
                        SocketTcp net = LogicService.GetInstance().net;
                        net.SendDataToServer(MsgId.PutEquipOn, delegate(ReqPutEquipOn req)
                        {
                            req.CnfId = cnf.Id;
                            req.ItemUid = thisItem.ItemUUID;
                        });
                        // The reply handler stores the new collection and reruns Show, which
                        // redraws every slot over the same content.
                        net.RegistFunc<ResPutEquipOn>(MsgId.PutEquipOn, delegate(ResPutEquipOn res)
                        {
                            ServerData.ResEquipCollectionInfo.CollectionInfo[cnf.Id] = res.NewCnf;
                            Show(cnf, res.NewCnf); 
                            child.ButtonUnset();
                        });
                    },null);
                });
                // Locked or still-unfilled needs are drawn black; filled ones white.
                if(cnf.LevelNeed > ServerData.GetRoleLv() || notCollection)
                {
                    slot.SetBlack();
                    return;
                }
                slot.SetWhite();
            });
        } 
    } 
}
