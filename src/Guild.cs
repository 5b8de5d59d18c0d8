/*
 * Runs the guild window: a player with no guild sees a list of guilds to apply to, or can create
 * one, and a player in a guild sees the member page with its roster, join requests, bulletin and
 * management options. Awake finds the child panels and wires every button and tab once. OnEnable
 * picks which of the two panels to show, and it is also called directly after leaving or creating
 * a guild. Most server calls send a message and then register a response callback on the same
 * message id. loadGuildPage fills the static guildPersonSelfType from the roster, and
 * OpenOptionPage and the siege pages read it to allow owner-only actions.
 */
using Game;
using LogicSer;
using PlanTable;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Guild : MonoBehaviour
{
    /// <summary>
    /// Content transform of the roster scroll view. loadGuildPage hides its old rows and refills
    /// them in place.
    /// </summary>
    Transform memberList;
    Transform optionPage;
    Transform guildList;
    Transform guildMemberPage;
    /// <summary>
    /// Static so the siege panels can read the player's rank without a reference to this component.
    /// It is reset to Member at each page load and raised only when the player's own RoleId is
    /// found in the roster.
    /// </summary>
    public static GuildPersonType guildPersonSelfType;
    void Awake()
    {
        // Captured by every handler below, so all guild requests share one connection object.
        var net = LogicService.GetInstance().net;
        guildMemberPage = transform.Find("guildMemberPage");
        guildList = transform.Find("guildList");

        memberList = guildMemberPage.Find("memberList/view/Content");

        optionPage = guildMemberPage.Find("memberOption");

        Utils.Btn(guildMemberPage.Find("mainPage/setLevel"), () =>
          {
              // The callback returns false for input that is not a number or is out of range, and
              // true once the request is sent. For example, "45" is accepted, while "91", "-1" and
              // "abc" show a tip and return false.
              TipsManager.GetInstance().InputWindows("输入进入最低等级", "输入数字,不超过90", (str) =>
             {
                 int level;
                 if (!int.TryParse(str, out level))
                 {
                     ExtentOfTips.Fly("输入有误");
                     return false;
                 }
                 if (level > 90 || level < 0)
                 {
                     ExtentOfTips.Fly("等级限制不正确");
                     return false;
                 }
                 net.SendAndListen<ReqGuildSetEnterMinLevel, ResGuildSetEnterMinLevel>(LogicSer.MsgId.GuildSetEnterMinLevel, (req) =>
                 {
                     req.Level = level;
                 }, (res) =>
                 {
                     ExtentOfTips.Fly("设置成功");
                 });
                 return true;
             });
          });
        var btnGroup = guildMemberPage.Find("btnGroup");
        // Each tab shows or hides its own subpanel according to isOn, so switching tabs hides the
        // old panel and shows the new one.
        Utils.Find<Toggle>(btnGroup, "memBtn").onValueChanged.AddListener((isOn) =>
        {
            guildMemberPage.Find("memberList").gameObject.SetActive(isOn);
        });

        Utils.Find<Toggle>(btnGroup, "reqBtn").onValueChanged.AddListener((isOn) =>
        {
            guildMemberPage.Find("requestList").gameObject.SetActive(isOn);
        });

        Utils.Find<Toggle>(btnGroup, "mainBtn").onValueChanged.AddListener((isOn) =>
        {
            guildMemberPage.Find("mainPage").gameObject.SetActive(isOn);
        });

        var instancePage = Utils.Find<InstancePage>(guildMemberPage, "instancePage");
        instancePage.instanceType = 1;
        Utils.Find<Toggle>(btnGroup, "actBtn").onValueChanged.AddListener((isOn) =>
        {
            instancePage.gameObject.SetActive(isOn);
        });




        Utils.Btn(guildMemberPage.Find("mainPage/sign"), () =>
        {
            net.SendAndListen<ReqGuildReward, ResGuildReward>(LogicSer.MsgId.GuildReward, (res) =>
            {
            });
        });

        // Server-pushed bulletin changes write to the same Text that loadGuildPage fills, so the
        // shown bulletin stays current without a page reload.
        net.RegistFunc<GuildBulletinNotify>(LogicSer.MsgId.GuildBulletinNotify, (n) =>
        {
            Utils.Find<Text>(guildMemberPage, "mainPage/guildBulletin/Viewport/Content/Text").text = n.Bulletin;
        });

        Utils.Btn(guildMemberPage.Find("mainPage/exitBtn"), () =>
        {
            TipsManager.GetInstance().Confirm("是否确定退出行会？", () =>
            {
                // After the leave succeeds, the guild name is cleared so that the following
                // OnEnable call takes the no-guild branch and shows the guild list.
                net.SendDataToServer(LogicSer.MsgId.GuildLeaveGuild, null);
                net.RegistFunc<ResGuildLeaveGuild>(LogicSer.MsgId.GuildLeaveGuild, (res) =>
                {
                    ExtentOfTips.Fly("退出成功");
                    ServerData.GetRoleData().GuildName = "";
                    OnEnable();
                });
            });
        });


        Utils.Btn(guildList.Find("tips/btn"), () =>
        {
            var name = Utils.Find<InputField>(guildList, "tips/input").text;

            // A name must be 1 to 10 characters long and contain no space. For example, "ab cd"
            // and any 11-character name are rejected before the confirm prompt appears.
            if (name.Length <= 0 || name.Length > 10 || name.Contains(" ") || name.Contains("    "))
            {
                ExtentOfTips.Fly("行会名字不规范");
                return;
            }
            TipsManager.GetInstance().Confirm("创建行会需要沃玛号角*1 金币*100W,等级达到35级", () =>
             {
                 net.SendDataToServer(LogicSer.MsgId.GuildCreateGuild, (req) =>
                 {
                     req.GuildName = name;
                 });
                 net.RegistFunc<ResGuildCreateGuild>(LogicSer.MsgId.GuildCreateGuild, (res) =>
                 {
                     // The new guild's name and the GuildId returned by the server are stored in
                     // the role data, so OnEnable then switches to the member page.
                     var data = ServerData.GetRoleData();
                     data.GuildName = name;
                     data.GuildId = res.GuildId;
                     OnEnable();
                 });
             });
        });
        // Bulletin editing is wired once here, alongside the other Awake bindings.
        GuildChangeBulletin();
    }

    /// <summary>
    /// The edit popup starts hidden and closes when its background is clicked. The main page's
    /// alertBtn opens it, and the inner alertBtn sends the input text. loadGuildPage shows the
    /// opening button only to GuilderPlus.
    /// </summary>
    void GuildChangeBulletin()
    {
        var mainPage = guildMemberPage.Find("mainPage");
        mainPage.Find("alertPage").gameObject.SetActive(false);
        Utils.Btn(mainPage.Find("alertPage"), () =>
        {
            mainPage.Find("alertPage").gameObject.SetActive(false);
        });
        Utils.Btn(mainPage.Find("alertPage/alertBtn"), () =>
        {
            var inputText = Utils.Find<InputField>(mainPage, "alertPage/input");
            LogicService.GetInstance().net.SendAndListen<ReqAlterGuildBulletin, ResAlterGuildBulletin>(MsgId.AlterGuildBulletin,
                (req) =>
                {
                    req.Msg = inputText.text;
                }, (res) =>
                {
                    ExtentOfTips.Fly("设置成功");
                });
        });

        Utils.Btn(mainPage.Find("alertBtn"), () =>
        {
            mainPage.Find("alertPage").gameObject.SetActive(true);
        });
    }

    /// <summary>
    /// Sends the list request, hides the old rows at once, and fills the rows again when the reply
    /// arrives.
    /// </summary>
    void refreshGuildList()
    {
        SocketTcp net = LogicService.GetInstance().net;
        net.SendDataToServer(MsgId.GuildList, null);
        var list = guildList.Find("list/view/Content");
        list.CloseAllChild();
        net.RegistFunc<ResGuildList>(MsgId.GuildList, (res) =>
        {
            var cnt = 0;
            // Guilds are listed by member count, largest first. For example, guilds with 12, 30
            // and 5 members appear as 30, 12, 5. The counter returned by
            // ReloadViewListWithOldChild is passed back in so that each guild takes the next row.
            foreach (var g in res.List.OrderByDescending(c => c.NumOfPerson))
            {
                cnt = list.ReloadViewListWithOldChild(cnt, (child) =>
                {
                    Utils.Find<Text>(child, "name").text = g.GuildName;
                    Utils.Find<Text>(child, "owner").text = "会长:" + g.Owner;
                    // This shows the guild's member count against the server-wide Max, for example
                    // "人数  12/50".
                    Utils.Find<Text>(child, "num").text = string.Format("人数  {0}/{1}", g.NumOfPerson, res.Max);
                    Utils.Find<Text>(child, "needLevel").text = string.Format("等级要求  {0}", g.LevelEnter);
                    Utils.Btn(child, () =>
                    {
                        TipsManager.GetInstance().Confirm("是否确定向该行会发送申请？", () =>
                       {
                           net.SendDataToServer(MsgId.GuildRequest, (req) =>
                           {
                               // The application names the target guild by GuildName, not by an
                               // id.
                               req.GuildName = g.GuildName;
                           });
                           net.RegistFunc<ResGuildRequest>(MsgId.GuildRequest, (useless) =>
                           {
                               ExtentOfTips.Fly("申请成功");
                           });
                       });
                    });
                });
            }
        });
    }

    /// <summary>
    /// A non-empty GuildName in the role data means the player is in a guild. That case loads the
    /// member page, and the other case refreshes the guild list.
    /// </summary>
    private void OnEnable()
    {
        if (!string.IsNullOrEmpty(ServerData.GetRoleData().GuildName))
        {
            guildList.gameObject.SetActive(false);
            guildMemberPage.gameObject.SetActive(true);
            loadGuildPage();
        }
        else
        {

            refreshGuildList();
            guildList.gameObject.SetActive(true);
            guildMemberPage.gameObject.SetActive(false);
        }
    }

    void loadGuildPage()
    {
        // The owner-only buttons are hidden before the request is sent. Only a reply showing the
        // player as GuilderPlus turns them on again.
        guildMemberPage.Find("mainPage/alertBtn").gameObject.SetActive(false);
        guildMemberPage.Find("mainPage/setLevel").gameObject.SetActive(false);
        var net = LogicService.GetInstance().net;
        net.SendDataToServer(MsgId.GuildPage, null);
        var requestPage = guildMemberPage.Find("requestList/view/Content");
        net.RegistFunc<ResGuildPage>(MsgId.GuildPage, (res) =>
        {
            // This reset happens before the roster is scanned. If the player's RoleId is not in
            // PersonList, the rank stays Member, and OpenOptionPage then refuses all management.
            guildPersonSelfType = GuildPersonType.Member;
            Utils.Find<Text>(guildMemberPage, "mainPage/guildBulletin/Viewport/Content/Text").text = res.Bulletin;
            Utils.Find<Text>(guildMemberPage, "bg/guildName").text = res.GuildName;
            var personList = new List<GuildPerson>();
            personList.AddRange(res.PersonList);
            personList.SortGuildPerson();


            int count = 0;
            memberList.CloseAllChild();
            Utils.Find<Text>(guildMemberPage, "memberList/roleCount").text = string.Format("工会人数:{0}", personList.Count());
            foreach (var m in personList)
            {
                // The player's own rank is taken from the matching roster entry and checked after
                // the loop to decide the owner-only buttons.
                if (m.RoleId == ServerData.GetRoleUid())
                {
                    guildPersonSelfType = m.TypeOfPerson;
                }
                // Each row shows its member and opens the management popup for that member when
                // clicked.
                count = memberList.ReloadViewListWithOldChild(count, (child) =>
                {
                    child.GetComponent<GuildPersonInfo>().Show(m);
                    Utils.Btn(child, () =>
                    {
                        OpenOptionPage(m.RoleId, m.Name);
                    });
                });
            }
            if (guildPersonSelfType == GuildPersonType.GuilderPlus)
            {
                guildMemberPage.Find("mainPage/alertBtn").gameObject.SetActive(true);
                guildMemberPage.Find("mainPage/setLevel").gameObject.SetActive(true);
            }


            int cnt = 0;
            // Both lists are cleared on each load, so rows left from the last fill are hidden.
            requestPage.CloseAllChild();
            // A join-request row has accept and reject buttons. Both send GuildRequestOption with
            // the applicant's RoleId, and reject also sets Reject. A successful reply only hides
            // that row; the page is not reloaded.
            foreach (var m in res.RequestList)
            {
                cnt = requestPage.ReloadViewListWithOldChild(cnt, (child) =>
                 {

                     child.GetComponent<GuildPersonInfo>().Show(m, () =>//同意
                       {
                           net.SendDataToServer(MsgId.GuildRequestOption, (req) =>
                            {
                                req.UserId.Add(m.RoleId);
                            });
                           net.RegistFunc<ResGuildRequestOption>(MsgId.GuildRequestOption, (useless) =>
                           {
                               child.gameObject.SetActive(false);
                           });
                       }, () =>
                        {
                            net.SendDataToServer(MsgId.GuildRequestOption, (req) =>
                            {
                                req.Reject = true;
                                req.UserId.Add(m.RoleId);
                            });
                            net.RegistFunc<ResGuildRequestOption>(MsgId.GuildRequestOption, (useless) =>
                            {
                                child.gameObject.SetActive(false);
                            });
                        });

                     Utils.Btn(child, () =>
                    {
                        OpenOptionPage(m.RoleId, m.Name);
                    });

                 });
            }
            // This sets the owner label from res.Owner, using the same reply.
            Utils.Find<Text>(guildMemberPage, "mainPage/textBg/Text").text = "行会老大:" + res.Owner;

        });
    }

    /// <summary>
    /// 行会选项
    /// </summary>
    public void OpenOptionPage(long userId, string roleName)
    {
        // Only GuilderFu and GuilderPlus get past this check, and no one can act on themselves.
        // Kicking and appointing an officer are open to both ranks, while appointing a GuilderFu
        // and handing over the guild are shown only to GuilderPlus. Each successful action closes
        // the popup and reloads the member page.
        if (guildPersonSelfType == GuildPersonType.Member || guildPersonSelfType == GuildPersonType.Officer)
        {
            ExtentOfTips.Fly("没有管理权限");
            return;
        }
        if (userId == ServerData.GetRoleUid())
        {
            ExtentOfTips.Fly("不允许操作自己");
            return;
        }

        var net = LogicService.GetInstance().net;
        optionPage.gameObject.SetActive(true);
        // Clicking the background closes the popup without sending anything.
        Utils.Btn(optionPage.Find("bg"), () =>
        {
            optionPage.gameObject.SetActive(false);
        });

        var option = optionPage.Find("option");
        // The handlers are bound on every open so that they capture this call's userId and
        // roleName.
        Utils.Btn(option.Find("del"), () => //踢出行会
          {
              net.SendDataToServer(MsgId.GuildDelPerson, (req) =>
              {
                  req.PersonUid = userId;
              });
              net.RegistFunc<ResGuildDelPerson>(MsgId.GuildDelPerson, (res) =>
              {
                  ExtentOfTips.Fly("操作成功");
                  optionPage.gameObject.SetActive(false);
                  loadGuildPage();
              });
          });

        var guildMan = option.Find("guildMan");//任命副会长
        // For example, a GuilderFu sees kick and officer but not this button or the hand-over
        // button.
        if (guildPersonSelfType == GuildPersonType.GuilderPlus)
        {
            guildMan.gameObject.SetActive(true);
        }
        else
        {
            guildMan.gameObject.SetActive(false);
        }

        Utils.Btn(guildMan, () =>
          {
              net.SendDataToServer(MsgId.GuildSetOfficer, (req) =>
              {
                  req.PersonUid = userId;
                  req.Tp = GuildPersonType.GuilderFu;
              });
              net.RegistFunc<ResGuildSetOfficer>(MsgId.GuildSetOfficer, (res) =>
              {
                  ExtentOfTips.Fly("设置成功");
                  optionPage.gameObject.SetActive(false);
                  loadGuildPage();
              });
          });

        Utils.Btn(option.Find("officer"), () => // 任命官员
          {
              net.SendDataToServer(MsgId.GuildSetOfficer, (req) =>
              {
                  req.PersonUid = userId;
                  req.Tp = GuildPersonType.Officer;
              });
              net.RegistFunc<ResGuildSetOfficer>(MsgId.GuildSetOfficer, (res) =>
              {
                  ExtentOfTips.Fly("设置成功");
                  optionPage.gameObject.SetActive(false);
                  loadGuildPage();
              });
          });
        var giveMaster = option.Find("giveMaster");
        // The hand-over button is hidden first and shown again further down only for GuilderPlus.
        giveMaster.gameObject.SetActive(false); //  转让会长
        Utils.Btn(giveMaster, () =>
          {
              TipsManager.GetInstance().Confirm("是否确定将行会转让给" + roleName, () =>
                {
                    // The hand-over uses the same GuildSetOfficer message as the appointments,
                    // with the target rank set to GuilderPlus, and asks for confirmation first.
                    net.SendDataToServer(MsgId.GuildSetOfficer, (req) =>
                    {
                        req.PersonUid = userId;
                        req.Tp = GuildPersonType.GuilderPlus;
                    });
                    net.RegistFunc<ResGuildSetOfficer>(MsgId.GuildSetOfficer, (res) =>
                    {
                        ExtentOfTips.Fly("设置成功");
                        optionPage.gameObject.SetActive(false);
                        loadGuildPage();
                    });
                });

          });
        if (guildPersonSelfType == GuildPersonType.GuilderPlus)
        {
            giveMaster.gameObject.SetActive(true);
        }
        Utils.Find<Text>(option, "roleName").text = roleName;
    }

}
