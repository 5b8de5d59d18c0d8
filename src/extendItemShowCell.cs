/*
 * Static helpers that open the item dialog for one item and turn an Attribute's stats into UI rows
 * or into one text block. Each row helper calls ReloadViewListWithOldChild once per stat, passing
 * the running index and a callback. The callback hides the row when the stat is zero, and
 * otherwise writes its label and increments index. GetAttributeText builds the same kind of list
 * as newline-separated text instead.
 */
using System.Collections.Generic;
using LogicSer;
using PlanTable;
using UnityEngine;
using UnityEngine.UI;
using Item = LogicSer.Item;

public static class extendItemShowCell
{
    /// <summary>
    /// Wraps the single item in a one-element array for the ItemShow singleton and returns the cell
    /// that it gives back.
    /// </summary>
    public static ItemShowCell OpenDialog(this Item item)
    {
        return ItemShow.GetInstance().OpenDialog(new[] { item });
    }

    /// <summary>
    /// Extension form that only reorders the arguments for the static overload below.
    /// </summary>
    public static void PutAttributeInContentView(this Attribute a, Transform content, Transform prefab)
    {
        PutAttributeInContentView(content, prefab, a);
    }

    /// <summary>
    /// Extension form of PutAttributeInContentView2 with the attribute moved to the receiver
    /// position.
    /// </summary>
    public static void PutAttributeInContentView2(this Attribute a, Transform content, Transform prefab)
    {
        PutAttributeInContentView2(content, prefab, a);
    }

    /// <summary>
    /// Makes one row per dictionary entry. Each row shows only the entry's AttackRate, coloured and
    /// labelled by the Element config whose id is the dictionary key.
    /// </summary>
    public static void PutElementAttributeInContentView(Transform content, Transform prefab,
        Dictionary<int, Attribute> dictionary)
    {
        // Declared outside the loop, so one index runs across all entries.
        int index = 0;
        foreach (var item in dictionary)
        {
            Element cnf = ConfigManager.GetConfigById<Element>(item.Key);
            // index is passed by value here, while the lambda captures the variable itself. An
            // increment done inside the callback therefore only affects calls made after the
            // callback has run.
            content.ReloadViewListWithOldChild(index, prefab, child =>
            {
                int i = item.Value.AttackRate;
                // An element with zero AttackRate hides its row and does not advance index.
                if (i == 0)
                {
                    child.gameObject.SetActive(false);
                    return;
                }

                // cnf.Color goes after '#' in a rich-text color tag, so it has to be a hex colour
                // string. An AttackRate of 15 shows as the element's Describe followed by ":+15".
                child.GetComponent<Text>().text = $"<color=#{cnf.Color}>{cnf.Describe}:+{i}</color>";
                index++;
            });
        }
    }

    /// <summary>
    /// Fills up to twelve rows in a fixed order, from Hpmax through ExpUp. Each row is passed the
    /// current index and writes one stat. A zero stat hides its row instead.
    /// </summary>
    public static void PutAttributeInContentView(Transform content, Transform prefab, Attribute a)
    {
        int index = 0;
        // Each call below follows the same rule: a zero value hides the row and leaves index
        // unchanged, and any other value writes the label and adds one to index.
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.Hpmax;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"血量上限:{i}";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.Mpmax;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"蓝量上限:{i}";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.Atkmin;
            int j = a.Atkmax;
            // Attack is a min-max pair and is hidden only when both ends are zero. Atkmin 0 with
            // Atkmax 10 still shows "0-10".
            if (i == 0 && j == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"攻击力:{i}-{j}";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.Defmin;
            int j = a.Defmax;
            // Same rule as attack: defence shows if either bound is non-zero, for example Defmin 5
            // and Defmax 0 gives "5-0".
            if (i == 0 && j == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"防御:{i}-{j}";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.DmgIncr;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            // DmgIncr and the stats after it are shown with a percent sign. Luck and AtkSpeed are
            // the exceptions in this method.
            child.GetComponent<Text>().text = $"伤害加深:{i}%";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.DmgDesc;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"伤害减免:{i}%";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.Critical;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"暴击率:{i}%";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.CriticalDmg;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"暴击伤害:{i}%";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.Hit;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"命中率:{i}%";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.Luck;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"幸运值:{i}";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.AtkSpeed;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            // AtkSpeed is labelled in milliseconds, not as a percentage.
            child.GetComponent<Text>().text = $"攻击速度:{i}ms";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.ExpUp;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"经验增强:{i}%";
            index++;
        });
    }

    /// <summary>
    /// Writes the same twelve rows in the same order as PutAttributeInContentView, then adds nine
    /// more, from HpPercent through SkillCdDown, for up to twenty-one rows.
    /// </summary>
    public static void PutAttributeInContentView2(Transform content, Transform prefab, Attribute a)
    {
        int index = 0;
        // Shares the index rule of the method above: a zero value hides its row and does not move
        // index.
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.Hpmax;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"血量上限:{i}";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.Mpmax;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"蓝量上限:{i}";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.Atkmin;
            int j = a.Atkmax;
            if (i == 0 && j == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"攻击力:{i}-{j}";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.Defmin;
            int j = a.Defmax;
            if (i == 0 && j == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"防御:{i}-{j}";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.DmgIncr;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"伤害加深:{i}%";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.DmgDesc;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"伤害减免:{i}%";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.Critical;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"暴击率:{i}%";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.CriticalDmg;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"暴击伤害:{i}%";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.Hit;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"命中率:{i}%";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.Luck;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"幸运值:{i}";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.AtkSpeed;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"攻击速度:{i}ms";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.ExpUp;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"经验增强:{i}%";
            index++;
        });
        // The rows from here to the end exist only in this method, and they begin after the ExpUp
        // row.
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.HpPercent;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"血量增强:{i}%";
            index++;
        });

        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.MpPercent;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"蓝量增强:{i}%";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.AttackRate;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"攻击增幅:{i}%";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.DefRate;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"防御增幅:{i}%";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            // Unlike GetAttributeText, this row adds a percent sign to SuckBlood.
            int i = a.SuckBlood;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"攻击吸血:{i}%";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.IgnoreDef;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"忽视防御:{i}%";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.Batter;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"连击概率:{i}%";
            index++;
        });

        // The last two rows, GoldGainUp and SkillCdDown, are shown only when non-zero, like the
        // rest.
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.GoldGainUp;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"金币增强:{i}%";
            index++;
        });
        content.ReloadViewListWithOldChild(index, prefab, child =>
        {
            int i = a.SkillCdDown;
            if (i == 0)
            {
                child.gameObject.SetActive(false);
                return;
            }

            child.GetComponent<Text>().text = $"冷却减少:{i}%";
            index++;
        });
    }

    /// <summary>
    /// Returns the non-zero stats as newline-separated lines. It covers the same twenty-one stats
    /// in the same order as PutAttributeInContentView2, but some labels are worded differently.
    /// </summary>
    public static string GetAttributeText(this Attribute a)
    {
        string s = "";
        int i = a.Hpmax;
        // Each line is added with a leading newline, so the list needs no separator bookkeeping.
        // The extra leading newline is removed at the end.
        if (i != 0) s += $"\n生命上限:{i}";
        i = a.Mpmax;
        if (i != 0) s += $"\n法力上限:{i}";
        i = a.Atkmin;
        int j = a.Atkmax;
        // Either bound being non-zero shows the pair: Atkmin 0 and Atkmax 10 gives a line ending
        // in "0-10".
        if (i != 0 || j != 0) s += $"\n物理攻击:{i}-{j}";
        i = a.Defmin;
        j = a.Defmax;
        if (i != 0 || j != 0) s += $"\n物理防御:{i}-{j}";
        i = a.DmgIncr;
        if (i != 0) s += $"\n伤害加深:{i}%";
        i = a.DmgDesc;
        if (i != 0) s += $"\n伤害减免:{i}%";
        i = a.Critical;
        if (i != 0) s += $"\n暴击概率:{i}%";
        i = a.CriticalDmg;
        if (i != 0) s += $"\n暴击伤害:{i}%";
        i = a.Hit;
        if (i != 0) s += $"\n命中概率:{i}%";
        i = a.Luck;
        if (i != 0) s += $"\n幸运属性:{i}";
        i = a.AtkSpeed;
        if (i != 0) s += $"\n攻击速度:{i}ms";
        i = a.ExpUp;
        if (i != 0) s += $"\n经验增强:{i}%";
        i = a.HpPercent;
        if (i != 0) s += $"\n血量增强:{i}%";
        i = a.MpPercent;
        if (i != 0) s += $"\n蓝量增强:{i}%";
        i = a.AttackRate;
        if (i != 0) s += $"\n攻击增幅:{i}%";
        i = a.DefRate;
        // From DefRate on, the label runs straight into the value with no colon.
        if (i != 0) s += $"\n防御增幅{i}%";
        i = a.SuckBlood;
        if (i != 0) s += $"\n攻击吸血{i}";
        i = a.IgnoreDef;
        if (i != 0) s += $"\n忽视防御{i}%";
        i = a.Batter;
        if (i != 0) s += $"\n连击概率{i}%";
        i = a.GoldGainUp;
        if (i != 0) s += $"\n金币增强{i}%";
        i = a.SkillCdDown;
        if (i != 0) s += $"\n冷却减少{i}%";
        // Removes the leading newline. With Hpmax 100 and Critical 5 the result is two lines. With
        // every stat zero the result is an empty string.
        return s.Trim('\n');
    }
}
