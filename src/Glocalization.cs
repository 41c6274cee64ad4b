/*
 * Loads one release's settings on first access and keeps them in a single shared instance whose
 * public fields the rest of the game reads; for example, the HTTP receivers check
 * instance.spec.isDebugLog before writing debug logs. The instance getter loads the text asset and
 * passes its text to the constructor. The constructor parses the JSON once and copies the three
 * platform names and the five named sections into plain holder objects. This class never reloads
 * the text, so edits to it take effect only when a new instance is created.
 */
using UnityEngine;

/// <summary>
/// The game's settings for one release: which social and billing platform it signs in and pays
/// through, the server addresses, the pages it opens, and the switches for its contents. They are
/// read once, from the text resource "Glocalization" (Resources/Glocalization.json), on first use.
/// </summary>
public class Glocalization
{
	/// <summary>
	/// Holds the "spec" section. Like the four holders below it, each field is filled from the key
	/// with exactly its own name, so renaming a field without renaming the key, or the reverse,
	/// leaves the field at its default.
	/// </summary>
	public class SpecData
	{
		public bool isDebugLog;
		public bool isTestLog;
		public bool isTestNetwork;
		public bool isNotDraveLioecurity;
		public bool enableGuestMode;
		public int allowGuestPlayCount;
		public bool enableGrandPrix;
		public bool enableGlobalRanking;
		public bool enableTimeAttackMode;
		public bool enableHurdleMode;
		public bool isBossMode;
		public bool enableTradeCarEvent;
		public bool enableSaleShop;
		public bool enableInviteFriendEvent;
		public bool enableDummyUser;
		public int inviteFriendPosibleResendDay;
		public float tireRecoverySecondTime;
		public CRSystem.eCarClassType limiteClassLevel;
	}

	public class SystemData
	{
		public bool enableAgreementTermsProcess;
		public bool enableTitleADBanner;
		public bool enableSendGameLog;
		public bool usingPoneBookBase;
		public bool usingInGameCarEditorControl;
	}

	public class ServerData
	{
		public string httpServerIP;
		public string secureHttpServerIP;
		public string logServerIP;
		public string logGameCode;
		public string channeldCode;
	}

	public class AddressData
	{
		public string marketURL;
		public string marketURLForAndroid;
		public string blockUserHelpURL;
		public string accepTermsURLFirst;
		public string accepTermsURLSecond;
		public string gamePolicy;
		public string gameFAQ;
	}

	public class OptionData
	{
		public bool isVisibleLobbyShopTabNewIcon;
		public bool isVisibleLobbyDriverTabNewIcon;
	}

	/// <summary>
	/// Stays null until the first read of instance, and only that getter sets it.
	/// </summary>
	protected static Glocalization ms_Instance = null;

	public static Glocalization instance
	{
		get
		{
			// The first caller pays for loading and parsing. If the resource is missing, the
			// as-cast gives null and reading settings.text throws, so ms_Instance stays null and
			// every later access tries again.
			if (ms_Instance == null)
			{
				TextAsset settings = Resources.Load("Glocalization", typeof(TextAsset)) as TextAsset;
				ms_Instance = new Glocalization(settings.text);
			}
			return ms_Instance;
		}
	}

	public SocialPlatformDefines.eSocialPlatform socialPlatform;
	public SocialPlatformDefines.eSocialPlatformExpand socialPlatformExpand;
	public BillingPlatformDefines.eBillingPlatform billingPlatform;

	/// <summary>
	/// These are created at declaration, so they are never null and the constructor only has to
	/// assign their fields.
	/// </summary>
	public SpecData spec = new SpecData();
	public SystemData system = new SystemData();
	public ServerData server = new ServerData();
	public AddressData address = new AddressData();
	public OptionData option = new OptionData();

	/// <summary>
	/// Platforms are written by their enum names and the class limit by its class letter. A key left
	/// out of the text keeps the type's default (false, 0 or an empty string).
	/// </summary>
	protected Glocalization(string settingsText)
	{
		JSONObject json = new JSONObject(settingsText);

		// Enum.Parse is called without ignoreCase, so it matches names case-sensitively and throws
		// for a name that is not a member of the enum; a misspelled platform therefore stops
		// construction and no instance is cached.
		socialPlatform = (SocialPlatformDefines.eSocialPlatform)System.Enum.Parse(typeof(SocialPlatformDefines.eSocialPlatform), json.GetString("socialPlatform"));
		socialPlatformExpand = (SocialPlatformDefines.eSocialPlatformExpand)System.Enum.Parse(typeof(SocialPlatformDefines.eSocialPlatformExpand), json.GetString("socialPlatformExpand"));
		billingPlatform = (BillingPlatformDefines.eBillingPlatform)System.Enum.Parse(typeof(BillingPlatformDefines.eBillingPlatform), json.GetString("billingPlatform"));

		// The sections are read in a fixed order through one reused variable, so adding a setting
		// means adding both a holder field and a read line in the matching block.
		JSONObject section = json.GetJSONObject("spec");
		spec.isDebugLog = section.GetBoolean("isDebugLog");
		spec.isTestLog = section.GetBoolean("isTestLog");
		spec.isTestNetwork = section.GetBoolean("isTestNetwork");
		spec.isNotDraveLioecurity = section.GetBoolean("isNotDraveLioecurity");
		spec.enableGuestMode = section.GetBoolean("enableGuestMode");
		spec.allowGuestPlayCount = section.GetInt("allowGuestPlayCount");
		spec.enableGrandPrix = section.GetBoolean("enableGrandPrix");
		spec.enableGlobalRanking = section.GetBoolean("enableGlobalRanking");
		spec.enableTimeAttackMode = section.GetBoolean("enableTimeAttackMode");
		spec.enableHurdleMode = section.GetBoolean("enableHurdleMode");
		spec.isBossMode = section.GetBoolean("isBossMode");
		spec.enableTradeCarEvent = section.GetBoolean("enableTradeCarEvent");
		spec.enableSaleShop = section.GetBoolean("enableSaleShop");
		spec.enableInviteFriendEvent = section.GetBoolean("enableInviteFriendEvent");
		spec.enableDummyUser = section.GetBoolean("enableDummyUser");
		spec.inviteFriendPosibleResendDay = section.GetInt("inviteFriendPosibleResendDay");
		spec.tireRecoverySecondTime = section.GetFloat("tireRecoverySecondTime");
		// This is the only spec value not read directly: its text goes through
		// CRSystem.GetCarClassType, so that method decides what an unknown letter becomes.
		spec.limiteClassLevel = CRSystem.GetCarClassType(section.GetString("limiteClassLevel"));

		section = json.GetJSONObject("system");
		system.enableAgreementTermsProcess = section.GetBoolean("enableAgreementTermsProcess");
		system.enableTitleADBanner = section.GetBoolean("enableTitleADBanner");
		system.enableSendGameLog = section.GetBoolean("enableSendGameLog");
		system.usingPoneBookBase = section.GetBoolean("usingPoneBookBase");
		system.usingInGameCarEditorControl = section.GetBoolean("usingInGameCarEditorControl");

		section = json.GetJSONObject("server");
		server.httpServerIP = section.GetString("httpServerIP");
		server.secureHttpServerIP = section.GetString("secureHttpServerIP");
		server.logServerIP = section.GetString("logServerIP");
		server.logGameCode = section.GetString("logGameCode");
		server.channeldCode = section.GetString("channeldCode");

		section = json.GetJSONObject("address");
		address.marketURL = section.GetString("marketURL");
		address.marketURLForAndroid = section.GetString("marketURLForAndroid");
		address.blockUserHelpURL = section.GetString("blockUserHelpURL");
		address.accepTermsURLFirst = section.GetString("accepTermsURLFirst");
		address.accepTermsURLSecond = section.GetString("accepTermsURLSecond");
		address.gamePolicy = section.GetString("gamePolicy");
		address.gameFAQ = section.GetString("gameFAQ");

		section = json.GetJSONObject("option");
		option.isVisibleLobbyShopTabNewIcon = section.GetBoolean("isVisibleLobbyShopTabNewIcon");
		option.isVisibleLobbyDriverTabNewIcon = section.GetBoolean("isVisibleLobbyDriverTabNewIcon");
	}
}
