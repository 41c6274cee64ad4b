// The host's part of the program, what the engine does at launch: the three scenes as their root
// objects with the links the code needs between them, the game's framework objects, and the
// typed commands that stand for the player's hands and eyes. The tests use it too.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using GameFramework;
using Om.Util;
using UnityEngine;

/// <summary>
/// Builds each scene from code when EngineHost loads it, and turns typed command lines into taps,
/// sent messages, key presses and screen dumps. Every scene builder here goes through the small
/// helpers below: Spawn, Prefab, Node, Link, Buttons, Send, Plain and Children.
/// </summary>
public static class Host
{
	/// <summary>Registers the scenes and the framework, makes the objects the device answers to,
	/// and loads the first scene.</summary>
	public static void Start()
	{
		// Registering only stores each builder under its name; the builder runs later, when
		// EngineHost loads a scene of that name. The names here must therefore match the strings
		// passed to LoadScene.
		EngineHost.RegisterScene("Title", BuildTitle);
		EngineHost.RegisterScene("Lobby", BuildLobby);
		EngineHost.RegisterScene("Game", BuildGame);

		// The custom delegate is registered before the next line asks InstanceMaker.instance to
		// make its first object.
		InstanceMaker.Register(new InstanceMakerDelegate_Custom());
		InstanceMaker.instance.MakeInstance<SetupStartupGameObject>().Setup();
		UnitySceneLoader.MakeInstance<UnitySceneLoader_Custom>();
		DraveLioervicePluginReciver receiver = DraveLioervicePluginReciver.instance;

		// Loading Title runs BuildTitle, so every registration above has to be in place before
		// this call.
		EngineHost.LoadScene("Title");
	}

	// The UI root of a scene: its camera, which is also the panel, holds the scene's UI and the
	// object the popups are put under.
	static GameObject UIRoot()
	{
		// One GameObject carries Camera, UICamera and UIPanel together and is then parented under
		// a fresh UI Root, so everything a builder hangs on the returned object ends up under
		// UIRoot. The Popups child is tagged Popup because Screen finds it by that tag to list the
		// open popups.
		GameObject camera = EngineHost.Spawn("Camera", typeof(Camera), typeof(UICamera), typeof(UIPanel));
		camera.transform.parent = EngineHost.Spawn("UI Root", typeof(UIRoot)).transform;
		Node("Popups", camera).tag = "Popup";
		return camera;
	}

	static Type[] Types(Type first, Type[] more)
	{
		// Puts first ahead of the rest. For example, first = UILabel and more = {BoxCollider}
		// gives {UILabel, BoxCollider}; an empty more gives a one-element array.
		Type[] types = new Type[more.Length + 1];
		types[0] = first;
		more.CopyTo(types, 1);
		return types;
	}

	static T Spawn<T>(string name, GameObject parent, params Type[] more) where T : Component
	{
		// T always comes first in the type list, so GetComponent<T> finds the component just
		// added. The parent must not be null, because its transform is read.
		GameObject go = EngineHost.Spawn(name, Types(typeof(T), more));
		go.transform.parent = parent.transform;
		return go.GetComponent<T>();
	}

	// A link the scene makes: the blank child that stood in for it goes.
	static T Link<T>(T blank, T linked) where T : UnityEngine.Object
	{
		// A missing or destroyed blank tests false through Unity's object bool conversion, so
		// nothing is destroyed in that case. For a component the whole GameObject goes, not just
		// the component. Linked may be null, which clears the field while still removing the
		// blank.
		if (blank)
		{
			UnityEngine.Object.DestroyImmediate(blank is Component c ? c.gameObject : blank);
		}
		return linked;
	}

	// A prefab the scene links to (see EngineHost.Prefab), under another one when a parent is given.
	static T Prefab<T>(string name, GameObject parent, params Type[] more) where T : Component
	{
		GameObject go = EngineHost.Prefab(name, Types(typeof(T), more));
		// Unlike Spawn, a null parent is allowed here and leaves the prefab instance at the scene
		// root.
		go.transform.parent = parent == null ? null : parent.transform;
		return go.GetComponent<T>();
	}

	static GameObject Node(string name, GameObject parent)
	{
		// A bare named object with no components besides its transform, used as a marker or a
		// grouping parent.
		GameObject go = EngineHost.Spawn(name);
		go.transform.parent = parent.transform;
		return go;
	}

	// Touchable children that send their message to the target, named after it.
	static T[] Buttons<T>(GameObject parent, Component target, params string[] messages) where T : Component
	{
		T[] list = new T[messages.Length];
		for (int i = 0; i < messages.Length; i++)
		{
			// Each child is named after its message with the first two characters dropped, so
			// "OnClickGuestPlay" makes a child named "ClickGuestPlay". A message shorter than two
			// characters would make Substring throw.
			list[i] = Spawn<T>(messages[i].Substring(2), parent, typeof(UIButtonMessage), typeof(BoxCollider));
			UIButtonMessage message = list[i].GetComponent<UIButtonMessage>();
			// The sender targets the target's GameObject and calls functionName there, so the
			// method must live on some component of that object.
			message.target = Link(message.target, target.gameObject);
			message.functionName = messages[i];
		}
		return list;
	}

	// A button the prefab carries, touchable while enabled, sending its message to the target.
	static void Send(Component button, Component target, string message)
	{
		// The collider and the sender are always added fresh. Calling Send twice on the same
		// button would therefore leave two of each on it.
		button.gameObject.AddComponent<BoxCollider>();
		UIButtonMessage send = button.gameObject.AddComponent<UIButtonMessage>();
		send.target = Link(send.target, target.gameObject);
		send.functionName = message;
	}

	// Checkboxes of no radio group, whatever blank link stood for one.
	static UICheckbox[] Plain(UICheckbox[] boxes)
	{
		foreach (UICheckbox box in boxes)
		{
			// Linking each radio root to null destroys whatever blank stood there, so every box
			// toggles on its own. The same array is returned, which lets callers chain a call such
			// as Plain(Children<UICheckbox>(...))[0].
			box.radioButtonRoot = Link(box.radioButtonRoot, null);
		}
		return boxes;
	}

	static T[] Children<T>(GameObject parent, params string[] names) where T : Component
	{
		// Makes one child per name, in the order given, each spawned with T alone. Array index i
		// always holds the child named names[i].
		T[] list = new T[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			list[i] = Spawn<T>(names[i], parent);
		}
		return list;
	}

	static void BuildTitle()
	{
		GameObject ui = UIRoot();

		Logo logo = Spawn<Logo>("Logo", ui);
		// The logo is set to show at start, and on the next line the title is linked as its next
		// object.
		logo.isShowWhenStart = true;

		GameUIModule.TitleScene.Title title = Spawn<GameUIModule.TitleScene.Title>("Title", ui);
		logo.nextObject = Link(logo.nextObject, title);
		title.copyrightLabel = Spawn<TitlePhase>("Copyright", ui, typeof(UILabel));

		TitleAnimSequence anim = Spawn<TitleAnimSequence>("TitleAnim", ui, typeof(Animation));
		// Two particle systems on the animation's own object fill subTitle.lightPS. This only
		// works if anim.subTitle already exists when Spawn returns.
		anim.subTitle.lightPS = new[] { anim.gameObject.AddComponent<ParticleSystem>(), anim.gameObject.AddComponent<ParticleSystem>() };
		title.titleAnimSeq = Link(title.titleAnimSeq, anim);

		// The terms sit under the camera: they place their web pages by its view of four markers.
		Terms terms = Spawn<Terms>("Terms", ui);
		// One marker per Terms.ePos value from 0 to 3, each named after that enum member. A value
		// with no member would be named by its number instead.
		terms.posObject = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			terms.posObject[i] = Node(((Terms.ePos)i).ToString(), terms.gameObject);
		}
		// Its two check boxes and its OK button (touchable once both are ticked) send to it.
		Plain(new[] { terms.checkButton1, terms.checkButton2 });
		terms.checkButton1.eventReceiver = Link(terms.checkButton1.eventReceiver, terms.gameObject);
		terms.checkButton1.functionName = "OnCheck1";
		terms.checkButton2.eventReceiver = Link(terms.checkButton2.eventReceiver, terms.gameObject);
		terms.checkButton2.functionName = "OnCheck2";
		Send(terms.okButton, terms, "OnOkTerms");
		// The terms dialog is hidden only after all its links are set. The title reaches it
		// through m_AcceptTermsDialog.
		terms.gameObject.SetActive(false);
		title.m_AcceptTermsDialog = Link(title.m_AcceptTermsDialog, terms);

		// The buttons shown when the sign-in fails: play as a guest, or sign in again.
		title.m_GuestPlayButton = Link(title.m_GuestPlayButton, Buttons<UIButton>(ui, title, "OnClickGuestPlay")[0]);
		title.m_SocialPlayButton = Link(title.m_SocialPlayButton, Buttons<UIButton>(ui, title, "OnClickSocialPlay")[0]);

		// The notice page's "not today" box starts unticked.
		Plain(new[] { title.noticeUrl.checkBox })[0].isChecked = false;
		// The contents gauge starts hidden, and the version label object gets a VersionLabel
		// component.
		title.contentsGauge.gameObject.SetActive(false);
		title.version.gameObject.AddComponent<VersionLabel>();
	}

	// The lobby: the top bar, the main dialog with its six pages, the tab bar.
	static void BuildLobby()
	{
		GameObject ui = UIRoot();

		LobbyTopBarContents topBar = Spawn<LobbyTopBarContents>("TopBarContents", ui);
		// Money and trophy each get a label and a sprite in matching order: index 0 is money and
		// index 1 is trophy. The tire board gets six sprites.
		topBar.m_MoneyInfo.label = Children<UILabel>(topBar.m_MoneyInfo.gameObject, "MyMoney", "MyTrophy");
		topBar.m_MoneyInfo.sprite = Children<UISprite>(topBar.m_MoneyInfo.gameObject, "MoneyIcon", "TrophyIcon");
		topBar.m_TireBoard.sprite = Children<UISprite>(topBar.m_TireBoard.gameObject, "Tire1", "Tire2", "Tire3", "Tire4", "Tire5", "Tire6");
		// The end-timer group and its EndTime label are created but not kept in any field.
		Children<UILabel>(Node("EndTimerGroup", ui), "EndTime");

		LobbyMain lobby = Spawn<LobbyMain>("LobbyMain", ui);
		// The startup lobby object is spawned under the UI and linked into the lobby, replacing
		// any blank.
		lobby.m_StartupLobby = Link(lobby.m_StartupLobby, Spawn<Startup_Lobby>("Startup_Lobby", ui));
		// The six pages in tab order are Rank, Shop, CarHouse, Driver, Mail and Equipment. Tabs
		// pairs them by index with tabs[0..5] below, so both orders must match.
		NNTabDialogPage[] pages = { RankPage(lobby), ShopPage(lobby), CarHousePage(lobby), DriverPage(lobby), MailPage(lobby), EquipmentPage(lobby) };

		// Four of the main tabs are the tab bar's buttons.
		LobbyTabButtonContents tabBar = Spawn<LobbyTabButtonContents>("TabButtonContents", ui);
		LobbyTabButton[] barButtons = { tabBar.m_ShopButton, tabBar.m_MyCarHouseButton, tabBar.m_DriverButton, tabBar.m_MailBoxButton };
		string[] barNames = { "ShopTab", "MyCarHouseTab", "DriverTab", "MailBoxTab" };
		// Slot 0 is a new RankTab checkbox and slot 5 a new EquipmentTab. Slots 1 to 4 are
		// checkboxes added onto the bar's four buttons, which is why the loop writes to i + 1.
		UICheckbox[] tabs = new UICheckbox[6];
		tabs[0] = Plain(Children<UICheckbox>(tabBar.gameObject, "RankTab"))[0];
		for (int i = 0; i < barButtons.Length; i++)
		{
			barButtons[i].name = barNames[i];
			tabs[i + 1] = barButtons[i].gameObject.AddComponent<UICheckbox>();
			// Each bar button also gets a UIButton on the same object as its new checkbox.
			barButtons[i].gameObject.AddComponent<UIButton>();
		}
		tabs[5] = Plain(Children<UICheckbox>(tabBar.gameObject, "EquipmentTab"))[0];
		Tabs(lobby, tabs, pages);
	}

	static LobbyRankPage RankPage(LobbyMain lobby)
	{
		// The rank page is itself a tab dialog, with three sub-pages: friend, global and time
		// attack.
		LobbyRankPage rank = Page<LobbyRankPage>(lobby);
		LobbyRank_FriendRankPage friendRank = Page<LobbyRank_FriendRankPage>(rank);
		// The friend grid is a prefab placed under a FriendScrollList panel prefab at the root.
		// The page later receives that panel through list.transform.parent.
		FriendRankScrollList list = Prefab<FriendRankScrollList>("Grid", Prefab<UIPanel>("FriendScrollList", null).gameObject, typeof(UIGrid));
		list.friendRankScrollUnit = Link(list.friendRankScrollUnit, Prefab<FriendRankScrollLayerUnit>("FriendRankScrollLayerUnit", null).gameObject);
		FriendRankScrollUnit row = Prefab<FriendRankScrollUnit>("Contents", null);
		// Both row buttons send to the row itself.
		Send(row.tireGiftButton, row, "OnCanPresent");
		Send(row.sendTrophyButton, row, "OnGiveTrophyGift");
		list.friendRankScrollContentsUnit = Link(list.friendRankScrollContentsUnit, row.gameObject);
		friendRank.FriendScrollList_Obj = Link(friendRank.FriendScrollList_Obj, list.transform.parent.gameObject);
		friendRank.tabBtn = Plain(Children<UICheckbox>(friendRank.gameObject, "DriveMode", "HurdleMode", "Total"));
		// Checkboxes and messages pair by index, so DriveMode sends OnDriveScoreRankType and Total
		// sends OnAllScoreRankType. The array and tabBtn both hold three entries.
		string[] rankTypes = { "OnDriveScoreRankType", "OnBossScoreRankType", "OnAllScoreRankType" };
		for (int i = 0; i < rankTypes.Length; i++)
		{
			friendRank.tabBtn[i].eventReceiver = Link(friendRank.tabBtn[i].eventReceiver, friendRank.gameObject);
			friendRank.tabBtn[i].functionName = rankTypes[i];
		}
		LobbyRank_TimeAttackRankPage timeAttack = Page<LobbyRank_TimeAttackRankPage>(rank);
		// Unlike the friend list, the time-attack grid is spawned inside the page, under its own
		// panel.
		TimeAttackRankScrollList timeAttackList = Spawn<TimeAttackRankScrollList>("Grid", Spawn<UIPanel>("TimeAttackScrollList", timeAttack.gameObject).gameObject, typeof(UIGrid));
		// These two fields are assigned directly rather than through Link, so any blank already in
		// them is not destroyed.
		timeAttackList.timeAttackRankScrollUnit = Prefab<TimeAttackRankScrollLayerUnit>("TimeAttackRankScrollLayerUnit", null).gameObject;
		timeAttackList.timeAttackRankScrollContentsUnit = Prefab<TimeAttackRankScrollUnit>("Contents", null).gameObject;
		timeAttack.timeAttackRankScrollList = Link(timeAttack.timeAttackRankScrollList, timeAttackList);

		// The global ranking page has the main interface that the ranking popup has.
		LobbyRank_GlobalRankPage global = Page<LobbyRank_GlobalRankPage>(rank);
		// The popup prefab is instantiated only to lend its main interface. m_MainUI is moved
		// under the global page before the popup is destroyed, which is why it survives the
		// DestroyImmediate call.
		UIGlobalRankingPopup popup = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/Prefabs/GlobalRankingPopup"))).GetComponent<UIGlobalRankingPopup>();
		popup.m_MainUI.transform.parent = global.transform;
		global.m_MainUI = Link(global.m_MainUI, popup.m_MainUI);
		UnityEngine.Object.DestroyImmediate(popup.gameObject);
		// The sub-tabs run friend, global, then time attack. With null tabs, Tabs makes each
		// checkbox itself, named after the page type plus "Tab".
		Tabs(rank, null, friendRank, global, timeAttack);
		Ready(rank.readyButton);
		return rank;
	}

	static LobbyShopPage ShopPage(LobbyMain lobby)
	{
		// The page is spawned with a LocalizePool on its own object.
		LobbyShopPage shop = Page<LobbyShopPage>(lobby, typeof(LocalizePool));
		shop.local = Link(shop.local, null);	// left unset in the scene: the page takes its own pool when first shown
		// These labels are only created under the page; no field keeps them.
		Children<UILabel>(shop.gameObject, "OilHave_Label", "NOSHave_Label", "TurboHave_Label", "BoxHave_Label", "OneShotHave_Label", "EmergencyHave_Label",
			"FrontSensorHave_Label", "ItemName_Label", "ItemCommnet_Label", "Cost_Label");
		shop.sprite = Children<UISprite>(shop.gameObject, "SelectItem");
		shop.labels = Children<UILabel>(shop.gameObject, "ToolBoxItem1", "ToolBoxItem2");
		shop.toolboxItemSprite = Children<UISprite>(shop.gameObject, "ToolBoxItemIcon1", "ToolBoxItemIcon2");
		shop.toolboxExBgSprite = Children<UISprite>(shop.gameObject, "ToolBoxExBg1", "ToolBoxExBg2");
		shop.toolboxNonItemSprite = Children<UISprite>(shop.gameObject, "ToolBoxNone1", "ToolBoxNone2");
		GameObject items = Node("Items", shop.gameObject);
		// The seven item checkboxes are named after their messages without "On", for example
		// "BestOil".
		shop.checkBox = Buttons<UICheckbox>(items, shop, "OnBestOil", "OnNos", "OnTurbo", "OnBox", "OnOneShot", "OnEmergency", "OnFrontSensor");
		foreach (UICheckbox item in shop.checkBox)
		{
			// Unlike Plain, these boxes share the Items node as their radio root, so ticking one
			// item unticks the others. All of them report to OnChangeCheckBoxState on the shop.
			item.radioButtonRoot = Link(item.radioButtonRoot, items.transform);
			item.eventReceiver = Link(item.eventReceiver, shop.gameObject);
			item.functionName = "OnChangeCheckBoxState";
		}
		// The event-sale mark starts hidden.
		shop.m_eventSale.gameObject.SetActive(false);
		Ready(shop.readyButton);
		return shop;
	}

	static LobbyMyCarHouseMainPage CarHousePage(LobbyMain lobby)
	{
		LobbyMyCarHouseMainPage carHouse = Page<LobbyMyCarHouseMainPage>(lobby, typeof(LocalizePool));
		carHouse.name = "LobbyMyCarHousePage(Clone)";	// the prefab's instance, as the comeback gift finds it
		// The car house's main menu is linked to the lobby itself.
		carHouse.m_MainMenu = Link(carHouse.m_MainMenu, lobby);
		carHouse.saleMark.AddComponent<MyCarHouseSaleMark>();
		// The gacha object link is cleared, and any blank that stood there is destroyed.
		carHouse.m_GotYaObject = Link(carHouse.m_GotYaObject, null);
		carHouse.classUpGuide.sprite = Children<UISprite>(carHouse.classUpGuide.gameObject, "Back", "CarIcon");
		// m_SynergyObj is a GameObject here, and the synergy view is spawned under it.
		Spawn<SynergyView>("SynergyView", carHouse.m_SynergyObj);
		carHouse.slider = Children<UISlider>(carHouse.gameObject, "Accel", "Speed", "Oil", "Weight");
		carHouse.nextSlider = Children<UISlider>(carHouse.gameObject, "NextAccel", "NextSpeed", "NextOil", "NextWeight");
		carHouse.sprite = Children<UISprite>(carHouse.gameObject, "ClassType", "Class", "ClassUpThrophy", "CostMark", "GameStart");
		carHouse.tuneMax = Children<TuneMax>(carHouse.gameObject, "AccelMax", "SpeedMax", "OilMax");
		carHouse.tbNameLabel = Children<UILabel>(carHouse.gameObject, "ToolName1", "ToolName2");
		// Four particle anchors, named ParticlePos0 to ParticlePos3.
		carHouse.particlePos = new GameObject[4];
		for (int i = 0; i < carHouse.particlePos.Length; i++)
		{
			carHouse.particlePos[i] = Node("ParticlePos" + i, carHouse.gameObject);
		}
		// Two tab checkboxes, DontHaveCarList and HaveCarList, send to the car house and belong to
		// no radio group.
		carHouse.m_TabButtons = Plain(Buttons<UICheckbox>(carHouse.gameObject, carHouse, "OnDontHaveCarList", "OnHaveCarList"));
		// The event and trade buttons get colliders only; their senders are not set here.
		carHouse.eventCarBtn.gameObject.AddComponent<BoxCollider>();
		carHouse.tradeCarBtn.gameObject.AddComponent<BoxCollider>();
		// The grand prix beside its rate: its page, and the entry of the last race's score.
		Buttons<UIButton>(carHouse.gameObject, Spawn<GrandPrix>("GrandPrix", carHouse.gameObject), "OnGrandPrixInfo");
		GrandPrixAdd grandPrixAdd = Spawn<GrandPrixAdd>("GrandPrixAdd", carHouse.gameObject);
		// The add button sends OnGrandPrixAdd to the GrandPrixAdd component that carries it.
		Send(grandPrixAdd.grandPrixAddButton, grandPrixAdd, "OnGrandPrixAdd");
		Children<UILabel>(carHouse.gameObject, "TireCount_Label", "CarName_Label", "Upgrade_Label", "ClassUpgradeCount_Label", "BuyCost_Label", "UnlockBuy_Label",
			"Mission_Label", "GotYaStart_Label", "AccelTitle_Label", "AccelCurValue_Label", "AccelNextValue_Label", "AccelTuneCost_Label", "MaxSpeedTitle_Label",
			"MaxSpeedCurValue_Label", "MaxSpeedNextValue_Label", "SpeedTuneCost_Label", "OilTitle_Label", "OilCurValue_Label", "OilNextValue_Label", "OilTuneCost_Label");
		return carHouse;
	}

	static LobbyDriverPage DriverPage(LobbyMain lobby)
	{
		LobbyDriverPage driver = Page<LobbyDriverPage>(lobby);
		DriverUnit unit = driver.m_MainUI;
		// The scroll prefab's choice button gets a message sender and a button sound. The prefab
		// then replaces the unit's driver scroll link.
		DriverScroll scroll = Prefab<DriverScroll>("DriverScroll", null);
		scroll.choiceDriver.gameObject.AddComponent<UIButtonMessage>();
		scroll.choiceDriver.gameObject.AddComponent<UIButtonSound>();
		unit.driverScroll = Link(unit.driverScroll, scroll.gameObject);
		// A second DriverScroll, named RandomDriver, is spawned inside the unit but kept in no
		// field.
		Spawn<DriverScroll>("RandomDriver", unit.gameObject);
		unit.labels = Children<UILabel>(unit.gameObject, "RandomCharacterState", "RandomCharacterName", "RandomCharacterTitle");
		unit.randomDriverLabel = Children<UILabel>(unit.gameObject, "RandomDriverCost");
		unit.driverInfoLabel = Children<UILabel>(unit.gameObject, "DriverTitle", "DriverDesc");
		// One CostInfo node per driver. The count is read from DriverDataBase.inst when the lobby
		// is built, so that data base must already hold its list; zero drivers gives an empty
		// array.
		unit.costInfo = new GameObject[DriverDataBase.inst.GetDriverListCount()];
		for (int i = 0; i < unit.costInfo.Length; i++)
		{
			unit.costInfo[i] = Node("CostInfo" + i, unit.gameObject);
		}
		Ready(driver.readyButton);
		return driver;
	}

	static LobbyMailBoxAndInvitePage MailPage(LobbyMain lobby)
	{
		LobbyMailBoxAndInvitePage mail = Page<LobbyMailBoxAndInvitePage>(lobby);
		LobbyMailBoxAndInvite_MailBoxPage mailBox = Page<LobbyMailBoxAndInvite_MailBoxPage>(mail);
		// The mail grid sits under a draggable panel prefab that also carries a UIPanel. The page
		// receives that panel through list.transform.parent.
		MailBoxScrollList list = Prefab<MailBoxScrollList>("Grid", Prefab<UIDraggablePanel>("MailBoxScrollList", null, typeof(UIPanel)).gameObject, typeof(UIGrid));
		MailBoxScrollUnit mailRow = Prefab<MailBoxScrollUnit>("MailBoxScrollUnit", null, typeof(LocalizePool));
		mailRow.local = Link(mailRow.local, null);	// the row takes its own pool of the labels below
		// Both labels are prefabs placed under the mail row.
		Prefab<UILabel>("Comment_Label", mailRow.gameObject);
		Prefab<UILabel>("D-day_Label", mailRow.gameObject);
		list.mailBoxScrollUnit = Link(list.mailBoxScrollUnit, mailRow.gameObject);
		list.allOkButton = Link(list.allOkButton, null);	// the page hands the list its own button
		mailBox.mailBoxScrollList_Obj = Link(mailBox.mailBoxScrollList_Obj, list.transform.parent.gameObject);
		mailBox.mailBoxList = Link(mailBox.mailBoxList, null);	// the page makes its list from the one above
		// The page's all-OK button gets a message sender that calls OnAllRecvGift.
		mailBox.allOkButton.gameObject.AddComponent<UIButtonMessage>().functionName = "OnAllRecvGift";
		LobbyMailBoxAndInvite_InvitePage invite = Page<LobbyMailBoxAndInvite_InvitePage>(mail);
		GameObject invitePanel = Spawn<UIPanel>("InviteScrollPanel", invite.gameObject).gameObject;
		// The invite list is spawned with its grid and border component, under a panel inside the
		// invite page.
		InviteScrollList inviteList = Spawn<InviteScrollList>("InviteScrollList", invitePanel, typeof(UIGrid), typeof(InviteScrollBorder));
		InviteScrollUnit inviteRow = Prefab<InviteScrollUnit>("InviteScrollUnit", null);
		Send(inviteRow.inviteButton, inviteRow, "OnInvite");
		inviteList.inviteScrollUnit = inviteRow.gameObject;
		// The invite list is set to show four rows at a time.
		inviteList.m_CurrentViewUnitNumber = 4;
		// Mail is a tab dialog with two sub-pages: the mail box first, then invite.
		Tabs(mail, null, mailBox, invite);
		Ready(mail.readyButton);
		return mail;
	}

	static LobbyEquipmentPage EquipmentPage(LobbyMain lobby)
	{
		LobbyEquipmentPage equipment = Page<LobbyEquipmentPage>(lobby);
		equipment.driverInfoLabel = Children<UILabel>(equipment.gameObject, "DriverTitle", "DriverDesc");
		// The main UI gets a grid, and its scroll, equip and reinforce links are filled from the
		// page's own objects.
		equipment.m_MainUI.gameObject.AddComponent<UIGrid>();
		equipment.m_MainUI.equipitemScroll = Link(equipment.m_MainUI.equipitemScroll, Prefab<EquipItemScroll>("EquipItemScroll", null).gameObject);
		equipment.m_MainUI.equipUI = Link(equipment.m_MainUI.equipUI, equipment.equipslotUI);
		equipment.m_MainUI.reinforceUI = Link(equipment.m_MainUI.reinforceUI, equipment.reinforceInfoUI);
		Ready(equipment.readyButton);
		return equipment;
	}

	// The ready button of a page names up to two tools of the tool box.
	static void Ready(LobbyGameReadyButton ready)
	{
		// Two label children, ToolName1 and ToolName2, fill the button's tbNameLabel in that
		// order.
		ready.tbNameLabel = Children<UILabel>(ready.gameObject, "ToolName1", "ToolName2");
	}

	// A tab page of a dialog, placed under it.
	static T Page<T>(Component dialog, params Type[] more) where T : NNTabDialogPage
	{
		// The page object is named after its type, for example "LobbyShopPage". With null tabs,
		// Tabs adds "Tab" to this name to name the checkbox, giving "LobbyShopPageTab".
		return Spawn<T>(typeof(T).Name, dialog.gameObject, more);
	}

	// The dialog's pages in tab order, each with its tab's checkbox (made under the dialog unless given).
	static void Tabs(NNTabDialog dialog, UICheckbox[] tabs, params NNTabDialogPage[] pages)
	{
		// The count, page array and checkbox array all have pages.Length entries. A caller that
		// passes tabs must give one per page in the same order; the lobby passes six for six
		// pages.
		dialog.m_TabCount = pages.Length;
		dialog.m_TabPageArray = new GameObject[pages.Length];
		// When tabs is given, the caller's array becomes the dialog's checkbox array itself;
		// otherwise the loop fills a new one.
		dialog.m_TabCheckBoxArray = tabs ?? new UICheckbox[pages.Length];
		for (int i = 0; i < pages.Length; i++)
		{
			dialog.m_TabPageArray[i] = pages[i].gameObject;
			if (tabs == null)
			{
				dialog.m_TabCheckBoxArray[i] = Plain(Children<UICheckbox>(dialog.gameObject, pages[i].name + "Tab"))[0];
			}
		}
	}

	// The race's objects, found by the race by name or by type.
	static void BuildGame()
	{
		// The race camera is separate from the UI camera that UIRoot makes on the next line.
		EngineHost.Spawn("Main Camera", typeof(Camera), typeof(CameraQuake));
		GameObject ui = UIRoot();
		// Each root is spawned with just its one component, named after its type, under the UI.
		// Later lines find PauseMenu and ResultManager with FindObjectOfType, so those two have to
		// stay in this list.
		Type[] roots =
		{
			typeof(GameManager), typeof(BackgroundHandler), typeof(HurdleGroup), typeof(PauseMenu), typeof(ResultManager), typeof(CollectParts),
			typeof(BossAppearCutin), typeof(ChaEffect), typeof(ChaChaEffect), typeof(HUDEco), typeof(HUDSensor), typeof(HUDPow), typeof(SkillIconList),
			typeof(CenterItemButton), typeof(Cutin), typeof(OilLengthUI), typeof(CheckPointNumber), typeof(ChaComboNumeric), typeof(RivalTimer),
			typeof(UIManager), typeof(SynergyUIEffect), typeof(TimeAttackTimer), typeof(TimeAttackBestRecord), typeof(TimeAttackSectionRapTime), typeof(ItemGroup),
		};
		foreach (Type t in roots)
		{
			EngineHost.Spawn(t.Name, t).transform.parent = ui.transform;
		}
		// Six numeric sprite displays, each found only by its name.
		foreach (string name in new[] { "PTTurboCount", "PTgold", "Numeric_RivalScore", "Numeric_RivalRank", "TxtFont", "TxtSpeed" })
		{
			Spawn<SortNumericSprite>(name, ui);
		}
		Spawn<UILabel>("RivalNicknameLabel", ui);
		Spawn<UISprite>("DefaultRivalPhoto", ui);
		Spawn<UITexture>("RivalPhoto", ui);
		// The pause checkbox tells the pause menu, the turbo button the car.
		UICheckbox stop = Plain(Children<UICheckbox>(ui, "BTStop"))[0];
		stop.isChecked = false;
		Send(stop, UnityEngine.Object.FindObjectOfType<PauseMenu>(), "OnPressedPauseButton");
		UIButtonMessage turbo = Spawn<UIButtonMessage>("PTTurboButton", ui, typeof(BoxCollider));
		// Player.instance must already be set when this scene is built, because its object is read
		// here as the turbo target.
		turbo.target = Link(turbo.target, Player.instance.gameObject);
		turbo.functionName = "PressedTurboButton";
		Spawn<ChangeCamera>("Camera_Checkbox", ui);
		Spawn<UIButton>("LeftHandle", ui);
		Spawn<UIButton>("RightHandle", ui);
		Spawn<UIButtonMessage>("PTJumpButton", ui).functionName = "PressedJumpButton";
		Children<UISprite>(Node("GetItemIcon", ui), "Icon");

		// The pause panel's ways back to the lobby, which a guest does not get.
		ReturnMenu menu = Spawn<ReturnMenu>("ReturnMenu", Node("Pause", ui));
		// Three return buttons are named ReturnMyCarRoom, ReturnShop and ReturnReady. The pause
		// menu takes their objects as its hiddenButton list.
		UIButton[] back = Buttons<UIButton>(menu.gameObject, menu, "OnReturnMyCarRoom", "OnReturnShop", "OnReturnReady");
		UnityEngine.Object.FindObjectOfType<PauseMenu>().hiddenButton = Array.ConvertAll(back, b => b.gameObject);
		// The continue button sits under the Pause node, beside the return menu, and sends to the
		// pause menu.
		Buttons<UIButton>(menu.transform.parent.gameObject, UnityEngine.Object.FindObjectOfType<PauseMenu>(), "OnPressedContinuePlayButton");
		Spawn<TutorialManager>("TutorialManager", ui, typeof(BoxCollider), typeof(AudioSource));
		RivalResultCutin cutin = Spawn<RivalResultCutin>("RivalResultCutin", ui);
		// Two audio sources named Sound1 and Sound2 fill the cut-in's sound list in that order.
		cutin.soundList = Children<AudioSource>(cutin.gameObject, "Sound1", "Sound2");
		EquipItemSkillList skills = Spawn<EquipItemSkillList>("EquipItemSkillList", ui);
		// Skill icons, effects and cooldown labels pair by index 1 and 2.
		skills.m_arrSkillIcon = Children<UISprite>(skills.gameObject, "Icon1", "Icon2");
		skills.m_arrSkillEffect = Children<UISprite>(skills.gameObject, "Effect1", "Effect2");
		skills.m_arrSkillCooltime = Children<UILabel>(skills.gameObject, "Cooltime1", "Cooltime2");
		// The results are built last, once ResultManager exists among the roots spawned above.
		BuildResults(UnityEngine.Object.FindObjectOfType<ResultManager>());
	}

	// The record celebration of a score list: its sound, its touch blocker, its fireworks.
	static void Record(NewRecordControl record, ResultManager results)
	{
		// Both score lists share one result manager and each get their own fireworks pair. The
		// control is hidden once its links are set.
		record.m_ResultManager = Link(record.m_ResultManager, results);
		record.gameObject.AddComponent<AudioSource>();
		record.gameObject.AddComponent<BoxCollider>();
		record.m_FireworksParticleS = Link(record.m_FireworksParticleS, EngineHost.Prefab("FireworksS", typeof(ParticleEmitter)));
		record.m_FireworksParticleB = Link(record.m_FireworksParticleB, EngineHost.Prefab("FireworksB", typeof(ParticleEmitter)));
		record.gameObject.SetActive(false);
	}

	// The five screens the result manager switches between, in its order, under it, hidden.
	static void BuildResults(ResultManager results)
	{
		// A single ScoreUnit prefab is the row template for both score lists. Its four sprites and
		// six labels are placed under it in the order of these names.
		ScoreUnit unit = Prefab<ScoreUnit>("ScoreUnit", null);
		GameObject row = unit.gameObject;
		unit.m_UnitSprite = Array.ConvertAll(new[] { "BackBar", "BackBarIcon", "BonusIcon", "MoneyIcon" }, name => Prefab<UISprite>(name, row));
		unit.m_UnitLabel = Array.ConvertAll(new[] { "CharacterBonusValue", "ScoreCenterSubject", "ScoreCenterValue", "ScoreName", "ScoreRightSubject", "ScoreRightValue" },
			name => Prefab<UILabel>(name, row));

		// The background screen has three labels: ModeName, ResultName and TotalName.
		BackgroundControl background = Spawn<BackgroundControl>("ResultBackground", results.gameObject);
		background.m_Labels = Children<UILabel>(background.gameObject, "ModeName", "ResultName", "TotalName");

		BoastControl boast = Spawn<BoastControl>("Boast", results.gameObject);
		boast.m_BoastScrollList.gameObject.AddComponent<UIGrid>();
		// The boast list gets a grid, and a BoastUnit prefab with a label becomes its row.
		boast.m_BoastScrollList.boastUnit = Link(boast.m_BoastScrollList.boastUnit, EngineHost.Prefab("BoastUnit", typeof(UILabel)));
		// OnExit goes to the boast control, while OnBoast goes to its scroll list.
		Buttons<UIButton>(boast.gameObject, boast, "OnExit");
		Buttons<UIButton>(boast.gameObject, boast.m_BoastScrollList, "OnBoast");

		ChangeRankControl changeRank = Spawn<ChangeRankControl>("ChangeRank", results.gameObject, typeof(AudioSource));
		changeRank.m_ResultManager = Link(changeRank.m_ResultManager, results);
		// The change-rank screen's centre anchor gets an Animation component, and its OK and
		// view-boast buttons send to the screen.
		changeRank.m_AnchorCenter.AddComponent<Animation>();
		Buttons<UIButton>(changeRank.gameObject, changeRank, "OnOk", "OnViewBoast");

		ModeResult mode = Spawn<ModeResult>("ModeResult", results.gameObject);
		ModeScoreList scores = mode.m_ScoreList;
		scores.gameObject.AddComponent<UIGrid>();
		scores.gameObject.AddComponent<AudioSource>();
		scores.m_ScoreUnit = Link(scores.m_ScoreUnit, row);
		// A drive-mode result shows seven rows and a boss-mode result shows six, listed top to
		// bottom in this order.
		scores.m_DriveModeUnitScoreType = new[] { ScoreUnit.eScoreType.RecordDistance, ScoreUnit.eScoreType.Coin, ScoreUnit.eScoreType.RaceScore,
			ScoreUnit.eScoreType.ComboScore, ScoreUnit.eScoreType.ChaChaBonus, ScoreUnit.eScoreType.RivalScore, ScoreUnit.eScoreType.DriveResultScore };
		scores.m_BossModeUnitScoreType = new[] { ScoreUnit.eScoreType.RecordDistance, ScoreUnit.eScoreType.Coin, ScoreUnit.eScoreType.RaceScore,
			ScoreUnit.eScoreType.BossScroe, ScoreUnit.eScoreType.RivalScore, ScoreUnit.eScoreType.BossResultScore };
		Record(scores.m_NewRecord, results);
		mode.m_ButtonGroup = Buttons<UIButton>(scores.m_ButtonPanel, mode, "OnOk", "OnReturnMyCarHouse", "OnReturnRanking", "OnReturnShop");
		TimeAttackScore timeAttack = mode.m_TimeAttackScore;
		// Six grade objects, F, C, B, A, S and SS, are made as Transform children and then kept as
		// their GameObjects.
		timeAttack.gradeObjs = Array.ConvertAll(Children<Transform>(timeAttack.gradePanel, "F", "C", "B", "A", "S", "SS"), t => t.gameObject);
		// Time attack reuses the mode list's new-record control and button panel. The record
		// control in turn takes the time-attack grade panel, so both screens share one set of
		// objects.
		timeAttack.m_NewRecord = Link(timeAttack.m_NewRecord, scores.m_NewRecord);
		timeAttack.m_ButtonPanel = Link(timeAttack.m_ButtonPanel, scores.m_ButtonPanel);
		scores.m_NewRecord.gradePanel = Link(scores.m_NewRecord.gradePanel, timeAttack.gradePanel);
		// The time-attack view and its grade panel both start hidden.
		timeAttack.gameObject.SetActive(false);
		timeAttack.gradePanel.SetActive(false);

		TotalResult total = Spawn<TotalResult>("TotalResult", results.gameObject);
		TotalScoreList totalScores = total.m_TotalScoreList;
		totalScores.gameObject.AddComponent<UIGrid>();
		totalScores.gameObject.AddComponent<AudioSource>();
		totalScores.m_ScoreUnit = Link(totalScores.m_ScoreUnit, row);
		totalScores.m_TotalScoreUnitType = new[] { ScoreUnit.eScoreType.CurrentTotalScore, ScoreUnit.eScoreType.BestTotalScore };
		Record(totalScores.m_NewRecord, results);
		Buttons<UIButton>(totalScores.m_ButtonPanel, total, "OnReturnMyCarHouse", "OnReturnRanking", "OnReturnShop");
		// The parts-reward and boss-unlock popups start hidden.
		total.m_PartsRewardPop.gameObject.SetActive(false);
		total.m_BossUnlockNoticePop.gameObject.SetActive(false);

		// The array position of each screen follows this order: background, boast, change rank,
		// mode, total. HideResult is called only after the array is filled.
		results.m_Objects = new[] { background.gameObject, boast.gameObject, changeRank.gameObject, mode.gameObject, total.gameObject };
		results.HideResult();
	}

	// ------------------------------------------------------------------ the player's hands and eyes

	/// <summary>The first active object carrying a component of that class name (or, failing that,
	/// of that object name).</summary>
	public static Component Find(string name)
	{
		// Walks EngineHost.Objects in order and skips destroyed or inactive objects. A component
		// matches by its short type name or its full name, so "LobbyMain" finds the lobby, and the
		// first match wins.
		foreach (GameObject go in EngineHost.Objects)
		{
			if (go && go.activeInHierarchy)
			{
				foreach (Component c in go.GetComponents<Component>())
				{
					if (c.GetType().Name == name || c.GetType().FullName == name)
					{
						return c;
					}
				}
			}
		}
		// The fallback looks up the object by name. It returns the object's Transform, so a hit is
		// always a Component.
		GameObject named = GameObject.Find(name);
		return named == null ? null : named.transform;
	}

	/// <summary>Runs one typed command; gives what it prints.</summary>
	public static string Execute(string line)
	{
		// Splits on spaces into at most four words, so the fourth word keeps any spaces inside it.
		// For example, "send Title OnText hello world" gives send, Title, OnText and "hello
		// world".
		string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return string.Empty;
		}
		switch (words[0])
		{
			case "wait":
			{
				float seconds;
				// The number is parsed with invariant culture, so "0.5" reads the same on every
				// locale. A missing or unparsable number means 1 second.
				EngineHost.Run(words.Length > 1 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) ? seconds : 1f);
				return string.Empty;
			}
			case "tap":
			{
				Component target = words.Length > 1 ? Find(words[1]) : null;
				if (target == null)
				{
					return "no active " + (words.Length > 1 ? words[1] : "object") + "\n";
				}
				// The tap goes to the found component's object, so tapping by a component name
				// hits the object that carries it.
				UICamera.Tap(target.gameObject);
				return string.Empty;
			}
			case "send":
			{
				// Needs both a component and a method. With only the component named, the usage
				// line is returned even when that component exists.
				Component target = words.Length > 2 ? Find(words[1]) : null;
				if (target == null)
				{
					return "usage: send <Component> <Method> [arg] (no active " + (words.Length > 1 ? words[1] : "object") + ")\n";
				}
				// A fourth word is converted by Argument to the method's parameter type; without
				// one, SendMessage passes null.
				target.gameObject.SendMessage(words[2], words.Length > 3 ? Argument(target, words[2], words[3]) : null);
				return string.Empty;
			}
			case "back":
				// The device's back key, read on the next frame.
				EngineHost.KeysUp.Add(KeyCode.Escape);
				return string.Empty;
			case "touch":
			{
				float seconds;
				if (words.Length < 2 || (words[1] != "left" && words[1] != "right"))
				{
					return "usage: touch left|right [seconds]\n";
				}
				// The hold is placed at a quarter or three quarters of the screen width, at half
				// height. On a 1280 by 720 screen, "left" holds at (320, 360). The default
				// duration is 0.5 seconds.
				EngineHost.Hold(new Vector2(UnityEngine.Screen.width * (words[1] == "left" ? 0.25f : 0.75f), UnityEngine.Screen.height * 0.5f),
					words.Length > 2 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) ? seconds : 0.5f);
				return string.Empty;
			}
			case "screen":
				return Screen();
			case "quit":
				Application.Quit();
				return string.Empty;
			default:
				// Any unknown first word returns this list of commands.
				return "commands: wait <seconds> | tap <Component> | touch left|right [seconds] | send <Component> <Method> [arg] | back | screen | quit\n";
		}
	}

	// The argument as the receiving method takes it (text, a number, a flag).
	static object Argument(Component target, string method, string text)
	{
		// Walks from the component's own type up through its base types, public and non-public,
		// and takes the first method of that name with one parameter. An int parameter turns "3"
		// into 3, and an enum parameter parses a member name. With no such method the text stays a
		// string, and text that does not convert throws out of Execute.
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (m.Name == method && m.GetParameters().Length == 1)
				{
					Type p = m.GetParameters()[0].ParameterType;
					return p.IsEnum ? Enum.Parse(p, text) : Convert.ChangeType(text, p, CultureInfo.InvariantCulture);
				}
			}
		}
		return text;
	}

	/// <summary>The active popups and the active labels' text.</summary>
	public static string Screen()
	{
		// The dump starts with the loaded scene name in brackets, for example "[Lobby]".
		StringBuilder screen = new StringBuilder("[" + EngineHost.LoadedScene + "]\n");
		GameObject popups = GameObject.FindGameObjectWithTag("Popup");
		// Only the direct children of the Popup-tagged node are listed, and only those that are
		// active in the hierarchy.
		foreach (Transform popup in popups == null ? new GameObject().transform : popups.transform)
		{
			if (popup.gameObject.activeInHierarchy)
			{
				screen.Append("  popup ").Append(popup.name).Append('\n');
			}
		}
		foreach (GameObject go in EngineHost.Objects)
		{
			UILabel label = go ? go.GetComponent<UILabel>() : null;
			// Lists the enabled, non-empty UILabel of each active object, with line breaks shown
			// as " / ".
			if (label != null && go.activeInHierarchy && label.enabled && label.text.Length > 0)
			{
				screen.Append("  ").Append(go.name).Append(": ").Append(label.text.Replace("\n", " / ")).Append('\n');
			}
		}
		// In a race, what the driver sees of the road: the car's lane (in the air while it jumps) and the
		// traffic ahead by lane; in a boss fight the boss's HP and the lane its attack is aimed at.
		if (EngineHost.LoadedScene == "Game" && Player.instance != null)
		{
			screen.Append("  road: lane ").Append(Player.instance.currentLine).Append(Player.instance.GetComponentInChildren<BaseData>().IsPlaying(BaseData.eAnimName.jump) ? " in the air" : "");
			foreach (Car car in Car.carList)
			{
				// A destroyed car gets -1 and is skipped. Only enemy cars between 0 and 60 units
				// ahead count, and the distance is rounded to whole units, so 12.6 ahead prints as
				// 13.
				float ahead = car ? car.transform.position.z - Player.instance.transform.position.z : -1f;
				if (ahead >= 0f && ahead <= 60f && car.type == Car.eType.Enemy)
				{
					screen.Append(", a car in lane ").Append(car.currentLine).Append(' ').Append(ahead.ToString("0", CultureInfo.InvariantCulture)).Append(" ahead");
				}
			}
			BossEnemyManager boss = UnityEngine.Object.FindObjectOfType<BossEnemyManager>();
			// The boss is reported only while its state is Fight.
			if (boss != null && boss.state == BossEnemyManager.eState.Fight)
			{
				screen.Append(", the boss (HP ").Append(boss.bossHP).Append(") aiming at lane ").Append(boss.bossLine);
			}
			screen.Append('\n');
		}
		return screen.ToString();
	}
}
