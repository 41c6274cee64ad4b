/*
 * Downloads, caches and opens the game's asset bundles, and hands out assets from them. The shared
 * `instance` builds one persistent manager from a Resources prefab. `Init` starts the patch pass,
 * which must run in this order: `CheckPatchResourceAssetVer` sorts catalogue entries by cache
 * state and load type, `PatchBasicResource` and `PatchRealResource` download what is missing, and
 * `InitBasicResource` opens the cached basic bundles. Basic bundles stay open in one dictionary
 * until read once or unloaded. Other bundles only warm the cache during patching;
 * `ReserveLoadResourceToGame` opens them later into a second dictionary, which it empties before
 * each load.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class AssetBundleManager : MonoBehaviour {
	
	/// <summary>
	/// Declaration order matters: the four members before `Load_Basic` count as basic bundles,
	/// because the patch code tests `loadType &lt; PatchLoadType.Load_Basic`. `Load_Basic` and
	/// every member after it are downloaded only to fill the cache.
	/// </summary>
	public enum PatchLoadType
	{
		DataBase,
		StringTable,
		Atlas,
		PlayerEffect,
		Load_Basic,	// Audio, Icon, UI배경, Player 프리팹
		Audio,
		Map,
		Car,
		Boss,
	};

    /// <summary>
    /// Built on first use by `GetResourceDBFile`, from the key and initial vector held by
    /// `HTTP.instance`.
    /// </summary>
    Aes m_DBAes = null;

	/// <summary>
	/// One catalogue entry: the URL and version are passed together to `LoadFromCacheOrDownload`,
	/// so a higher version makes a cached copy stale.
	/// </summary>
	struct PatchCatalogue{
		public string assetURL;
		public int assetVer;
		public PatchLoadType loadType;
	};
	
	/// <summary>
	/// Keyed by bundle name, which is also the key `GetLoadResource` looks up.
	/// </summary>
	Dictionary<string, PatchCatalogue> m_PatchCatalogueList = null;

	/// <summary>
	/// Bundles opened on demand for a race; emptied by `UnloadAssetResourceAll`.
	/// </summary>
	Dictionary<string, AssetBundle> m_AssetResourceList = null;
	/// <summary>
	/// Basic bundles opened during patching; read-once getters remove their entry after use.
	/// </summary>
	Dictionary<string, AssetBundle> m_AssetBasicResourceList = null;

	/// <summary>
	/// Non-basic bundles missing from the cache; downloaded and closed again at once.
	/// </summary>
	Dictionary<string, PatchCatalogue> m_PatchRealLoadResourceList = null;
	/// <summary>
	/// Basic bundles already cached at the current version; these are opened by
	/// `InitBasicResource`.
	/// </summary>
	Dictionary<string, PatchCatalogue> m_patchBasicLoadResourceList = null;
	/// <summary>
	/// Basic bundles missing from the cache; these are downloaded and kept open.
	/// </summary>
	Dictionary<string, PatchCatalogue> m_patchUpdateBasicResourceList = null;

	bool m_IsInitAsset = false;
	bool m_IsOpenPopup = false;
	bool m_IsPatchBasicFailed = false;

	/// <summary>
	/// Floats, so the progress division gives a fraction instead of an integer result.
	/// </summary>
	float m_UpdateListCount = 0f;
	float m_CurrentUpdateIndex = 0f;
	
	// Serialize
	public string cdnReleaseURL_Android = null;
	public string cdnTestURL_Android = null;
	public string cdnReleaseURL_IOS= null;
	public string cdnTestURL_IOS= null;
	public bool isAlphaCDN;

	public bool isUsingNonAssetString = false;

    bool isWhitelist = false;
	
	public bool isCompleteLoading = false;
	
	/// <summary>
	/// Download progress from 0 to 1, e.g. 3 bundles done out of 4 needed gives 0.75.
	/// </summary>
	public float m_DownloadSliderValue = 0.0f;
	
	public bool isStartAssetLoading = false;
	public bool isCompleteCheckingAsset = false;
	
	public bool isCompletePatchResource = false;
	
	public bool m_IsCleanCache = false;

	public string httpServerIP;
	public string secureHttpServerIP;
	
	static AssetBundleManager ms_Instance = null;
	
	public AssetBundleManager(){}
	
	/// <summary>
	/// Lazily creates the manager on first access; `DontDestroyOnLoad` keeps that object, and its
	/// dictionaries, alive across scene loads.
	/// </summary>
	public static AssetBundleManager instance{
		
		get{
			
			if(ms_Instance == null){
				
				// Global GameObject
				GameObject go = Instantiate(Resources.Load("AssetBundle/AssetBundleManager")) as GameObject;
				DontDestroyOnLoad(go);
				
				ms_Instance = go.GetComponent<AssetBundleManager>();
				ms_Instance.InitDataSetting();
			}
			return ms_Instance;
		}
	}

	
	/// <summary>
	/// Replaces every dictionary, the catalogue included, so it also throws away all state from an
	/// earlier pass; it also asks `Localization` to load its database.
	/// </summary>
	void InitDataSetting(){
		
		m_PatchCatalogueList = new Dictionary<string, PatchCatalogue>();
		m_AssetResourceList = new Dictionary<string, AssetBundle>();
		m_AssetBasicResourceList = new Dictionary<string, AssetBundle>();
		
		m_PatchRealLoadResourceList  = new Dictionary<string, PatchCatalogue>();
		m_patchBasicLoadResourceList = new Dictionary<string, PatchCatalogue>();
		m_patchUpdateBasicResourceList = new Dictionary<string, PatchCatalogue>();
		
		Localization.instance.LoadDataBase();
	}

	/// <summary>
	/// Only the first call, or the first after `ReConnectNetwork`, starts a patch pass; a later
	/// call sets the completion flag only if no pass is running.
	/// </summary>
	public void Init()
	{
		if(!m_IsInitAsset)
		{
			isStartAssetLoading = true;
			m_IsInitAsset = true;

			StartCoroutine(UpdateResource());
		}
		else if(!isStartAssetLoading)
		{
			isCompletePatchResource = true;
		}
	}

	/// <summary>
	/// These are the retry callbacks for the popup. Clearing the flags and the lists lets the next
	/// Init start the whole patch over again; the bundles a failed pass opened are unloaded first.
	/// </summary>
	void ReConnectNetwork()
	{
		m_IsInitAsset = false;
		m_IsOpenPopup = false;
		m_IsPatchBasicFailed = false;
		foreach (AssetBundle bundle in m_AssetBasicResourceList.Values)
		{
			bundle.Unload(false);
		}
		InitDataSetting();
	}

	void QuitApplicationWithoutLogout()
	{
		Application.Quit();
	}

	// 다운로드 실패시 팝업 표시
	void	WarningPopup()
	{
		if( !m_IsOpenPopup )
		{
			string strMsg = Localization.instance.Get( "RetryNetworkError" );

			// The popup gets this object and two of its method names,
			// `QuitApplicationWithoutLogout` and `ReConnectNetwork`, as the handlers for its two
			// buttons.
			PopUp.Create( new Vector3(0,0,-500), PopUp.eStyle.YesNo, this.gameObject, "QuitApplicationWithoutLogout", "ReConnectNetwork",
						 strMsg);

		}
	}

	/// <summary>
	/// Sorts every catalogue entry into the three lists, then starts the download chain. Cached
	/// non-basic bundles go into no list; `GetLoadResource` opens them on demand later.
	/// </summary>
	void CheckPatchResourceAssetVer()
	{
		Loading.Create("Check ResourceVersion");
		foreach(KeyValuePair<string, PatchCatalogue> patchResource in m_PatchCatalogueList)
		{
			// 캐시되지 않았거나 버전이 업데이트됐다면 다운로드 필요
            if (Caching.IsVersionCached(patchResource.Value.assetURL, patchResource.Value.assetVer))
			{
				// A basic bundle that is cached at this version only needs opening, not
				// downloading.
				if(patchResource.Value.loadType < PatchLoadType.Load_Basic)
				{
					m_patchBasicLoadResourceList.Add(patchResource.Key, patchResource.Value);
				}
			}
			else
			{
				if(patchResource.Value.loadType < PatchLoadType.Load_Basic)
				{
					m_patchUpdateBasicResourceList.Add(patchResource.Key, patchResource.Value);
				}
				else
				{
					m_PatchRealLoadResourceList.Add(patchResource.Key, patchResource.Value);
				}
				
				// Only entries that need a download are counted, so this count is the denominator
				// for download progress.
				m_UpdateListCount ++;
			}
		}
		Loading.ReleaseObject();
		// This flag tells callers there is something to download; with nothing missing it stays
		// false.
		if(m_UpdateListCount > 0.0f)
		{
			isCompleteCheckingAsset = true;
		}
		StartCoroutine(PatchUpdateResource());
	}
	
	// 리소스 다운로드
	IEnumerator PatchUpdateResource()
	{
		// Each step waits for the one before it, so the progress counter runs through basic and
		// then real downloads before the bundles are opened.
		yield return StartCoroutine(PatchBasicResource());
		yield return StartCoroutine(PatchRealResource());
		
		StartCoroutine(InitBasicResource());
	}
	// 기본 리소스 다운로드
	IEnumerator PatchBasicResource()
	{
		Loading.Create("Patc Resource...");
		foreach (KeyValuePair<string, PatchCatalogue> pair in m_patchUpdateBasicResourceList)
		{
			// `using` disposes the request only; the opened `assetBundle` is kept in the basic
			// dictionary.
			using(WWW asset = WWW.LoadFromCacheOrDownload(pair.Value.assetURL, pair.Value.assetVer))
			{
				yield return asset;
				if(asset.error != null)
				{
					WarningPopup();
					m_IsPatchBasicFailed = true;
					// The first failure stops the remaining basic downloads; the failure flag then
					// keeps `InitBasicResource` from signalling completion.
					break;
				}
				else
				{
					m_CurrentUpdateIndex ++;
					m_DownloadSliderValue = m_CurrentUpdateIndex / m_UpdateListCount;
					m_AssetBasicResourceList.Add(pair.Key, asset.assetBundle);
				}
			}
		}
		m_patchUpdateBasicResourceList.Clear();
		// The list is set to null; ReConnectNetwork builds it again for a second patch pass.
		m_patchUpdateBasicResourceList = null;
		Loading.ReleaseObject();
	}

	// 메모리 확장이 필요한 리소스 다운로드
	IEnumerator PatchRealResource()
	{
		Loading.Create("Patch Real Resorce...");
		// Collects entries whose first download failed so they can be requested again after the
		// main loop.
		Dictionary<string, PatchCatalogue> patchFailedResourceList = new Dictionary<string, PatchCatalogue>();

		foreach (KeyValuePair<string, PatchCatalogue> pair in m_PatchRealLoadResourceList)
		{
			using(WWW asset = WWW.LoadFromCacheOrDownload(pair.Value.assetURL, pair.Value.assetVer))
			{
				yield return asset;
				if(asset.error == null)
				{
					m_CurrentUpdateIndex ++;
					m_DownloadSliderValue = m_CurrentUpdateIndex / m_UpdateListCount;
					// Only the cached copy is wanted here, so the bundle is closed at once;
					// `GetLoadResource` opens it again from the cache when a race needs it.
					asset.assetBundle.Unload( false );
				}
				else
				{
					patchFailedResourceList.Add( pair.Key, pair.Value );
				}
			}
		}

		m_PatchRealLoadResourceList.Clear();
		m_PatchRealLoadResourceList = null;

		foreach (KeyValuePair<string, PatchCatalogue> pair in patchFailedResourceList)
		{
			bool isUpdateFailed = true;
			// Each failed entry is requested again and again until a request succeeds, then the
			// loop moves on to the next entry.
			while( isUpdateFailed )
			{
				using(WWW failAsset = WWW.LoadFromCacheOrDownload(pair.Value.assetURL, pair.Value.assetVer))
				{
					yield return failAsset;
					if(failAsset.error == null)
					{
						m_CurrentUpdateIndex ++;
						m_DownloadSliderValue = m_CurrentUpdateIndex / m_UpdateListCount;
						failAsset.assetBundle.Unload( false );
						isUpdateFailed = false;
						break;
					}
				}
			
			}
		}
		patchFailedResourceList.Clear();
		
		Loading.ReleaseObject();
	}
	
	// 받은 리소스들을 AssetResourceList에 등록합니다
	IEnumerator InitBasicResource()
	{
		Loading.Create("Initialize Resource...");
		// This is false when a basic bundle failed to download or open, so completion is not
		// signalled then.
		bool successPatch = !m_IsPatchBasicFailed;
		
		foreach (KeyValuePair<string, PatchCatalogue> pair in m_patchBasicLoadResourceList)
		{
			// These bundles were found cached at this version, so the call opens the cached copy.
			using(WWW asset = WWW.LoadFromCacheOrDownload(pair.Value.assetURL, pair.Value.assetVer))
			{
				yield return asset;
				if(asset.error != null)
				{
					WarningPopup();
					successPatch = false;
				}
				else
				{
					m_AssetBasicResourceList.Add(pair.Key, asset.assetBundle);
				}
			}
		}
		
		m_patchBasicLoadResourceList.Clear();
		m_patchBasicLoadResourceList = null;
		Loading.ReleaseObject();
		
		// Language setup and the completion flags wait until all basic bundles are open, because
		// later reads such as the string table come from them.
		if(successPatch)
		{
			Localization.instance.SetLanguage();
			isCompletePatchResource = true;
			isStartAssetLoading = false;
		}
	}

	/// <summary>
	/// Opens one bundle by catalogue name into the on-demand dictionary. A name missing from the
	/// catalogue throws `KeyNotFoundException`. A name already loaded is skipped, so duplicate
	/// names in a map's lists cost only one load.
	/// </summary>
	public IEnumerator GetLoadResource(string name)
	{
		if(!m_AssetResourceList.ContainsKey(name))
		{
			PatchCatalogue catalogue = m_PatchCatalogueList[name];
			using(WWW asset = WWW.LoadFromCacheOrDownload(catalogue.assetURL, catalogue.assetVer))
			{
				yield return asset;
				// 로딩되어 있지 않을 때만 Dic에 추가
				if(asset.error == null && !m_AssetResourceList.ContainsKey(name))
				{
					// The key is checked again after the yield, because another coroutine may have
					// added the same name while this request was waiting.
					m_AssetResourceList.Add(name, asset.assetBundle);
				}
			}
		}
	}
	
	// 번들을 언로드하고 목록에서 제거한다
	void UnloadAssetResourceToBasic(string name){
		
		if(m_AssetBasicResourceList.ContainsKey(name))
		{
			if(m_AssetBasicResourceList[name] != null)
			{	
				// `Unload(false)` frees the bundle but leaves objects already loaded from it
				// alive.
				m_AssetBasicResourceList[name].Unload(false);
			}
			m_AssetBasicResourceList.Remove(name);
		}
	}
	
	// 번들을 언로드하고 목록에서 제거한다
	void UnloadAssetResource(string name){
		
		if(m_AssetResourceList.ContainsKey(name))
		{
			if(m_AssetResourceList[name] != null)
			{	
				m_AssetResourceList[name].Unload(false);
			}
			m_AssetResourceList.Remove(name);
		}
	}
	
	/// <summary>
	/// Unloads every on-demand bundle and empties the dictionary; the basic bundles are left open.
	/// </summary>
	public void	UnloadAssetResourceAll(){
		foreach(KeyValuePair<string, AssetBundle> pair in m_AssetResourceList)
		{
			if(pair.Value != null)
			{	
				pair.Value.Unload(false);
			}
		}
		
		m_AssetResourceList.Clear();
	}
	
	public AssetBundle	GetResourceBasic(string name){
		
		if(m_AssetBasicResourceList.ContainsKey(name))
		{
			return m_AssetBasicResourceList[name];
		}
		return null;
	}
	
	public GameObject	GetResourceBasicObject(string assetName, string resourceName){
		
		if(m_AssetBasicResourceList.ContainsKey(assetName))
		{
			AssetBundle e = m_AssetBasicResourceList[assetName];
			
			if(e != null)
			{
				return e.Load(resourceName, typeof(GameObject)) as GameObject;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the decrypted main asset of a basic bundle, or null if that bundle is not open. The
	/// bundle is unloaded afterwards, so a second call with the same name returns null.
	/// </summary>
	public string	GetResourceDBFile(string name){
		if (m_DBAes == null)
		{
			m_DBAes = new Aes(HTTP.instance.cryptoKey, HTTP.instance.initialVector);
		}
		if (m_AssetBasicResourceList.ContainsKey(name))
		{
			// The main asset's string form is the encrypted text handed to `Decrypt`.
			string textData = m_AssetBasicResourceList[name].mainAsset.ToString();
			textData = m_DBAes.Decrypt(textData);
			UnloadAssetResourceToBasic(name);
			return textData;
		}
		return null;
	}
	
	public TextAsset	GetResourceTextFile(string name){
		if (m_AssetBasicResourceList.ContainsKey(name))
		{
			AssetBundle e = m_AssetBasicResourceList[name];
			if(e != null)
			{
				// The asset inside is looked up under the same name as the bundle key.
				TextAsset txt = e.Load(name, typeof(TextAsset)) as TextAsset;
				// Read-once: the bundle is removed after this load, so later calls return null.
				UnloadAssetResourceToBasic(name);
				return txt;
			}
		}
		return null;
	}
	
	public UIAtlas	GetResourceUIAtlas(string assetName, string resourceName){
		
		if(m_AssetBasicResourceList.ContainsKey(assetName))
		{
			AssetBundle e = m_AssetBasicResourceList[assetName];
			
			if(e != null)
			{
				// Loads the atlas component named `resourceName` out of the bundle named
				// `assetName`.
				UIAtlas temp = e.Load(resourceName, typeof(UIAtlas)) as UIAtlas;
				UnloadAssetResourceToBasic(name);
				return temp;
			}
		}
		return null;
	}
	
	// for reserve loading
	public AssetBundle	GetResourceBundle(string name){
		
		if(m_AssetResourceList.ContainsKey(name))
		{
			return m_AssetResourceList[name];
		}
		return null;
	}
	
	// 실제로 프리팹을 불러오는 함수
	public GameObject	GetResourceGameObject(string assetName, string resourceName){
		
		if(m_AssetResourceList.ContainsKey(assetName))
		{
			AssetBundle e = m_AssetResourceList[assetName];
			
			if(e != null)
			{
				return e.Load(resourceName, typeof(GameObject)) as GameObject;
			}
		}
		return null;
	}
	
	public AudioClip	GetResourceAudioClip(string assetName, string resourceName){
		
		if(m_AssetResourceList.ContainsKey(assetName))
		{
			AssetBundle e = m_AssetResourceList[assetName];
			
			if(e != null)
			{
				return e.Load(resourceName, typeof(AudioClip)) as AudioClip;
			}
		}
		return null;
	}
	
	// 여기에 다운받을 리소스를 나열합니다
	public IEnumerator ReserveLoadResourceToGame(MapDataBase.MapType map)
	{
		// Callers poll `isCompleteLoading`; it stays false until both the map and the car bundles
		// are open.
		isCompleteLoading = false;
		// Bundles from the previous race are dropped before the new set is opened.
		UnloadAssetResourceAll();
		
		yield return StartCoroutine(LoadMapResource(map));
		yield return StartCoroutine(LoadCarResource());
		
		isCompleteLoading = true;
	}
	
	IEnumerator LoadMapResource(MapDataBase.MapType map)
	{
		// Every map loads the shared `Background` bundle, then one bundle per theme name and one
		// per tunnel entry of that map.
		yield return StartCoroutine(GetLoadResource("Background"));
		
		MapData mapDB = MapDataBase.instance.GetMapInfo(map);
		int max = mapDB.themeList.Count;
		for(int i = 0 ; i < max ; ++i)
		{
			yield return StartCoroutine(GetLoadResource(mapDB.themeList[i].name));
		}
		
		max = mapDB.tunnelList.Count;
		for(int i = 0 ; i < max ; ++i)
		{
			yield return StartCoroutine(GetLoadResource(mapDB.tunnelList[i]));
		}
	}

	IEnumerator LoadCarResource()
	{
		// Only the bundle for the car in `CRSystem.instance.recentCarName` is loaded.
		yield return StartCoroutine(GetLoadResource(CRSystem.instance.recentCarName));
	}

	// 화이트 리스트 존재의 여부를 확인합니다
	IEnumerator CheckWhiteList(string url, string userID)
	{	
		// Asks the server for the whitelist through `NetDispatcher` and waits for the reply before
		// the result is checked.
		Loading.Create("CheckWhiteList");
		// 물어볼 민증을 작성하고
		NetQuery.Whitelist query = new NetQuery.Whitelist();
		query.Build();
		
		// 결과값이 저장 될 객체를 만든 뒤
		NetDispatcherResult netResult = new NetDispatcherResult();
		
		// 물어보고
		yield return StartCoroutine(NetDispatcher.instance.DispatchSync(query, netResult, false));
		Loading.ReleaseObject();
		// On a failed request `isWhitelist` is left as it was.
		if (netResult.isSuccess)
		{
			NetRecive.Whitelist packet = netResult.GetReciveData<NetRecive.Whitelist>();
			for( int index = 0 ; index < packet.resultcount ; ++index )
			{
				// `CompareTo` returns 0 on a culture-sensitive match; the first match sets the
				// flag and ends the scan of the `resultcount` entries.
				if( packet.result[index].CompareTo( userID ) == 0 )
				{
					isWhitelist = true;
					break;
				}
			}
		}		
	}
}
