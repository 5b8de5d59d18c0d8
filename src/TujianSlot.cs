/*
 * One compendium cell. It picks the current tier as the first tier whose RewardNeed is above the
 * taken count. When no tier qualifies, it shows the last tier's name as finished and removes the
 * button. Otherwise it shows the kill progress and the tier's item and attribute rewards, and
 * binds a click that claims the reward when the kills are enough.
 */
using LogicSer;
using PlanTable;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TujianSlot : MonoBehaviour
{
    Text monName;
    Text need;
    Text reward;

    /// <summary>
    /// The text lookups are cached once, on the first Show.
    /// </summary>
    bool init = false;
    private void load()
    {
        if (init)
        {
            return;
        }
        init = true;

        monName = Utils.Find<Text>(transform, "monName");
        need = Utils.Find<Text>(transform, "need");
        reward = Utils.Find<Text>(transform, "reward");
    }

    public void Show(int killCnt, int takedCnt, string monName, UnityEngine.Events.UnityAction ResCall, List<TujianShow> showListTmp)
    {
        load();
        gameObject.SetActive(true);
        // The parameter shadows the field: digits are stripped from the passed name for the
        // progress line, and the field is reached as this.monName.
        monName = monName.replaceAllDigit();
        TujianShow cnf = null;
        if (showListTmp == null)
        {
            gameObject.SetActive(false);
            return;
        }
        TujianShow lastCnf = null;
        // Tiers are checked in list order. With RewardNeed 10, 50 and 100 and takedCnt 50, the 100
        // tier is chosen.
        foreach (var item in showListTmp)
        {
            if (takedCnt < item.RewardNeed)
            {
                cnf = item;
                break;
            }
            lastCnf = item;
        }
        // Every tier passed, so lastCnf is the final tier. With an empty list no text is set, but
        // the button is still removed.
        if (cnf == null)
        {
            if (showListTmp.Count > 0)
            {
                cnf = showListTmp[0];
                this.monName.text = lastCnf.ShowName;
                need.text = "已结束".ColorText("red");
                reward.text = "";
            }
            Utils.ButtonUnset(transform);
            return;
        }

        this.monName.text = cnf.ShowName;
        need.text = string.Format("{0}\n{1}/{2}击杀", monName, killCnt, cnf.RewardNeed).ColorText(killCnt >= cnf.RewardNeed ? "green" : "red");
        Utils.Btn(transform, () =>
        {
            // The claim request is sent and the reply handler registered; the reply calls ResCall
            // to reload the compendium data.
            if (killCnt >= cnf.RewardNeed)
            {
                var net = LogicService.GetInstance().net;
                net.SendDataToServer<ReqTujianRewardTake>(MsgId.TujianRewardTake, req =>
                {
                    req.MonName = cnf.MonName;
                }, false);
                net.RegistFunc<ResTujianRewardTake>(MsgId.TujianRewardTake, res =>
                {
                    ResCall.Invoke();
                });
            }
            else
            {
                ExtentOfTips.Fly("击杀数不足");
            }
        });

        reward.text = "奖励内容:\n";
        foreach (var item in cnf.Reward)
        {
            // Reward entries are "id#count"; only two-part entries produce item text, and other
            // entries add a blank line.
            var rewardStr = item.Split('#');
            int.TryParse(rewardStr[0], out var itemId);
            var itemCnf = itemId.GetConfigById<PlanTable.Item>();
            reward.text += (rewardStr.Length == 2 ? itemCnf.Name + "*" + rewardStr[1] : "") + "\n";
        }

        // Attribute rewards, each "id#value", are appended after the item lines.
        if (cnf.RewardAttribute != null && cnf.RewardAttribute.Count > 0)
        {
            var attrList = new LogicSer.Attribute();
            foreach (var item in cnf.RewardAttribute)
            {
                var attrStr = item.Split('#');
                int.TryParse(attrStr[0], out var attrId);
                int.TryParse(attrStr[1], out var attrValue);
                attrList.Add(attrId, attrValue);
            }
            reward.text += extendItemShowCell.GetAttributeText(attrList);
        }
    }
}
