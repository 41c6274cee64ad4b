using UnityEngine;
using System.Collections;
using System;

public partial class AssetBundleManager
{
	/// <summary>
	/// Reads the CDN's patch list into m_PatchCatalogueList and goes on to the version check. The CDN
	/// is the test one when isAlphaCDN is set, for the device's platform. A failed download opens the
	/// retry popup, whose ReConnectNetwork lets the next Init ask again.
	/// </summary>
	IEnumerator UpdateResource()
	{
		string cdnURL = isAlphaCDN ? cdnTestURL_Android : cdnReleaseURL_Android;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			cdnURL = isAlphaCDN ? cdnTestURL_IOS : cdnReleaseURL_IOS;
		}

		if (m_IsCleanCache)
		{
			Caching.CleanCache();
		}

		Loading.Create("Check PatchList");
		using (WWW patchList = new WWW(cdnURL + "/patch/list/"))
		{
			yield return patchList;
			Loading.ReleaseObject();

			JSONObject json = null;
			if (patchList.error == null)
			{
				json = new JSONObject(patchList.text);
			}
			if (json == null || !json.GetBoolean("success"))
			{
				WarningPopup();
				yield break;
			}

			// 패치 목록: 이름, 주소, 버전, 로드 타입
			m_PatchCatalogueList.Clear();
			foreach (JSONObject patch in json.GetJSONArray("patchList"))
			{
				PatchCatalogue catalogue = new PatchCatalogue();
				catalogue.assetURL = patch.GetString("url");
				catalogue.assetVer = patch.GetInt("ver");
				catalogue.loadType = (PatchLoadType)Enum.Parse(typeof(PatchLoadType), patch.GetString("loadType"));
				m_PatchCatalogueList[patch.GetString("name")] = catalogue;
			}
		}

		CheckPatchResourceAssetVer();
	}
}
