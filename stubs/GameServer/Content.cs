// Stand-in for the game's server: what it takes from the game's own data files under src/Resources,
// read at request time (no copy is kept): the patch list and the bundles the title downloads, and the
// prices of the catalogue. Plus the server's own tables, which the game only receives.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.Json.Nodes;

public sealed partial class GameServer
{
	// ---------------------------------------------------------------- the server's own tables

	const int ToolBoxCode = 4;				// CRSystem.eItemType.ToolBox
	const long ToolBoxGold = 1000;			// a box while one was drawn before
	const long ToolBoxFirstGold = 600;		// the first box: LobbyShopPage.eItemCost.Box
	const long MissionGold = 5000;
	const long TrophyGold = 1000;			// gold one trophy is worth
	const long RandomDriverGold = 3000;		// a draw after the first
	const long SkillGold = 2000, SkillTrophy = 5;
	const long SlotTrophy = 10;
	const long ReviewGold = 3000;
	const int GachaTrophy = 20, GachaRetryTrophy = 10;
	const int LetterCount = 15;				// the letter event's word (CRSystem.GetDropAlphabetCount)

	// Shop items by CRSystem.eItemType: the prices the shop page shows.
	static long ItemGold(int itemType)
	{
		switch (itemType)
		{
			case 1: return 900;		// BestOil
			case 2: return 800;		// Nos
			case 3: return 700;		// FrontSensor
			case 5: return 1000;	// OneShot
			case 6: return 1500;	// Emergency
			case 7: return 300;		// Turbo
			default: return -1;
		}
	}

	// The exchange offers the gold and tire shops show: trophies paid, gold given, tires given.
	static long[] ExchangeOffer(int exchangeNo)
	{
		switch (exchangeNo)
		{
			case 1: return new long[] { 5, 0, 5 };
			case 2: return new long[] { 10, 0, 12 };
			case 5: return new long[] { 20, 0, 30 };
			case 6: return new long[] { 30, 0, 50 };
			case 7: return new long[] { 50, 0, 90 };
			case 8: return new long[] { 100, 0, 200 };
			case 3: return new long[] { 5, 2500, 0 };
			case 4: return new long[] { 10, 6000, 0 };
			case 9: return new long[] { 20, 14000, 0 };
			case 10: return new long[] { 30, 24000, 0 };
			case 11: return new long[] { 50, 45000, 0 };
			case 12: return new long[] { 100, 100000, 0 };
			default: return null;
		}
	}

	// Event packages (EventPackage.eSelectType): gold, trophies, cars, drivers, then item and count pairs.
	static int[] Package(int packageNo)
	{
		switch (packageNo)
		{
			case 1: return new[] { 30000, 0, 1, 0 };
			case 2: return new[] { 50000, 0, 1, 1 };
			case 7: return new[] { 30000, 0, 0, 0, 1, 3, 2, 3, 3, 3, 5, 3, 6, 3, 7, 3 };		// the shop's use-item package
			case 8: return new[] { 10000, 0, 0, 0, 1, 5, 6, 5 };		// the shop's oil package
			default: return null;
		}
	}

	// Store products and the trophies they give.
	static long MarketTrophies(string marketItemId)
	{
		switch (marketItemId)
		{
			case "chacha_002": return 35;
			case "chacha_003": return 60;
			case "chacha_004": case "chachacha_004": return 130;
			case "chacha_007": return 200;
			case "chacha_005": return 420;
			case "chacha_006": return 750;
			case "chacha_009": return 170;
			case "chacha_008": return 60;
			default: return 0;
		}
	}

	// Features switched on or off for the game (EventServerControlDataBase.eContentsName).
	public readonly Dictionary<string, bool> contents = new Dictionary<string, bool>
	{
		{ "SendTire", true }, { "RequestPresent", true }, { "SendPresent", true }, { "GoHome", true },
		{ "CharacterRewardSell", true }, { "loginAttendEvent", true }, { "LetterEvent", true },
		{ "RivalChaseEvent", false }, { "SAJU_2014", false }, { "AwardEvent", false }, { "AwardEventResult", false },
		{ "AwardTop5", false }, { "Big100000000Event", false },
	};

	// ---------------------------------------------------------------- the game's data files

	/// <summary>The data file of that name (without extension) anywhere under the resources.</summary>
	string DataPath(string name)
	{
		if (!Directory.Exists(resourcesPath))
		{
			return null;
		}
		foreach (string file in Directory.EnumerateFiles(resourcesPath, name + ".*", SearchOption.AllDirectories))
		{
			string ext = Path.GetExtension(file);
			if (ext == ".json" || ext == ".txt" || ext == ".bytes")
			{
				return file;
			}
		}
		return null;
	}

	JsonNode Data(string name)
	{
		string file = DataPath(name);
		if (file == null)
		{
			return null;
		}
		try
		{
			return JsonNode.Parse(File.ReadAllText(file).TrimStart('\uFEFF'));
		}
		catch (Exception)
		{
			return null;
		}
	}

	// The game's settings say how long a tire takes to come back.
	int TireRecoverySeconds()
	{
		try
		{
			int seconds = (int)JsonNode.Parse(File.ReadAllText(Path.Combine(resourcesPath, "Glocalization.json")))["spec"]["tireRecoverySecondTime"];
			return seconds > 0 ? seconds : 600;
		}
		catch (Exception)
		{
			return 600;
		}
	}

	// ---------------------------------------------------------------- patch list and bundles

	/// <summary>GET /patch/list/: every bundle with its address, version and PatchLoadType name.
	/// GET /patch/bundle/name: a zip whose entries are the assets, named by file name.</summary>
	byte[] Content(string path, Uri url, out string contentType)
	{
		string root = url.Scheme + "://" + url.Authority + "/patch/bundle/";
		if (path.StartsWith("/patch/bundle/"))
		{
			string name = Uri.UnescapeDataString(path.Substring("/patch/bundle/".Length).TrimEnd('/'));
			contentType = "application/zip";
			return Bundle(name);
		}
		JsonArray list = new JsonArray();
		foreach (KeyValuePair<string, string> entry in PatchEntries())
		{
			list.Add(new JsonObject { ["name"] = entry.Key, ["url"] = root + Uri.EscapeDataString(entry.Key), ["ver"] = Version(entry.Key), ["loadType"] = entry.Value });
		}
		contentType = "application/json; charset=utf-8";
		return Encoding.UTF8.GetBytes(new JsonObject { ["success"] = true, ["patchList"] = list }.ToJsonString());
	}

	/// <summary>Name to PatchLoadType: the data bases and the string table from their files; the art the
	/// race loads (background, the map's themes and tunnels, the cars), blank unless given; and each
	/// folder of Resources/Bundles, a bundle of the files in it, kept loaded.</summary>
	List<KeyValuePair<string, string>> PatchEntries()
	{
		List<KeyValuePair<string, string>> entries = new List<KeyValuePair<string, string>>();
		HashSet<string> seen = new HashSet<string>();
		foreach (string name in DataBaseNames())
		{
			if (seen.Add(name))
			{
				entries.Add(new KeyValuePair<string, string>(name, "DataBase"));
			}
		}
		if (DataPath(StringTableName) != null && seen.Add(StringTableName))
		{
			entries.Add(new KeyValuePair<string, string>(StringTableName, "StringTable"));
		}
		foreach (string name in MapBundleNames())
		{
			if (seen.Add(name))
			{
				entries.Add(new KeyValuePair<string, string>(name, "Map"));
			}
		}
		foreach (string name in CarBundleNames())
		{
			if (seen.Add(name))
			{
				entries.Add(new KeyValuePair<string, string>(name, "Car"));
			}
		}
		if (Directory.Exists(Path.Combine(resourcesPath, "Bundles")))
		{
			foreach (string folder in Directory.GetDirectories(Path.Combine(resourcesPath, "Bundles")))
			{
				string name = Path.GetFileName(folder);
				if (seen.Add(name))
				{
					entries.Add(new KeyValuePair<string, string>(name, Array.IndexOf(s_LoadTypes, name) >= 0 ? name : "Atlas"));
				}
			}
		}
		return entries;
	}

	const string StringTableName = "StringTable";
	static readonly string[] s_LoadTypes = { "DataBase", "StringTable", "Atlas", "PlayerEffect", "Load_Basic", "Audio", "Map", "Car", "Boss" };

	// The data bases the game reads from downloaded bundles (AssetBundleManager.GetResourceDBFile),
	// decrypted with the session key.
	List<string> DataBaseNames()
	{
		List<string> names = new List<string>();
		foreach (string name in new[] { "MapDB", "HurdleDB" })
		{
			if (DataPath(name) != null)
			{
				names.Add(name);
			}
		}
		return names;
	}

	List<string> MapBundleNames()
	{
		List<string> names = new List<string> { "Background" };
		if (Data("MapDB") is JsonObject map)
		{
			foreach (KeyValuePair<string, JsonNode> type in map)
			{
				if (type.Value is JsonObject info)
				{
					if (info["ThemeList"] is JsonArray themes)
					{
						foreach (JsonNode theme in themes)
						{
							names.Add(theme["ThemeName"]?.ToString());
						}
					}
					if (info["TunnelList"] is JsonArray tunnels)
					{
						foreach (JsonNode tunnel in tunnels)
						{
							names.Add(tunnel is JsonObject t ? t["TunnelName"]?.ToString() : tunnel?.ToString());
						}
					}
				}
			}
		}
		names.RemoveAll(string.IsNullOrEmpty);
		return names;
	}

	byte[] Bundle(string name)
	{
		MemoryStream zip = new MemoryStream();
		using (ZipArchive archive = new ZipArchive(zip, ZipArchiveMode.Create, true))
		{
			string folder = Path.Combine(resourcesPath, "Bundles", name);
			if (Directory.Exists(folder))
			{
				foreach (string asset in Directory.GetFiles(folder))
				{
					archive.CreateEntryFromFile(asset, Path.GetFileName(asset));
				}
			}
			string file = DataPath(name);
			if (file != null && (name == StringTableName || DataBaseNames().Contains(name)))
			{
				string text = File.ReadAllText(file).TrimStart('\uFEFF');
				ZipArchiveEntry entry = archive.CreateEntry(Path.GetFileName(file));
				using (StreamWriter writer = new StreamWriter(entry.Open(), new UTF8Encoding(false)))
				{
					writer.Write(name == StringTableName ? text : Encrypt(text));
				}
			}
		}
		return zip.ToArray();
	}

	// The bundle's version follows its files, so a changed file is downloaded again.
	int Version(string name)
	{
		List<string> files = new List<string>();
		string folder = Path.Combine(resourcesPath, "Bundles", name);
		if (Directory.Exists(folder))
		{
			files.AddRange(Directory.GetFiles(folder));
		}
		if (DataPath(name) != null)
		{
			files.Add(DataPath(name));
		}
		int hash = 17;
		foreach (string file in files)
		{
			foreach (byte b in File.ReadAllBytes(file))
			{
				hash = hash * 31 + b;
			}
		}
		return (hash & 0x7fffffff) % 1000000 + 1;
	}

	// ---------------------------------------------------------------- the catalogue, from the data files

	/// <summary>A data base's table, found as the game finds it: the data base's prefab (its component
	/// named with or without its namespace) names the file (m_EditModePath + m_Filename), whose root
	/// object holds the table.</summary>
	JsonObject Table(string dataBase, string root)
	{
		try
		{
			string prefab = Path.Combine(resourcesPath, "DataBase", dataBase + ".prefab");
			JsonNode fields = null;
			foreach (KeyValuePair<string, JsonNode> component in (JsonObject)JsonNode.Parse(File.ReadAllText(prefab))["components"])
			{
				if (component.Key == dataBase || component.Key.EndsWith("." + dataBase))
				{
					fields = component.Value;
				}
			}
			string file = Path.Combine(resourcesPath, fields["m_EditModePath"] + "" + fields["m_Filename"]);
			foreach (string ext in new[] { ".txt", ".json", ".bytes", string.Empty })
			{
				if (File.Exists(file + ext))
				{
					return JsonNode.Parse(File.ReadAllText(file + ext).TrimStart('\uFEFF'))[root] as JsonObject;
				}
			}
		}
		catch (Exception)
		{
		}
		return null;
	}

	static List<JsonObject> Rows(JsonNode table, string list)
	{
		List<JsonObject> rows = new List<JsonObject>();
		if (table != null && table[list] is JsonArray array)
		{
			foreach (JsonNode n in array)
			{
				if (n is JsonObject o)
				{
					rows.Add(o);
				}
			}
		}
		return rows;
	}

	static long Num(JsonObject row, string key)
	{
		if (row != null && row[key] is JsonValue value)
		{
			if (value.TryGetValue(out long l))
			{
				return l;
			}
			if (value.TryGetValue(out double d))
			{
				return (long)d;
			}
			if (value.TryGetValue(out bool b))
			{
				return b ? 1 : 0;
			}
		}
		return 0;
	}

	static string Text(JsonObject row, string key)
	{
		return row != null && row[key] is JsonValue value && value.TryGetValue(out string s) ? s : string.Empty;
	}

	// Cars (CarDB.InfoDB.CarList): the wire's carNo is CarIndex + 1.
	List<JsonObject> CarRows()
	{
		JsonObject cars = Table("CarDataBase", "CarDB");
		return Rows(cars == null ? null : cars["InfoDB"], "CarList");
	}

	JsonObject CarRow(int carNo)
	{
		foreach (JsonObject row in CarRows())
		{
			if (Num(row, "CarIndex") + 1 == carNo)
			{
				return row;
			}
		}
		return null;
	}

	List<int> CarNos()
	{
		List<int> nos = new List<int>();
		foreach (JsonObject row in CarRows())
		{
			nos.Add((int)Num(row, "CarIndex") + 1);
		}
		return nos;
	}

	// A new account's car: the first that costs neither gold nor trophies and needs no mission.
	int StarterCarNo()
	{
		foreach (JsonObject row in CarRows())
		{
			if (Num(row, "CostGold") == 0 && Num(row, "UnlockTrophy") == 0 && Num(row, "IsMission") == 0)
			{
				return (int)Num(row, "CarIndex") + 1;
			}
		}
		return 1;
	}

	string CarName(int carNo)
	{
		return Text(CarRow(carNo), "CarName");
	}

	string StartClass(int carNo)
	{
		string c = Text(CarRow(carNo), "StartClassType");
		return Array.IndexOf(s_Classes, c) >= 0 ? c : "C";
	}

	long CarGold(int carNo)
	{
		return Num(CarRow(carNo), "CostGold");
	}

	long CarUnlockTrophy(int carNo)
	{
		return Num(CarRow(carNo), "UnlockTrophy");
	}

	// The gacha's price is the car's, as the garage shows and checks it.
	long CarGotyaCost(int carNo, bool retry)
	{
		return Num(CarRow(carNo), retry ? "GotyaRetryCost" : "GotyaCost");
	}

	// One-based boss number of a boss car (BossConnectIndex 0 and up), 0 for any other car.
	int BossType(int carNo)
	{
		JsonObject row = CarRow(carNo);
		return row == null || row["BossConnectIndex"] == null || Num(row, "BossConnectIndex") < 0 ? 0 : (int)Num(row, "BossConnectIndex") + 1;
	}

	int OriginSkill(int carNo)
	{
		return (int)Num(CarRow(carNo), "OriginalSkillIndex");
	}

	// The car bundles the race loads, one per car by its name.
	List<string> CarBundleNames()
	{
		List<string> names = new List<string>();
		foreach (JsonObject row in CarRows())
		{
			names.Add(Text(row, "CarName"));
		}
		names.RemoveAll(string.IsNullOrEmpty);
		return names;
	}

	// The class-up price is kept under the class the car moves up to (UpgradeCostDB).
	long UpgradeCost(string fromClass)
	{
		string next = s_Classes[Math.Max(0, ClassIndex(fromClass) - 1)];
		JsonObject cars = Table("CarDataBase", "CarDB");
		foreach (JsonObject row in Rows(cars == null ? null : cars["UpgradeCostDB"], "ClassList"))
		{
			if (Text(row, "ClassType") == next)
			{
				return Num(row, "Cost");
			}
		}
		return 0;
	}

	// TurningCostDB: per class one price list per stat; entry n is the step from level n to n + 1.
	JsonArray TuneCosts(string carClass, int type)
	{
		string[] stats = { "Accel", "Speed", "Oil" };
		JsonObject cars = Table("CarDataBase", "CarDB");
		foreach (JsonObject row in Rows(cars == null ? null : cars["TurningCostDB"], "ClassList"))
		{
			if (Text(row, "ClassType") == carClass)
			{
				return row[stats[type]] as JsonArray;
			}
		}
		return null;
	}

	long TuneCost(string carClass, int type, int level)
	{
		JsonArray costs = TuneCosts(carClass, type);
		return costs == null || level < 0 || level >= costs.Count ? 0 : (long)costs[level];
	}

	int MaxTuneLevel(string carClass, int type)
	{
		JsonArray costs = TuneCosts(carClass, type);
		return costs == null ? 0 : costs.Count;
	}

	// Drivers (DriverDB.DriverList): the wire's characterNo is ServerIndex + 1; random drivers are
	// drawn, not bought.
	List<JsonObject> DriverRows()
	{
		return Rows(Table("DriverDataBase", "DriverDB"), "DriverList");
	}

	List<int> DriverNos(bool random)
	{
		List<int> nos = new List<int>();
		foreach (JsonObject row in DriverRows())
		{
			if ((Num(row, "IsRandom") != 0) == random)
			{
				nos.Add((int)Num(row, "ServerIndex") + 1);
			}
		}
		return nos;
	}

	JsonObject DriverRow(int no)
	{
		foreach (JsonObject row in DriverRows())
		{
			if (Num(row, "ServerIndex") + 1 == no)
			{
				return row;
			}
		}
		return null;
	}

	long DriverCost(int no)
	{
		return Num(DriverRow(no), "Cost");
	}

	string DriverName(int no)
	{
		return Text(DriverRow(no), "DriverName");
	}

	long RandomDriverFirstGold()
	{
		return Num(Table("DriverDataBase", "DriverDB"), "RandomFirstBuyGold");
	}

	// Skills (SkillDB.SkillList), priced by the server in the currency the skill names.
	JsonObject SkillRow(int skillNo)
	{
		foreach (JsonObject row in Rows(Table("SkillDataBase", "SkillDB"), "SkillList"))
		{
			if (Num(row, "Index") == skillNo)
			{
				return row;
			}
		}
		return null;
	}

	static bool SkillPaidInTrophies(JsonObject skill)
	{
		return Text(skill, "BuyCostType") == "Trophy";
	}

	static long SkillCost(JsonObject skill)
	{
		return SkillPaidInTrophies(skill) ? SkillTrophy : SkillGold;
	}

	// Equipment (EquipItemDB): the items a gacha can give, their gacha prices and the sale price
	// by grade (S, A, B, C).
	List<int> EquipNos()
	{
		List<int> nos = new List<int>();
		foreach (JsonObject row in Rows(Table("EquipItemDataBase", "EquipItemDB"), "EquipItemList"))
		{
			nos.Add((int)Num(row, "Index"));
		}
		return nos;
	}

	string EquipName(int no)
	{
		foreach (JsonObject row in Rows(Table("EquipItemDataBase", "EquipItemDB"), "EquipItemList"))
		{
			if (Num(row, "Index") == no)
			{
				return Text(row, "ItemName");
			}
		}
		return string.Empty;
	}

	// The sub options an item can draw (their Index runs from 1).
	int EquipSubOptionCount()
	{
		return Rows(Table("EquipItemDataBase", "EquipItemDB"), "SubOptionList").Count;
	}

	long EquipCost(string key)
	{
		JsonObject equip = Table("EquipItemDataBase", "EquipItemDB");
		return equip == null ? 0 : Num(equip["EquipItemCost"] as JsonObject, key);
	}

	int EquipSaleGold(string grade)
	{
		JsonObject equip = Table("EquipItemDataBase", "EquipItemDB");
		int at = Array.IndexOf(new[] { "S", "A", "B", "C" }, grade);
		return equip != null && equip["SellCost"] is JsonArray sell && at >= 0 && at < sell.Count ? (int)sell[at] : 0;
	}

	// ItemDB.ItemList: the game's item numbers and the item codes (CRSystem.eItemCode names) each
	// stands for. The numbers whose codes are all tool box items ("TB_...") are the tool box draws.
	static readonly string[] s_ItemCodes =
	{
		null, "BestOil", "Nos", "FrontSensor", "ToolBox", "OneShot", "Emergency", "Turbo", "TB_BestOil", "TB_Nos", "TB_Magnet",
		"TB_DoubleGold", "TB_Emergency", "TB_OneShot", "TB_FrontSensor", "TB_NosEx", "TB_OneShotEx", "TB_EmergencyEx", "TB_FrontSensorEx",
	};

	List<int> ToolBoxCodes(int draw)
	{
		List<int> codes = new List<int>();
		foreach (JsonObject row in Rows(Table("ItemDataBase", "ItemDB"), "ItemList"))
		{
			if (draw != 0 && Num(row, "RandomIndex") == draw && row["ItemCodes"] is JsonArray names)
			{
				foreach (JsonNode name in names)
				{
					int code = Array.IndexOf(s_ItemCodes, name?.ToString());
					if (code > 0)
					{
						codes.Add(code);
					}
				}
			}
		}
		return codes;
	}

	List<int> ToolBoxDraws()
	{
		List<int> draws = new List<int>();
		foreach (JsonObject row in Rows(Table("ItemDataBase", "ItemDB"), "ItemList"))
		{
			bool toolBox = row["ItemCodes"] is JsonArray codes && codes.Count > 0;
			foreach (JsonNode code in toolBox ? (JsonArray)row["ItemCodes"] : new JsonArray())
			{
				toolBox &= code != null && code.ToString().StartsWith("TB_");
			}
			if (toolBox)
			{
				draws.Add((int)Num(row, "RandomIndex"));
			}
		}
		return draws;
	}

	// The texts for friends' messages, one per kind (ServerNotifyMsgData.eMsgType), keyed in the
	// string table under the kind's name.
	static JsonArray Messages()
	{
		JsonArray list = new JsonArray();
		foreach (string type in new[] { "GiftTire", "GiftTireToDormancyUser", "InviteFriend", "PleaseTrophy" })
		{
			list.Add(new JsonObject { ["msgType"] = type, ["msgCode"] = type });
		}
		return list;
	}
}
