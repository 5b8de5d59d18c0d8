using System;
using System.Collections.Generic;
using LogicSer;
using PlanTable;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Item = LogicSer.Item;

/// <summary>
/// Pop-up windows under the root object "Tips": confirm, input and item lists. A window closes
/// when it is answered.
/// </summary>
public class TipsManager
{
    private static TipsManager instance;

    public static TipsManager GetInstance()
    {
        if (instance == null)
        {
            instance = new TipsManager();
        }
        return instance;
    }

    /// <summary>
    /// Opens the named window under the "Tips" root, made again if the scene lost it.
    /// </summary>
    public static Transform Open(string window)
    {
        var root = GameObject.Find("Tips");
        if (root == null)
        {
            root = new GameObject("Tips");
        }
        var win = root.transform.Find(window);
        win.gameObject.SetActive(true);
        return win;
    }

    /// <summary>
    /// Binds a window button that closes the window and then runs the action, if any.
    /// </summary>
    private static void Answer(Transform win, string button, UnityAction action)
    {
        win.Find(button).gameObject.SetActive(true);
        Utils.Btn(win.Find(button), () =>
        {
            win.gameObject.SetActive(false);
            if (action != null)
            {
                action();
            }
        });
    }

    public void Confirm(string text, UnityAction onOk, UnityAction onCancel = null)
    {
        var win = Open("confirm");
        Utils.Find<Text>(win, "text").text = text;
        Answer(win, "ok", onOk);
        Answer(win, "cancel", onCancel);
    }

    /// <summary>
    /// The window stays open while onInput returns false, so the player can correct the input.
    /// </summary>
    public void InputWindows(string title, string hint, Func<string, bool> onInput)
    {
        var win = Open("input");
        Utils.Find<Text>(win, "title").text = title;
        var input = Utils.Find<InputField>(win, "input");
        input.text = "";
        Utils.Find<Text>(win, "input/Placeholder").text = hint;
        Utils.Btn(win.Find("ok"), () =>
        {
            if (onInput(input.text))
            {
                win.gameObject.SetActive(false);
            }
        });
        Answer(win, "cancel", null);
    }

    /// <summary>
    /// Lists the items with a text; tapping an item shows its details.
    /// </summary>
    public void ItemShowWindows(List<Item> items, string text, UnityAction onOk, UnityAction onCancel)
    {
        var win = ShowItems(items, text, slot => slot.ClickEventOpenDialog());
        Answer(win, "ok", onOk);
        Answer(win, "cancel", onCancel);
    }

    /// <summary>
    /// Lists the items to choose from; tapping one closes the window and hands it to onPick.
    /// </summary>
    public void ItemShowFunctionWin(List<Item> items, string title, Action<Item> onPick, UnityAction onCancel)
    {
        Transform win = null;
        win = ShowItems(items, title, slot =>
        {
            var item = slot.GetItem();
            Utils.Btn(slot.transform, () =>
            {
                win.gameObject.SetActive(false);
                onPick(item);
            });
        });
        win.Find("ok").gameObject.SetActive(false);
        Answer(win, "cancel", onCancel);
    }

    private static Transform ShowItems(List<Item> items, string text, Action<ItemSlot> bind)
    {
        var win = Open("items");
        Utils.Find<Text>(win, "text").text = text;
        var list = win.Find("list");
        list.CloseAllChild();
        var index = 0;
        foreach (var item in items)
        {
            index = list.ReloadViewListWithOldChild(index, ResourcesLoader.getItemSlotPrefab(), child =>
            {
                bind(child.GetComponent<ItemSlot>().Show(item));
            });
        }
        return win;
    }
}

public static class ExtentOfTips
{
    /// <summary>
    /// A short message over everything; it is also written to the log.
    /// </summary>
    public static void Fly(string text)
    {
        Utils.Find<Text>(TipsManager.Open("fly"), "text").text = text;
        Debug.Log(text);
    }

    public static void Alert(string text)
    {
        var win = TipsManager.Open("alert");
        Utils.Find<Text>(win, "text").text = text;
        Utils.Btn(win.Find("ok"), () =>
        {
            win.gameObject.SetActive(false);
        });
    }

    public static void Confirm(string text, UnityAction onOk, UnityAction onCancel = null)
    {
        TipsManager.GetInstance().Confirm(text, onOk, onCancel);
    }
}

/// <summary>
/// The item details window.
/// </summary>
public class ItemShow
{
    private static ItemShow instance;

    public static ItemShow GetInstance()
    {
        if (instance == null)
        {
            instance = new ItemShow();
        }
        return instance;
    }

    /// <summary>
    /// The item table's Kind is the EquipType; ids missing from the table count as plain items.
    /// </summary>
    public static EquipType GetItemType(int itemId)
    {
        var cnf = ConfigManager.GetConfigById<PlanTable.Item>(itemId);
        return cnf == null ? EquipType.ItemTypeItem : (EquipType)cnf.Kind;
    }

    /// <summary>
    /// Shows name, count, enhancement level and attributes of each item; the window's button
    /// stays hidden until AddBtnEvent gives it an action.
    /// </summary>
    public ItemShowCell OpenDialog(IList<Item> items)
    {
        var win = TipsManager.Open("itemShow");
        var text = "";
        foreach (var item in items)
        {
            var cnf = ConfigManager.GetConfigById<PlanTable.Item>(item.ItemId);
            text += string.Format("{0} x{1}", cnf == null ? item.ItemId + "" : cnf.Name, item.Count);
            if (item.Level > 0)
            {
                text += " +" + item.Level;
            }
            foreach (var attribute in item.StrengthAttribute)
            {
                text += "\n" + attribute.GetAttributeText();
            }
            text += "\n";
        }
        Utils.Find<Text>(win, "text").text = text.Trim('\n');
        win.Find("btn").gameObject.SetActive(false);
        Utils.Btn(win.Find("close"), () =>
        {
            win.gameObject.SetActive(false);
        });
        return new ItemShowCell(win);
    }
}

public class ItemShowCell
{
    private readonly Transform win;

    public ItemShowCell(Transform win)
    {
        this.win = win;
    }

    /// <summary>
    /// Shows the window's button with the label; tapping it closes the window and runs onClick.
    /// </summary>
    public ItemShowCell AddBtnEvent(UnityAction onClick, string label)
    {
        var btn = win.Find("btn");
        btn.gameObject.SetActive(true);
        Utils.Find<Text>(btn, "Text").text = label;
        Utils.Btn(btn, () =>
        {
            win.gameObject.SetActive(false);
            onClick();
        });
        return this;
    }
}
