/*
 * An equipment enhancement panel. The chosen equipment lives as an ItemSlot child under imgSlot.
 * Clicking imgSlot opens a detail dialog with a remove button when it is filled, or a picker
 * limited to enhanceable equipment when it is empty. OnEnable reads that item, looks up the
 * EquipStrengthUp config for Level + 1 and fills up to four material slots from the bag, and
 * Refresh writes the material text. The enhance button sends the item's UUID; the reply updates
 * the local item and redraws both.
 */
using System;
using LogicSer;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Strengthen : MonoBehaviour
{

    void Start()
    {
        transform.Find("btnStrengthen").GetComponent<Button>().onClick.AddListener(() =>
        {
            // With nothing in imgSlot the button does nothing.
            if (transform.Find("imgSlot").childCount == 0)
            {
                return;
            }
            ItemSlot itemSlot = transform.Find("imgSlot").GetChild(0).GetComponent<ItemSlot>();
            LogicService.GetInstance().ReqEquipStrengthen(req =>
            {
                req.ItemUid = itemSlot.GetItem().ItemUUID;
            }, res =>
            {
                if (res.Succeed)
                {
                    ExtentOfTips.Fly("强化成功");
                }
                else
                {
                    ExtentOfTips.Fly("强化失败");
                }
                // Level and enhancement attributes are copied onto the local item on success and
                // failure alike, then the materials and cost are shown for level + 1.
                var item = itemSlot.GetItem();
                item.Level = res.Level;
                item.StrengthAttribute.Clear();
                item.StrengthAttribute.AddRange(res.StrengthAttribute);
                var cnf = PlanTable.ConfigManager.GetConfigById<PlanTable.EquipStrengthUp>(item.Level + 1);
                // OnEnable rebuilds the material slots from the updated level, then Refresh
                // rewrites the material text for that same next level.
                OnEnable();
                Refresh(cnf);
            });
        });

        Button btnSelectEquip = transform.Find("imgSlot").GetComponent<Button>();
        btnSelectEquip.onClick.AddListener(() =>
        {
            if (transform.Find("imgSlot").childCount > 0)
            {
                ItemSlot itemSlot = transform.Find("imgSlot").GetChild(0).GetComponent<ItemSlot>();
                ItemShow.GetInstance().OpenDialog(new Item[] { itemSlot.GetItem() }).
                    AddBtnEvent(() =>
                    {
                        // DestroyImmediate empties imgSlot at once, so the next click sees no
                        // child and opens the picker. RemoveNeed clears the material slots.
                        GameObject.DestroyImmediate(itemSlot.gameObject);
                        RemoveNeed();
                        transform.Find("Text").GetComponent<Text>().text = "材料：无";
                    }, "移除");
                return;
            }

            // Candidates are bag items whose ItemType is below ItemTypeAliasItemMAX; the switch
            // then narrows them.
            var data = ServerData.GetRoleData().Package.Items.Where(item => item.ItemType < LogicSer.EquipType.ItemTypeAliasItemMAX).
                ToList();
            //装备有些不能强化列入黑名单
            List<Item> removeList = new List<Item>();
            foreach (var item in data)
            {
                // The listed equipment types are kept. Rings are kept unless their item config has
                // StdMode 38, and every other type is dropped.
                switch (item.ItemType)
                {
                    case EquipType.ItemTypeRING:
                        {
                            if (PlanTable.ConfigManager.GetConfigById<PlanTable.Item>(item.ItemId).StdMode != 38)
                            {
                                break;
                            }
                            removeList.Add(item);
                        }
                        break;
                    case EquipType.ItemTypeCLOTHMAN:
                        break;
                    case EquipType.ItemTypeWEAPON:
                        break;
                    case EquipType.ItemTypeHET:
                        break;
                    case EquipType.ItemTypeHAND:
                        break;
                    case EquipType.ItemTypeNECKLACE:
                        break;
                    case EquipType.ItemTypeMEDAL:
                        break;
                    case EquipType.ItemTypeBELT:
                        break;
                    case EquipType.ItemTypeSHOES:
                        break;
                    case EquipType.ItemTypeMASK:
                        break;
                    case EquipType.ItemTypeHorseMedal:
                        break;
                    case EquipType.ItemTypeDrum:
                        break;
                    default:
                        {
                            removeList.Add(item);
                        }
                        break;
                }
            }
            // Dropped items are removed after the scan, because a List cannot be changed inside a
            // foreach over it.
            foreach (var item in removeList)
            {
                data.Remove(item);
            }
            TipsManager.GetInstance().ItemShowFunctionWin(data, "请选择要强化的装备", item =>
            {
                // An item with no next-level config is refused; otherwise a new slot for it is
                // created under imgSlot and both views are redrawn.
                var cnf = PlanTable.ConfigManager.GetConfigById<PlanTable.EquipStrengthUp>(item.Level + 1);
                if (cnf == null)
                {
                    ExtentOfTips.Fly("无法强化");
                    return;
                }
                var slot = GameObject.Instantiate(ResourcesLoader.getItemSlotPrefab(), btnSelectEquip.transform).GetComponent<ItemSlot>();
                slot.Show(item);
                OnEnable();
                Refresh(cnf);
            }, null);
        });
    }

    /// <summary>
    /// 刷新强化所需道具
    /// </summary>
    private void Refresh(PlanTable.EquipStrengthUp equipCnf)
    {
        if (equipCnf == null)
        {
            return;
        }
        Text costText = transform.Find("Text").GetComponent<Text>();
        string curItem = "";
        // Each NeedItem entry is "id#count"; for example "1001#2" adds " <name>x2".
        foreach (string item in equipCnf.NeedItem)
        {
            string[] wzArr = item.Split('#');
            int itemId = Convert.ToInt32(wzArr[0]);
            int itemCnt = Convert.ToInt32(wzArr[1]);
            var itemCnf = PlanTable.ConfigManager.GetConfigById<PlanTable.Item>(itemId);
            curItem += string.Format(" {0}x{1}", itemCnf.Name, itemCnt);
        }
        costText.text = "需要材料：" + curItem;
    }
    /// <summary>
    /// 清楚已选择要强化的物品
    /// </summary>
    private void RemoveNeed()
    {
        // The four material slots are fixed. DestroyImmediate empties them in the same frame, so
        // OnEnable can refill them right after.
        for (var i = 0; i < 4; i++)
        {
            var nSlot = transform.Find(string.Format("imgSlot_{0}", i));
            if (nSlot.childCount > 0)
            {
                GameObject.DestroyImmediate(nSlot.GetChild(0).gameObject);
            }
        }
    }

    private void OnEnable()
    {
        // The old material slots are cleared first so redraws don't stack new slots on top of the
        // old.
        RemoveNeed();
        if (transform.Find("imgSlot").childCount == 0)
        {
            return;
        }

        var cnf = PlanTable.ConfigManager.GetConfigById<PlanTable.EquipStrengthUp>(transform.Find("imgSlot").GetChild(0).GetComponent<ItemSlot>().GetItem().Level + 1);
        // No next level: the item is at max and needs no materials.
        if (cnf == null)
        {
            return;
        }
        // New Item copies hold the needed counts, so counting them down leaves the config
        // untouched.
        var needArr = new List<Item>();
        foreach (string item in cnf.NeedItem)
        {
            string[] wzArr = item.Split('#');
            Item needItem = new Item()
            {
                ItemId = Convert.ToInt32(wzArr[0]),
                Count = Convert.ToInt32(wzArr[1]),
            };
            needArr.Add(needItem);
        }
        var findArr = new List<Item>();
        // Example: the need is 3 of an item, and the bag holds stacks of 2 and 5. The first stack
        // is added twice and the second once, giving 3 entries.
        foreach (var need in needArr)
        {
            foreach (var item in ServerData.GetRoleData().Package.Items)
            {
                // The bag entry is taken once per unit still needed, up to its own count, so
                // findArr holds the held units in NeedItem order and a stack appears once for each.
                for (var taken = 0; taken < item.Count && item.ItemId == need.ItemId && need.Count > 0; taken++)
                {
                    need.Count--;
                    findArr.Add(item);
                }
            }
        }
        // At most four units are shown. If fewer are held, the remaining slots stay empty, which
        // is how a shortfall appears.
        for (var i = 0; i < 4; i++)
        {
            if (i >= findArr.Count)
            {
                break;
            }
            var item = findArr[i];
            // Each unit fills one slot, shown with count 1.
            var nSlot = transform.Find(string.Format("imgSlot_{0}", i));
            var node = GameObject.Instantiate(ResourcesLoader.getItemSlotPrefab(), nSlot).GetComponent<ItemSlot>();
            node.Show(item.ItemId, 1);
        }
    }
}
