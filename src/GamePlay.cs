/*
 * Builds a tabbed panel and an instance battle panel. Awake configures a run of tab entries under
 * the scroll content, each wiring a Toggle to show or hide one page under pageContent, with some
 * tabs gated by a UIManager unlock check. It then switches the first tab on, initialises the
 * battle and calls setBtnEvent. setBtnEvent adds three targeting-mode toggles, a recurring
 * UIManager task that picks a player target through a SelectTarget request, and a map-change
 * handler that retitles the panel and shows one context button per map type. atkType is shared
 * between the toggles and the task, and both the task and the handler update the InstanceBattle
 * battle's lastSelectRole.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TaskHelper;
using LogicSer;
using LitJson;
using Spine.Unity;
using Peltaren;

public class GamePlay:MonoBehaviour
{
	public static long instanceExistTime;
	void Awake()
	{
		// content holds the tab entries; pageContent holds the pages those tabs show and hide.
		Transform content = transform.Find("pageBg/btnGroup/Viewport/Content");
		Transform pageContent = transform.Find("pageBg/pageContent");
        // Looked up once so the multiplayer tab and the mining tab closures share the same
        // InstancePage component.
        InstancePage instancePageNode = pageContent.Find<InstancePage>("instancePage");

        int childCount = 0;

		// The count each ReloadViewListWithOldChild call returns is passed into the next call, so
		// these blocks run in sequence; inserting, removing or reordering one changes which child
		// each setup is applied to.
		childCount = content.ReloadViewListWithOldChild(childCount, 
        (child) => {
			child.Find<Text>("Text").text = "福利";
            GameObject page = pageContent.Find("rewardPage").gameObject;
            var toggle = child.GetComponent<Toggle>();
            // Clears the toggle's runtime listeners before adding this one, so a reused child does
            // not keep handlers from an earlier setup.
            toggle.onValueChanged.RemoveAllListeners();
            toggle.onValueChanged.AddListener((val)=> {
                page.SetActive(val);
            });
        });

		childCount = content.ReloadViewListWithOldChild(childCount, (child) => {
			child.Find<Text>("Text").text = "成就";
            var toggle = child.GetComponent<Toggle>();
            // CheckUnlockSystem receives the toggle's transform and returns a delegate; the
            // listener below calls that delegate each time the toggle is switched on.
            var checkUnlock = UIManager.GetInstance().CheckUnlockSystem(toggle.transform, UIManager.SystemType.Achievement);
            GameObject page = pageContent.Find("achieve").gameObject;
            toggle.onValueChanged.RemoveAllListeners();
            toggle.onValueChanged.AddListener((val) => {
                // Switching on while checkUnlock() returns false returns before SetActive, so the
                // page stays hidden; switching off always hides it.
                if (val && !checkUnlock()) return;
                page.SetActive(val);
            });
        });

		childCount = content.ReloadViewListWithOldChild(childCount, (child) => {
			child.Find<Text>("Text").text = "图鉴";
            GameObject page = pageContent.Find("tujian").gameObject;

            child.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
            child.GetComponent<Toggle>().onValueChanged.AddListener((val)=> {
                page.SetActive(val);
			});
		});

		childCount = content.ReloadViewListWithOldChild(childCount, (child) => {
			child.Find<Text>("Text").text = "收集";
            var toggle = child.GetComponent<Toggle>();
            var checkUnlock = UIManager.GetInstance().CheckUnlockSystem(toggle.transform, UIManager.SystemType.EquipCollection);
            GameObject page = pageContent.Find("equipCollection").gameObject;
            toggle.onValueChanged.RemoveAllListeners();
            toggle.onValueChanged.AddListener((val) => {
                // Same gate as the achievement tab: a locked system leaves the collection page
                // hidden when its toggle turns on.
                if (val && !checkUnlock()) return;
                page.SetActive(val);
			});
		});

		childCount = content.ReloadViewListWithOldChild(childCount, (child) => {
			child.Find<Text>("Text").text = "任务";
            var toggle = child.GetComponent<Toggle>();
            var checkUnlock = UIManager.GetInstance().CheckUnlockSystem(toggle.transform, UIManager.SystemType.Task);
            GameObject page = pageContent.Find("taskPage").gameObject;

			toggle.onValueChanged.RemoveAllListeners();
			toggle.onValueChanged.AddListener((val) => {
                page.SetActive(val);
			});
		});

		childCount = content.ReloadViewListWithOldChild(childCount, (child) => {
			child.Find<Text>("Text").text = "抽奖";
            var toggle = child.GetComponent<Toggle>();
            var checkUnlock = UIManager.GetInstance().CheckUnlockSystem(toggle.transform, UIManager.SystemType.GoldPick);
            GameObject page = pageContent.Find("lotteryPage").gameObject;

            toggle.onValueChanged.RemoveAllListeners();
            toggle.onValueChanged.AddListener((val) =>
            {
                page.SetActive(val);
            });
        });

		childCount = content.ReloadViewListWithOldChild(childCount, (child) => {
            child.Find<Text>("Text").text = "多人副本";
            GameObject page = pageContent.Find("instancePage").gameObject;

            var toggle = child.GetComponent<Toggle>();
            UIManager.GetInstance().CheckUnlockSystem(toggle.transform, UIManager.SystemType.Instance);

            toggle.onValueChanged.RemoveAllListeners();
            toggle.onValueChanged.AddListener((val) =>
            {
                // The type is written on every change and before SetActive, so it is already in
                // place when the page is switched on.
                instancePageNode.instanceType = 0;
                page.SetActive(val);
            });
        });

		childCount = content.ReloadViewListWithOldChild(childCount, (child) => {
			child.Find<Text>("Text").text = "行会";
            var toggle = child.GetComponent<Toggle>();
            var checkUnlock = UIManager.GetInstance().CheckUnlockSystem(toggle.transform, UIManager.SystemType.Guild);
            GameObject page = pageContent.Find("guild").gameObject;

			toggle.onValueChanged.RemoveAllListeners();
			toggle.onValueChanged.AddListener((val) => {
                page.SetActive(val);
			});
		});

		childCount = content.ReloadViewListWithOldChild(childCount, (child) => {
            child.Find<Text>("Text").text = "挖矿";
            var toggle = child.GetComponent<Toggle>();
            UIManager.GetInstance().CheckUnlockSystem(toggle.transform, UIManager.SystemType.Instance);

            toggle.onValueChanged.RemoveAllListeners();
            toggle.onValueChanged.AddListener((val) =>
            {
                // The mining tab drives the same InstancePage object as the multiplayer tab; the
                // two differ only in the instanceType they write (2 here, 0 there).
                instancePageNode.instanceType = 2;
                instancePageNode.gameObject.SetActive(val);
            });
        });

		childCount = content.ReloadViewListWithOldChild(childCount, (child) => {
			child.Find<Text>("Text").text = "世界BOSS";
			GameObject page = pageContent.Find("worldBossBattle").gameObject;
            // These pages start hidden; only their toggle's listener makes them visible.
            page.SetActive(false);

            var toggle = child.GetComponent<Toggle>();
			toggle.onValueChanged.RemoveAllListeners();
            UIManager.GetInstance().CheckUnlockSystem(toggle.transform, UIManager.SystemType.WorldBoss);
            toggle.onValueChanged.AddListener((val) =>
            {
                page.SetActive(val);
            });
        });

		childCount = content.ReloadViewListWithOldChild(childCount, (child) => {
			child.Find<Text>("Text").text = "交易所";
            GameObject page = pageContent.Find("transaction").gameObject;
            page.SetActive(false);

            var toggle = child.GetComponent<Toggle>();
            var checkUnlock = UIManager.GetInstance().CheckUnlockSystem(toggle.transform, UIManager.SystemType.Trade);
            toggle.onValueChanged.RemoveAllListeners();
			toggle.onValueChanged.AddListener((val) => {
                page.SetActive(val);
			});
		});
        
		childCount = content.ReloadViewListWithOldChild(childCount, (child) => {
            child.Find<Text>("Text").text = "转生";
            GameObject page = pageContent.Find("rebirth").gameObject;
            page.SetActive(false);

            var toggle = child.GetComponent<Toggle>();
            toggle.onValueChanged.RemoveAllListeners();
			toggle.onValueChanged.AddListener((val) => {
                page.SetActive(val);
			});
		});

		childCount = content.ReloadViewListWithOldChild(childCount, (child) => {
			child.Find<Text>("Text").text = "强化";
            GameObject page = pageContent.Find("strengthen").gameObject;
            page.SetActive(false);

            var toggle = child.GetComponent<Toggle>();
            toggle.onValueChanged.RemoveAllListeners();
			toggle.onValueChanged.AddListener((val) => {
                page.SetActive(val);
			});
		});

		childCount = content.ReloadViewListWithOldChild(childCount, (child) => {
			child.Find<Text>("Text").text = "炼体";
            GameObject page = pageContent.Find("practice").gameObject;
            page.SetActive(false);


            var toggle = child.GetComponent<Toggle>();
			toggle.onValueChanged.RemoveAllListeners();
            UIManager.GetInstance().CheckUnlockSystem(toggle.transform, UIManager.SystemType.LianTi);
            toggle.onValueChanged.AddListener((val) => {
                page.SetActive(val);
			});
		});

		childCount = content.ReloadViewListWithOldChild(childCount, (child) => {
			child.Find<Text>("Text").text = "苍穹塔";
            GameObject page = pageContent.Find("tower").gameObject;
            page.SetActive(false);

            var toggle = child.GetComponent<Toggle>();
            UIManager.GetInstance().CheckUnlockSystem(toggle.transform, UIManager.SystemType.PaTa);
            toggle.onValueChanged.RemoveAllListeners();
			toggle.onValueChanged.AddListener((val) => {
                page.SetActive(val);
			});
		});


        // Setting isOn raises onValueChanged when the toggle was off, which runs that tab's
        // listener and shows its page.
        content.GetChild(0).GetComponent<Toggle>().isOn = true;

        // Initialised as InstanceBattle, the same type that BattleAreaManager.GetBattle is asked
        // for in setBtnEvent.
        transform.Find<BattleInstance>("instanceBattlePage/battle").InitState(LogicSer.BattleType.InstanceBattle);

        this.transform.Find("instanceBattlePage/min").Btn(() =>
        {
            // Minimising moves the panel far off-screen instead of deactivating it, so its objects
            // stay active; OpenBattlePage puts it back at the origin.
            this.transform.Find("instanceBattlePage").localPosition = Vector3.one * 9999;
        });

        // Runs after the battle has been initialised, since its task and event handler look that
        // battle up.
        setBtnEvent();
    }

    /// <summary>
    /// Targeting mode shared with the repeating task: 1 turns auto-targeting off, 2 targets
    /// red-name players, 3 targets players outside your own guild.
    /// </summary>
    private int atkType = 1;
    private void setBtnEvent()
    {
        Transform instanceBattlePage = transform.Find("instanceBattlePage");
        // Places the panel at the origin, undoing any off-screen offset.
        instanceBattlePage.localPosition = Vector3.zero;

        Transform btnList = instanceBattlePage.Find("btnList");

        var btn1 = btnList.Find<Toggle>("btn1");
        // Each listener acts only on switch-on; switching a toggle off leaves atkType as it was,
        // so the most recently switched-on toggle sets the mode.
        btn1.onValueChanged.AddListener((val) =>
        {
            if (val == true)
            {
                atkType = 1;
            }
        });

        var btn2 = btnList.Find<Toggle>("btn2");
        btn2.onValueChanged.AddListener((val) =>
        {
            if (val == true)
            {
                atkType = 2;
                ExtentOfTips.Fly("开始自动选择红名玩家作为攻击目标");
            }
        });

        var btn3 = btnList.Find<Toggle>("btn3");
        btn3.onValueChanged.AddListener((val) =>
        {
            if (val == true)
            {
                atkType = 3;
                ExtentOfTips.Fly("开始自动选择非本行会作为攻击目标");
            }
        });

        // The task registered with 5000 returns early unless every condition holds: a mode other
        // than 1, an existing battle, a map config, a PK-enabled map, no target already held, and
        // at least one role on the map.
        UIManager.NewRoundTask(5000, (taskObj) =>
        {
            BattleInstance battle = BattleAreaManager.GetBattle(LogicSer.BattleType.InstanceBattle);
            
            if (atkType == 1) return;

            if (battle == null) return;

            if (battle.curMapCnf == null) return;

            if (battle.curMapCnf.PK == false) return;

            // While a target is held, nothing new is auto-selected until lastSelectRole is null
            // again.
            if (battle.lastSelectRole != null) return;

            if (battle.RoleMap.Count == 0) return;

            // Monsters and roles whose GuildId matches your own are skipped in both modes.
            // Example: with roles A (monster), B (your guild), C (other guild, not red) and D
            // (other guild, red), mode 2 picks D and mode 3 picks C.
            foreach (var role in battle.RoleMap.Values)
            {
                LogicSer.RoleBaseInfo kind = role.roleNetBean.BattleKind;

                if (kind.RoleKind == LogicSer.RoleKind.RoleTypeMonster) continue;

                if (kind.GuildId == ServerData.GetRoleData().GuildId) continue;

                var net = LogicService.GetInstance().net;

                if (atkType == 2)
                {
                    if (kind.Red == false) continue;
                    // The request carries the role's Uid. The response handler clears the previous
                    // selection's highlight, highlights this role and records it in
                    // lastSelectRole, which blocks later runs from auto-selecting.
                    net.SendAndListen<LogicSer.ReqSelectTarget, LogicSer.ResSelectTarget>(MsgId.SelectTarget,
                        (req) => { req.TargetUid = role.roleNetBean.Uid; }, (res) =>
                        {
                            if (battle.lastSelectRole != null)
                            {
                                battle.lastSelectRole.SetSelect(false);
                            }

                            role.SetSelect(true);
                            battle.lastSelectRole = role;

                            ExtentOfTips.Fly("已自动攻击" + kind.RoleName);

                        }, false);
                    // Returning after the first request means each run sends at most one selection
                    // request.
                    return;
                }

                if (atkType == 3)
                {
                    // Mode 3 has no red-name filter, so it takes the first role that gets past the
                    // monster and guild checks.
                    net.SendAndListen<LogicSer.ReqSelectTarget, LogicSer.ResSelectTarget>(MsgId.SelectTarget,
                        (req) => { req.TargetUid = role.roleNetBean.Uid; }, (res) =>
                        {
                            if (battle.lastSelectRole != null)
                            {
                                battle.lastSelectRole.SetSelect(false);
                            }

                            role.SetSelect(true);
                            battle.lastSelectRole = role;

                            ExtentOfTips.Fly("已自动攻击  " + kind.RoleName);

                        }, false);
                    return;
                }

            }

        });

        ///////合区塔攻击归属开始 / 攻沙使者 / 暗道偷袭
        Transform thisInstanceHuangBtn = transform.Find("instanceBattlePage/huanggong");

        // The handler fetches the battle again on each map change, so it always works on the
        // current InstanceBattle.
        EventManager.Add(EventManager.EType.InstanceMapChange, () =>
        {
            // The button is hidden first, so a map that matches no branch below, or that has no
            // config, leaves it hidden.
            thisInstanceHuangBtn.gameObject.SetActive(false);
            BattleInstance battle = BattleAreaManager.GetBattle(LogicSer.BattleType.InstanceBattle);
            if (battle.curMapCnf == null) return;
            // The map name is followed by index + 1 and 号; for example, index 0 shows the name
            // followed by 1号.
            Utils.Find<Text>(transform, "instanceBattlePage/mapName").text = string.Format("{0}{1}号", battle.curMapCnf.Name, battle.index + 1);
            // Kind 4 is checked before GuildKind, so a map with Kind 4 gets the attack-ownership
            // button whatever its GuildKind is.
            if (battle.curMapCnf.Kind == 4)//合区塔攻击归属
            {
                Utils.Find<Text>(thisInstanceHuangBtn, "Text").text = "攻击归属";
                thisInstanceHuangBtn.gameObject.SetActive(true);
                thisInstanceHuangBtn.Btn(() =>
                {
                    // When bossBelong already equals your own uid, only a tip is shown and no
                    // request is sent.
                    if (battle.bossBelong == ServerData.GetRoleUid())
                    {
                        ExtentOfTips.Fly("BOSS已归属你了");
                    }
                    else
                    {
                        ExtentOfTips.Confirm($"是否强制BOSS归属？", () =>
                        {
                            // The owner is looked up when the confirm dialog is accepted; if that
                            // role is not in the map, a tip is shown and no request is sent.
                            Game.Role target = battle.FindRoleInMap(battle.bossBelong);
                            if (target == null)
                            {
                                ExtentOfTips.Fly("目标不存在");
                                return;
                            }
                            // On response, the previous selection is cleared and the owner becomes
                            // lastSelectRole, the same swap the auto-target task performs.
                            LogicService.GetInstance().net.SendAndListen<LogicSer.ReqSelectTarget, LogicSer.ResSelectTarget>(MsgId.SelectTarget,
                                (req) => { req.TargetUid = battle.bossBelong; }, (res) =>
                                {
                                    if (battle.lastSelectRole != null)
                                    {
                                        battle.lastSelectRole.SetSelect(false);
                                    }
                                    target.SetSelect(true);
                                    battle.lastSelectRole = target;

                                    ExtentOfTips.Fly($"目标选取成功");
                                }, false);
                        }, null);
                    }
                });
            }
           else if (battle.curMapCnf.GuildKind == 2)//攻沙使者
            {
                Utils.Find<Text>(thisInstanceHuangBtn, "Text").text = "沙城使者";
                thisInstanceHuangBtn.gameObject.SetActive(true);
                thisInstanceHuangBtn.Btn(() =>
                {
                    // This branch only opens the guilder panel; what happens next is handled by
                    // that panel.
                    transform.Find("instanceBattlePage/guilder").gameObject.SetActive(true);
                });
            }
            else if(battle.curMapCnf.GuildKind == 1)//暗道偷袭
			{
                thisInstanceHuangBtn.gameObject.SetActive(true);
                Utils.Find<Text>(thisInstanceHuangBtn, "Text").text = "暗道偷袭";
                thisInstanceHuangBtn.Btn(() =>
                {
                    // Opens the touxi panel, which CloseHuangGong hides again.
                    transform.Find("instanceBattlePage/touxi").gameObject.SetActive(true);
                });
            }

        });
        ///////合区塔攻击归属结束
    }

    public void OpenBattlePage()
    {
        // Returns the panel to the origin, reversing the off-screen move made by the min button.
        transform.Find("instanceBattlePage").localPosition = Vector3.zero;
    }
    public void CloseHuangGong()
    {
        // Hides only the touxi panel; the guilder panel and the context button keep their state.
        transform.Find("instanceBattlePage/touxi").gameObject.SetActive(false);
    }
}
