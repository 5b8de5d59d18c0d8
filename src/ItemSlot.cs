/*
 * Shows one inventory item in a UI slot. Each Show overload ends in Show(Item), which calls load
 * to cache the child parts, clears what the slot showed before, and then fills in the name, count,
 * background colour and take mark from the item and its config. The size and mark setters change
 * the slot afterwards. SetCheck, SetWhite, SetNameText and the mark setters use the cached fields
 * without calling load, so Show must run at least once before them.
 */
using LogicSer;
using PlanTable;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Item = LogicSer.Item;

public class ItemSlot : MonoBehaviour
{
    private Image bgImg;
    private Text count;
    private Text itemName;
    private Text markText;
    private bool init;
    private GameObject check;
    private GameObject sellMark;
    /// <summary>
    /// Holds the last item that passed the null and count checks in Show. A rejected item leaves it
    /// unchanged.
    /// </summary>
    private Item thisItem;
    /// <summary>
    /// Parsed once for all slots and used only by SetBlack.
    /// </summary>
    private static Color blackColor = Utils.HexToColor("00005055");

    /// <summary>
    /// Looks up the child parts only once. The init flag stops repeated Find calls when the slot is
    /// reused.
    /// </summary>
    private void load()
    {
        if (init) return;
        init = true;

        count = Utils.Find<Text>(transform, "count");
        bgImg = Utils.Find<Image>(transform, "bg");
        check = transform.Find("check").gameObject;
        itemName = Utils.Find<Text>(transform, "name");
        sellMark = transform.Find("page").gameObject;
        // This path is relative to sellMark, so sellMark has to be found before this line.
        markText = Utils.Find<Text>(sellMark, "takeMark/Text");
    }

    public Item GetItem()
    {
        return thisItem;
    }

    /// <summary>
    /// Resets colours, check mark, name, count and take mark before checking the item, so a reused
    /// slot does not keep what it showed last time.
    /// </summary>
    public ItemSlot Show(Item item)
    {
        load();
        SetWhite();
        SetCheck(false);
        gameObject.SetActive(true);
        itemName.text = "";
        count.text = "";
        bgImg.color = Color.white;
        sellMark.SetActive(false);
        // A count of zero or less is rejected just like null. Because the reset above has already
        // run, the hidden slot keeps no old text.
        if (item == null || item.Count <= 0)
        {
            gameObject.SetActive(false);
            Log.Error("item is null");
            return this;
        }

        thisItem = item;
        // If the config is missing, the slot stays visible with a blank name and count and a white
        // background, while thisItem is already set.
        PlanTable.Item itemCfg = item.ItemId.GetConfigById<PlanTable.Item>();
        if (itemCfg == null)
        {
            return this;
        }

        itemName.text = itemCfg.Name;
        if (item.ChangeType == ChangeType.Cover)
        {
            sellMark.SetActive(true);
        }

        // The count is shown only above one. A count of 1 stays blank, and a count of 5 is
        // formatted by NumShow.
        count.text = item.Count > 1 ? item.Count.NumShow() : "";
        // Equipment takes its colour from the star of this item instance, and other items from the
        // config star. The name text then uses the same colour.
        if (item.IsEquip())
            bgImg.color = item.Star.StarColor();
        else
            bgImg.color = itemCfg.Star.StarColor();
        itemName.color = bgImg.color;
        return this;
    }

    public void SetNameText(bool active)
    {
        itemName.gameObject.SetActive(active);
    }

    public ItemSlot Show(int itemId, long itemCnt = 1)
    {
        Show(new Item
        {
            ItemId = itemId,
            Count = itemCnt,
            ItemType = ItemShow.GetItemType(itemId)
        });
        return this;
    }

    public ItemSlot Show(string str)
    {
        // Expects exactly one '#'. "1001#5" becomes id 1001 and count 5. A part that does not
        // parse becomes 0, so "1001#x" gives count 0 and Show(Item) hides the slot.
        string[] strings = str.Split('#');
        if (strings.Length != 2)
        {
            Debug.LogError($"err data {str}");
            gameObject.SetActive(false);
            return this;
        }

        int.TryParse(strings[0], out int itemId);
        int.TryParse(strings[1], out int num);
        Show(itemId, num);
        return this;
    }

    public ItemSlot ClickEventOpenDialog()
    {
        // The lambda reads thisItem when the click happens, so the dialog shows whatever item the
        // slot showed last.
        Utils.Btn(transform, () => { thisItem.OpenDialog(); });
        return this;
    }

    public void SetTakeMark(bool show)
    {
        sellMark.SetActive(show);
    }

    public void SetMarkTipsText(string tips)
    {
        markText.text = tips;
    }

    public void SetCheck(bool check)
    {
        this.check.SetActive(check);
    }

    public void SetWhite()
    {
        itemName.color = Color.white;
    }

    public void SetYellow()
    {
        itemName.color = Color.yellow;
    }

    public ItemSlot SetBlack()
    {
        itemName.color = blackColor;
        return this;
    }

    public ItemSlot SetSize()
    {
        // Copies the parent's rect size onto this slot. With no parent the size is left unchanged.
        if (transform.parent == null) return this;
        RectTransform p = transform.parent.GetComponent<RectTransform>();
        transform.GetComponent<RectTransform>().sizeDelta = p.rect.size;

        return this;
    }

    public ItemSlot SetSize(int x, int y)
    {
        transform.GetComponent<RectTransform>().sizeDelta = new Vector2(x, y);
        return this;
    }

    public ItemSlot SetSize(Vector2 size)
    {
        transform.GetComponent<RectTransform>().sizeDelta = size;
        return this;
    }

    public ItemSlot ResetSmallSize(int size)
    {
        GetComponent<RectTransform>().sizeDelta = new Vector2(size, size);
        return this;
    }
}
