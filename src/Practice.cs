/*
 * A practice (level-up) panel. Start binds the upgrade button, which checks the client-side state
 * before sending the request: that a next level exists, that there is enough gold, and that the
 * one required item is held. The reply stores the new level and calls OnEnable to redraw. OnEnable
 * shows the attributes of the current level, and the progress markers and cost of the next level.
 */
using System;
using LogicSer;
using PlanTable;
using UnityEngine;
using UnityEngine.UI;

public class Practice : MonoBehaviour
{
    void Start()
    {
        transform.Find("btnAwake").GetComponent<Button>().onClick.AddListener(() =>
        {
            // The next level is the current level + 1, and a missing config for it means the top
            // level is reached.
            var nextCnf = ConfigManager.GetConfigById<PlanTable.Saṃsāra>(ServerData.GetRoleData().PracticeLevel + 1);
            if (nextCnf == null)
            {
                ExtentOfTips.Fly("已达最大等级");
                return;
            }
            if (ServerData.goldCnt < nextCnf.NeedGold)
            {
                ExtentOfTips.Fly("金币不足");
                return;
            }
            // Item is an "id#count" pair; the id names the item in the shortage tip.
            var need = nextCnf.Item.Split('#');
            if (!ServerData.CheckItemEnough(Convert.ToInt32(need[0]), Convert.ToInt32(need[1])))
            {
                ExtentOfTips.Fly($"{ConfigManager.GetConfigById<PlanTable.Item>(Convert.ToInt32(need[0])).Name}不足");
                return;
            }
            // The request carries no fields; the server decides the result and returns the new
            // level.
            LogicService.GetInstance().ReqPractice(req =>
            {
            }, res =>
            {
                ServerData.GetRoleData().PracticeLevel = res.Level;
                OnEnable();
            });

        });
    }

    /// <summary>
    /// 显示属性
    /// </summary>
    /// <param name="level"></param>
    void ShowAttribute(int level)
    {
        // Level 0, or any level without a config, hides the Reward panel.
        var cnf = ConfigManager.GetConfigById<PlanTable.Saṃsāra>(level);
        if (cnf == null)
        {
            transform.Find("Reward").gameObject.SetActive(false);
            return;
        }
        var i = 0;
        transform.Find("Reward").gameObject.SetActive(true);
        // Child i of Reward shows RewardAttribute entry i ("id#value"), so the config needs at
        // least as many entries as Reward has children.
        foreach (Transform attr in transform.Find("Reward"))
        {
            var text = attr.GetComponent<Text>();
            var attrData = new LogicSer.Attribute();
            var attrStr = cnf.RewardAttribute[i].Split('#');
            attrData.Add(Convert.ToInt32(attrStr[0]), Convert.ToInt32(attrStr[1]));
            text.text = extendItemShowCell.GetAttributeText(attrData);
            i++;
        }
    }

    void UpdateLevel(int level)
    {
        if (level == 0)
        {
            return;
        }
        var cnf = ConfigManager.GetConfigById<PlanTable.Saṃsāra>(level);
        if (cnf == null)
        {
            return;
        }
        // Levels come in groups of nine: xuan is the position within the group and ji is the
        // number of full groups. Level 12 gives xuan 2, which greens img0 to img2, and ji 1, which
        // yellows Image0. Level 9 greens all nine and yellows none.
        var xuan = (level - 1) % 9;
        for (var j = 0; j < 9; j++)
        {
            Image img = transform.Find(string.Format("Image/img{0}", j)).GetComponent<Image>();
            if (j <= xuan)
            {
                img.color = Color.green;
            }
            else
            {
                img.color = Color.white;
            }
        }

        int ji = (level - 1) / 9;
        for (var j = 0; j < 11; j++)
        {
            Image img = transform.Find(string.Format("Images/Image{0}", j)).GetComponent<Image>();
            if (j < ji)
            {
                img.color = Color.yellow;
            }
            else
            {
                img.color = Color.white;
            }
        }

        string[] txtArr = cnf.Item.Split('#');
        // Item config 1 supplies the name shown next to NeedGold, followed by the required item
        // and its count.
        var goldCnf = ConfigManager.GetConfigById<PlanTable.Item>(1);
        var itemCnf = ConfigManager.GetConfigById<PlanTable.Item>(Convert.ToInt32(txtArr[0]));
        transform.Find("txtNeed").GetComponent<Text>().text = string.Format("需求物：{0}x{1}  {2}x{3}", goldCnf.Name, cnf.NeedGold, itemCnf.Name, txtArr[1]);
    }

    private void OnEnable()
    {
        ShowAttribute(ServerData.GetRoleData().PracticeLevel);
        UpdateLevel(ServerData.GetRoleData().PracticeLevel + 1);
    }
}
