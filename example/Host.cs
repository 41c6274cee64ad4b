// The host's part of the program, what the engine does at launch: the three scenes as their root
// objects with the links the code needs between them, the game's framework objects, and the
// typed commands that stand for the player's hands and eyes. The tests use it too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;
using GameFramework;
using Om.Util;
using UnityEngine;

public static class Host
{
	/// <summary>Registers the scenes and the framework, makes the objects the device answers to,
	/// and loads the first scene.</summary>
	public static void Start()
	{
		EngineHost.RegisterScene("Title", BuildTitle);
		EngineHost.RegisterScene("Lobby", BuildLobby);
		EngineHost.RegisterScene("Game", BuildGame);

		InstanceMaker.Register(new InstanceMakerDelegate_Custom());
		InstanceMaker.instance.MakeInstance<SetupStartupGameObject>().Setup();
		UnitySceneLoader.MakeInstance<UnitySceneLoader_Custom>();
		DraveLioervicePluginReciver receiver = DraveLioervicePluginReciver.instance;

		EngineHost.LoadScene("Title");
	}

	// The UI root of a scene: the camera, which is also the panel and the popups' parent.
	static GameObject UIRoot()
	{
		GameObject root = EngineHost.Spawn("UI Root", typeof(UIRoot));
		GameObject camera = EngineHost.Spawn("Camera", typeof(Camera), typeof(UICamera), typeof(UIPanel));
		camera.tag = "Popup";
		camera.transform.parent = root.transform;
		return camera;
	}

	static T Spawn<T>(string name, GameObject parent, params Type[] more) where T : Component
	{
		Type[] types = new Type[more.Length + 1];
		types[0] = typeof(T);
		more.CopyTo(types, 1);
		GameObject go = EngineHost.Spawn(name, types);
		go.transform.parent = parent.transform;
		return go.GetComponent<T>();
	}

	// A link the scene makes: the blank child that stood in for it goes.
	static T Link<T>(T blank, T linked) where T : UnityEngine.Object
	{
		if (blank)
		{
			UnityEngine.Object.DestroyImmediate(blank is Component c ? c.gameObject : blank);
		}
		return linked;
	}

	// A prefab the scene links to (see EngineHost.Prefab), under another one when a parent is given.
	static T Prefab<T>(string name, GameObject parent, params Type[] more) where T : Component
	{
		Type[] types = new Type[more.Length + 1];
		types[0] = typeof(T);
		more.CopyTo(types, 1);
		GameObject go = EngineHost.Prefab(name, types);
		go.transform.parent = parent == null ? null : parent.transform;
		return go.GetComponent<T>();
	}

	static GameObject Node(string name, GameObject parent)
	{
		GameObject go = EngineHost.Spawn(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static T[] Children<T>(GameObject parent, params string[] names) where T : Component
	{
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
		logo.isShowWhenStart = true;

		GameUIModule.TitleScene.Title title = Spawn<GameUIModule.TitleScene.Title>("Title", ui);
		logo.nextObject = Link(logo.nextObject, title);
		title.copyrightLabel = Spawn<TitlePhase>("Copyright", ui, typeof(UILabel));

		TitleAnimSequence anim = Spawn<TitleAnimSequence>("TitleAnim", ui, typeof(Animation));
		anim.subTitle.lightPS = new[] { anim.gameObject.AddComponent<ParticleSystem>(), anim.gameObject.AddComponent<ParticleSystem>() };
		title.titleAnimSeq = Link(title.titleAnimSeq, anim);

		// The terms sit under the camera: they place their web pages by its view of four markers.
		Terms terms = Spawn<Terms>("Terms", ui);
		terms.posObject = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			terms.posObject[i] = EngineHost.Spawn(((Terms.ePos)i).ToString());
			terms.posObject[i].transform.parent = terms.transform;
		}
		terms.gameObject.SetActive(false);
		title.m_AcceptTermsDialog = Link(title.m_AcceptTermsDialog, terms);

		title.contentsGauge.gameObject.SetActive(false);
	}

	static void BuildLobby()
	{
		GameObject ui = UIRoot();

		LobbyTopBarContents topBar = Spawn<LobbyTopBarContents>("TopBarContents", ui);
		topBar.m_MoneyInfo.label = Children<UILabel>(topBar.m_MoneyInfo.gameObject, "MyMoney", "MyTrophy");
		topBar.m_MoneyInfo.sprite = Children<UISprite>(topBar.m_MoneyInfo.gameObject, "MoneyIcon", "TrophyIcon");
		topBar.m_TireBoard.sprite = Children<UISprite>(topBar.m_TireBoard.gameObject, "Tire1", "Tire2", "Tire3", "Tire4", "Tire5", "Tire6");
		Children<UILabel>(Node("EndTimerGroup", ui), "EndTime");

		LobbyMain lobby = Spawn<LobbyMain>("LobbyMain", ui);
		lobby.m_StartupLobby = Link(lobby.m_StartupLobby, Spawn<Startup_Lobby>("Startup_Lobby", ui));

		LobbyRankPage rank = Page<LobbyRankPage>(lobby);
		LobbyRank_FriendRankPage friendRank = Page<LobbyRank_FriendRankPage>(rank);
		FriendRankScrollList friendList = Prefab<FriendRankScrollList>("Grid", Prefab<UIPanel>("FriendScrollList", null).gameObject, typeof(UIGrid));
		friendList.friendRankScrollUnit = Link(friendList.friendRankScrollUnit, Prefab<FriendRankScrollLayerUnit>("FriendRankScrollLayerUnit", null).gameObject);
		friendList.friendRankScrollContentsUnit = Link(friendList.friendRankScrollContentsUnit, Prefab<FriendRankScrollUnit>("Contents", null).gameObject);
		friendRank.FriendScrollList_Obj = Link(friendRank.FriendScrollList_Obj, friendList.transform.parent.gameObject);
		friendRank.tabBtn = Children<UICheckbox>(friendRank.gameObject, "DriveMode", "HurdleMode", "Total");
		string[] rankTypes = { "OnDriveScoreRankType", "OnBossScoreRankType", "OnAllScoreRankType" };
		for (int i = 0; i < rankTypes.Length; i++)
		{
			friendRank.tabBtn[i].eventReceiver = Link(friendRank.tabBtn[i].eventReceiver, friendRank.gameObject);
			friendRank.tabBtn[i].functionName = rankTypes[i];
		}
		Tabs(rank, friendRank, Page<LobbyRank_GlobalRankPage>(rank), Page<LobbyRank_TimeAttackRankPage>(rank));
		LobbyShopPage shop = Page<LobbyShopPage>(lobby);
		LobbyMyCarHouseMainPage carHouse = Page<LobbyMyCarHouseMainPage>(lobby, typeof(LocalizePool));
		carHouse.m_MainMenu = Link(carHouse.m_MainMenu, lobby);
		carHouse.saleMark.AddComponent<MyCarHouseSaleMark>();
		Spawn<SynergyView>("SynergyView", carHouse.m_SynergyObj);
		LobbyDriverPage driver = Page<LobbyDriverPage>(lobby);
		LobbyMailBoxAndInvitePage mail = Page<LobbyMailBoxAndInvitePage>(lobby);
		Tabs(mail, Page<LobbyMailBoxAndInvite_MailBoxPage>(mail), Page<LobbyMailBoxAndInvite_InvitePage>(mail));
		LobbyEquipmentPage equipment = Page<LobbyEquipmentPage>(lobby);
		Tabs(lobby, rank, shop, carHouse, driver, mail, equipment);

		foreach (LobbyGameReadyButton ready in new[] { rank.readyButton, shop.readyButton, driver.readyButton, mail.readyButton, equipment.readyButton })
		{
			ready.tbNameLabel = Children<UILabel>(ready.gameObject, "ToolName1", "ToolName2");
		}
	}

	// A tab page of a dialog, placed under it.
	static T Page<T>(Component dialog, params Type[] more) where T : NNTabDialogPage
	{
		return Spawn<T>(typeof(T).Name, dialog.gameObject, more);
	}

	// The dialog's pages in tab order, each with its tab's checkbox.
	static void Tabs(NNTabDialog dialog, params NNTabDialogPage[] pages)
	{
		dialog.m_TabCount = pages.Length;
		dialog.m_TabPageArray = new GameObject[pages.Length];
		dialog.m_TabCheckBoxArray = new UICheckbox[pages.Length];
		for (int i = 0; i < pages.Length; i++)
		{
			dialog.m_TabPageArray[i] = pages[i].gameObject;
			dialog.m_TabCheckBoxArray[i] = Spawn<UICheckbox>(pages[i].name + "Tab", dialog.gameObject);
		}
	}

	// The race's objects, found by the race by name or by type.
	static void BuildGame()
	{
		EngineHost.Spawn("Main Camera", typeof(Camera), typeof(CameraQuake));
		GameObject ui = UIRoot();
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
		foreach (string name in new[] { "PTTurboCount", "PTgold", "Numeric_RivalScore", "Numeric_RivalRank", "TxtFont", "TxtSpeed" })
		{
			Spawn<SortNumericSprite>(name, ui);
		}
		Spawn<UILabel>("RivalNicknameLabel", ui);
		Spawn<UISprite>("DefaultRivalPhoto", ui);
		Spawn<UITexture>("RivalPhoto", ui);
		Spawn<UICheckbox>("BTStop", ui);
		Spawn<ChangeCamera>("Camera_Checkbox", ui);
		Spawn<UIButton>("LeftHandle", ui);
		Spawn<UIButton>("RightHandle", ui);
		Spawn<UIButtonMessage>("PTJumpButton", ui);
		Children<UISprite>(Node("GetItemIcon", ui), "Icon");
		Node("Pause", ui);
		Spawn<TutorialManager>("TutorialManager", ui, typeof(BoxCollider));
		RivalResultCutin cutin = Spawn<RivalResultCutin>("RivalResultCutin", ui);
		cutin.soundList = Children<AudioSource>(cutin.gameObject, "Sound1", "Sound2");
		EquipItemSkillList skills = Spawn<EquipItemSkillList>("EquipItemSkillList", ui);
		skills.m_arrSkillIcon = Children<UISprite>(skills.gameObject, "Icon1", "Icon2");
		skills.m_arrSkillEffect = Children<UISprite>(skills.gameObject, "Effect1", "Effect2");
		skills.m_arrSkillCooltime = Children<UILabel>(skills.gameObject, "Cooltime1", "Cooltime2");
	}

	// ------------------------------------------------------------------ the player's hands and eyes

	/// <summary>The first active object carrying a component of that class name (or, failing that,
	/// of that object name).</summary>
	public static Component Find(string name)
	{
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
		GameObject named = GameObject.Find(name);
		return named == null ? null : named.transform;
	}

	/// <summary>Runs one typed command; gives what it prints.</summary>
	public static string Execute(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return string.Empty;
		}
		switch (words[0])
		{
			case "wait":
				EngineHost.Run(words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 1f);
				return string.Empty;
			case "tap":
			{
				Component target = words.Length > 1 ? Find(words[1]) : null;
				if (target == null)
				{
					return "no active " + (words.Length > 1 ? words[1] : "object") + "\n";
				}
				UICamera.Tap(target.gameObject);
				return string.Empty;
			}
			case "send":
			{
				Component target = words.Length > 2 ? Find(words[1]) : null;
				if (target == null)
				{
					return "usage: send <Component> <Method> [arg] (no active " + (words.Length > 1 ? words[1] : "object") + ")\n";
				}
				target.gameObject.SendMessage(words[2], words.Length > 3 ? Argument(target, words[2], words[3]) : null);
				return string.Empty;
			}
			case "screen":
				return Screen();
			case "quit":
				Application.Quit();
				return string.Empty;
			default:
				return "commands: wait <seconds> | tap <Component> | send <Component> <Method> [arg] | screen | quit\n";
		}
	}

	// The argument as the receiving method takes it (text, a number, a flag).
	static object Argument(Component target, string method, string text)
	{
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

	/// <summary>The active labels' text and the active popups.</summary>
	public static string Screen()
	{
		StringBuilder screen = new StringBuilder("[" + EngineHost.LoadedScene + "]\n");
		foreach (GameObject go in EngineHost.Objects)
		{
			if (!go || !go.activeInHierarchy)
			{
				continue;
			}
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c is UILabel label && label.text.Length > 0)
				{
					screen.Append("  ").Append(go.name).Append(": ").Append(label.text.Replace("\n", " / ")).Append('\n');
				}
				else if (c is PopUp || c is PopupBase || c is Loading || c is Terms)
				{
					screen.Append("  popup ").Append(c.GetType().Name).Append(c is PopUp popUp ? " " + popUp.key : string.Empty).Append('\n');
				}
			}
		}
		return screen.ToString();
	}
}
