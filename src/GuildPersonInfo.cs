/*
 * Renders one row of the guild roster or the join-request list: the name, a rank title coloured by
 * rank, the level, and online or last-online state. The child components are looked up lazily on
 * the first Show. The one-argument Show serves roster rows, and the three-argument Show also shows
 * and binds the accept and reject buttons for request rows.
 */
using LogicSer;
using UnityEngine;
using UnityEngine.UI;

public class GuildPersonInfo : MonoBehaviour
{
    private Text roleName;
    private Text lv;
    private Text state;
    private Text title;
    /// <summary>
    /// Set by the first load, so the child lookups run only once per row even when reused rows are
    /// shown again.
    /// </summary>
    private bool init = false;
    private Transform confirm;
    private Transform cancel;
    void load()
    {
        if (init)
        {
            return;
        }
        init = true;
        roleName = Utils.Find<Text>(transform, "roleName");
        lv = Utils.Find<Text>(transform, "lv");
        state = Utils.Find<Text>(transform, "state");
        confirm = transform.Find("confirm");
        cancel = transform.Find("cancel");
        title = Utils.Find<Text>(transform, "title");
    }
    public void Show(GuildPerson person)
    {
        load();
        // A roster row has no accept or reject; the request overload shows them after this.
        confirm.gameObject.SetActive(false);
        cancel.gameObject.SetActive(false);
        roleName.text = person.Name;
        // A TypeOfPerson with no case here leaves title with the text it already had.
        switch (person.TypeOfPerson)
        {
            case GuildPersonType.Officer:
                title.text = "官员".ColorText("yellow");
                break;
            case GuildPersonType.Member:
                title.text = "会员";
                break;
            case GuildPersonType.GuilderPlus:
                title.text = "会长".ColorText("red");
                break;
            case GuildPersonType.GuilderFu:
                title.text = "副会长".ColorText("red");
                break;
        }
        lv.text = string.Format("等级:{0} ", person.Level);
        // Offline members show their LastOnlineTime passed through GetDay, after a prefix.
        if (person.Online)
        {
            state.text = "在线".ColorText("green");
        }
        else
        {
            state.text = "离线:" + person.LastOnlineTime.GetDay();
        }
    }

    /// <summary>
    /// Request rows only: shows accept and reject buttons, which the single-argument Show hides.
    /// </summary>
    public void Show(GuildPerson person, UnityEngine.Events.UnityAction confirm, UnityEngine.Events.UnityAction cancel)
    {
        Show(person);
        this.confirm.gameObject.SetActive(true);
        this.cancel.gameObject.SetActive(true);
        // The caller's actions are bound here, so each request row sends for its own applicant.
        Utils.Btn(this.confirm, confirm);
        Utils.Btn(this.cancel, cancel);

    }
}
