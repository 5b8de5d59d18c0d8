using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using DG.Tweening;
using LogicSer;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Utils
{
    public static T Find<T>(this Transform parent, string path) where T : Component
    {
        return parent.Find(path).GetComponent<T>();
    }

    public static T Find<T>(this GameObject parent, string path) where T : Component
    {
        return parent.transform.Find<T>(path);
    }

    /// <summary>
    /// Replaces the button's click handler, so binding again never stacks handlers.
    /// </summary>
    public static void Btn(this Transform target, UnityAction onClick)
    {
        var button = target.GetComponent<Button>();
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(onClick);
    }

    public static void ButtonUnset(this Transform target)
    {
        target.GetComponent<Button>().onClick.RemoveAllListeners();
    }

    /// <summary>
    /// "rrggbbaa" to a colour.
    /// </summary>
    public static Color HexToColor(string hex)
    {
        Func<int, float> part = i => int.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber) / 255f;
        return new Color(part(0), part(1), part(2), part(3));
    }
}

public static class UtilsExtend
{
    /// <summary>
    /// Fills child number index of the list: an existing child is reused, otherwise child 0 (or
    /// the prefab when the list is empty) is cloned. The child is shown before fill runs; the
    /// next index is returned.
    /// </summary>
    public static int ReloadViewListWithOldChild(this Transform content, int index, Transform prefab, Action<Transform> fill)
    {
        Transform child;
        if (index < content.childCount)
        {
            child = content.GetChild(index);
        }
        else
        {
            child = GameObject.Instantiate(content.childCount > 0 ? content.GetChild(0) : prefab, content);
        }
        child.gameObject.SetActive(true);
        fill(child);
        return index + 1;
    }

    public static int ReloadViewListWithOldChild(this Transform content, int index, Action<Transform> fill)
    {
        return ReloadViewListWithOldChild(content, index, null, fill);
    }

    /// <summary>
    /// Hides every child, to be reused by ReloadViewListWithOldChild. The flag's meaning is not
    /// visible from the callers, who pass false or nothing; it has no effect here.
    /// </summary>
    public static void CloseAllChild(this Transform content, bool flag = false)
    {
        foreach (Transform child in content)
        {
            child.gameObject.SetActive(false);
        }
    }

    public static long CurTimeOfMills()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    }

    public static long CurTimeOfSeconds()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    /// <summary>
    /// A span of seconds as "d天h小时" when it lasts a day or more, else as "hh:mm:ss".
    /// </summary>
    public static string GetDay(this long seconds)
    {
        var span = TimeSpan.FromSeconds(Math.Max(0, seconds));
        if (span.Days > 0)
        {
            return string.Format("{0}天{1}小时", span.Days, span.Hours);
        }
        return string.Format("{0:D2}:{1:D2}:{2:D2}", span.Hours, span.Minutes, span.Seconds);
    }

    /// <summary>
    /// A tween that only takes the given time, for OnUpdate/OnComplete to hang on; DOKill on the
    /// transform stops it.
    /// </summary>
    public static Tweener WaitForSeconds(this Transform t, float seconds)
    {
        return t.DOLocalMove(t.localPosition, seconds);
    }

    /// <summary>
    /// Unity rich text in the named or "#rrggbb" colour.
    /// </summary>
    public static string ColorText(this string text, string color)
    {
        return string.Format("<color={0}>{1}</color>", color, text);
    }

    public static string replaceAllDigit(this string s)
    {
        return Regex.Replace(s, "[0-9]", "");
    }

    /// <summary>
    /// Counts of ten thousand and more are shown in 万.
    /// </summary>
    public static string NumShow(this long n)
    {
        return n >= 10000 ? n / 10000 + "万" : n.ToString();
    }

    /// <summary>
    /// Quality colour of a star level: white, green, blue, purple, then orange from 5 up.
    /// </summary>
    public static Color StarColor(this int star)
    {
        switch (star)
        {
            case 2: return Color.green;
            case 3: return new Color(0.2f, 0.5f, 1f);
            case 4: return Color.magenta;
            default: return star >= 5 ? new Color(1f, 0.5f, 0f) : Color.white;
        }
    }

    public static bool IsEquip(this Item item)
    {
        return item.ItemType < EquipType.ItemTypeAliasItemMAX;
    }

    /// <summary>
    /// "itemId#count" to its two numbers.
    /// </summary>
    public static (int itemId, long count) SplitAttribute(this string s)
    {
        var parts = s.Split('#');
        return (int.Parse(parts[0]), long.Parse(parts[1]));
    }

    /// <summary>
    /// The value under key, or the default when the key is missing.
    /// </summary>
    public static V GetValue<K, V>(this IDictionary<K, V> map, K key)
    {
        V value;
        map.TryGetValue(key, out value);
        return value;
    }

    public static void SetRedDotOff(this Transform t)
    {
        t.Find("redDot").gameObject.SetActive(false);
    }

    public static void SetOnRedDot(this Transform t)
    {
        t.Find("redDot").gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs body on each element until it returns false.
    /// </summary>
    public static void Each<T>(this IEnumerable<T> source, Func<T, bool> body)
    {
        foreach (var e in source)
        {
            if (!body(e))
            {
                return;
            }
        }
    }

    /// <summary>
    /// Highest rank first; people of one rank keep the server's order.
    /// </summary>
    public static void SortGuildPerson(this List<GuildPerson> list)
    {
        var sorted = list.OrderByDescending(p => p.TypeOfPerson).ToList();
        list.Clear();
        list.AddRange(sorted);
    }

    /// <summary>
    /// Attribute ids 1..23, in the order GetAttributeText lists the stats.
    /// </summary>
    private static readonly string[] attributeNames =
    {
        "Hpmax", "Mpmax", "Atkmin", "Atkmax", "Defmin", "Defmax", "DmgIncr", "DmgDesc", "Critical", "CriticalDmg",
        "Hit", "Luck", "AtkSpeed", "ExpUp", "HpPercent", "MpPercent", "AttackRate", "DefRate", "SuckBlood",
        "IgnoreDef", "Batter", "GoldGainUp", "SkillCdDown",
    };

    public static void Add(this LogicSer.Attribute a, int attrId, int value)
    {
        var property = typeof(LogicSer.Attribute).GetProperty(attributeNames[attrId - 1]);
        property.SetValue(a, (int)property.GetValue(a) + value);
    }
}

public static class Extend
{
    /// <summary>
    /// Adds each "attrId#value" pair to the attribute.
    /// </summary>
    public static void Add(LogicSer.Attribute a, IEnumerable<string> idValuePairs)
    {
        foreach (var pair in idValuePairs)
        {
            var parts = pair.Split('#');
            a.Add(int.Parse(parts[0]), int.Parse(parts[1]));
        }
    }
}

public static class ResourcesLoader
{
    public static Transform getItemSlotPrefab()
    {
        return Resources.Load<GameObject>("ItemSlot").transform;
    }
}

public static class Log
{
    public static void Error(string message)
    {
        Debug.LogError(message);
    }
}
