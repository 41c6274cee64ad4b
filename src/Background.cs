/*
 * Builds the scrolling road backdrop from asset-bundle map pieces grouped by theme, and keeps two
 * pieces in play at a time. Start creates the ground and bird effects, then CreateMap copies theme
 * names from the level's map data, instantiates every piece inactive and activates the first two.
 * SetScroll moves both pieces toward negative z, and Update swaps in a new piece once the upcoming
 * one passes zero. NextMapTheme switches to tunnel pieces, and once they are used up GetNextMap
 * moves on to the next theme.
 */
using UnityEngine;
using System.Collections;

public class Background : MonoBehaviour
{
    /// <summary>
    /// mapRes is an ArrayList, which Unity does not serialize, so it holds only the instances
    /// SetMapResources adds at runtime.
    /// </summary>
    [System.Serializable]
    public class MapThemeData
    {
        public string themeName;
        public int loopCount;
        public ArrayList mapRes = new ArrayList();
    }

    public GameObject mapAttachedObject;
    
    GameObject currentMap;
    GameObject nextMap;

    public MapThemeData[] mapThemeOrder;
    /// <summary>
    /// Counts pieces handed out from mapList, and the modulo in GetNextMap wraps it within the
    /// list.
    /// </summary>
    int mapLoopIndex;
    int selectMapTheme;
    ArrayList mapList;

    public string[] tunnelMapName;
    ArrayList tunnelMapRes;
    public bool isTunnel;
    public static readonly float lineSpace = 1.8f;

    GameObject birdEffecf = null;
    /// <summary>
    /// One emitter for each side of the road, created only above Low quality; otherwise both
    /// entries stay null.
    /// </summary>
    ParticleEmitter[] groundEffect = new ParticleEmitter[2];

    public GameObject GetCurrentMap()
    {
        return currentMap;
    }

    public ParticleEmitter[] groundParticle
    {
        get { return groundEffect; }
    }

    void Start()
    {
        CreateEffect();
        CreateMap();
    }

    public void CreateMap()
    {
        MapData mapData = MapDataBase.instance.GetMapInfo((MapDataBase.MapType)CRSystem.instance.playLevel);
   
        // The inspector array needs at least as many entries as the level's theme list, and any
        // extra entries keep their serialized names.
        for (int i = 0; i < mapData.themeList.Count; i++)
        {
            mapThemeOrder[i].themeName = mapData.themeList[i].name;
            mapThemeOrder[i].loopCount = mapData.themeList[i].loopCount;
        }

        SetMapResources();

        mapList = mapThemeOrder[selectMapTheme].mapRes;

        // Both calls place their piece at z 100, then only the current one is pulled back to zero,
        // so the next piece starts 100 units ahead.
        currentMap = GetNextMap();
        nextMap = GetNextMap();
        currentMap.transform.localPosition = Vector3.zero;
    }

    void CreateEffect()
    {
      
        if (!CRSystem.instance.IsEnableQuality(PlayOption.eQuality.Low))
        {
            if(CRSystem.instance.playLevel == CRSystem.ePlayLevel.Normal)
            {
                birdEffecf = Instantiate(Resources.Load ("_Arts/effect_FX/BirdEffect")) as GameObject;
                birdEffecf.SetParent(this.gameObject);
                NGUITools.SetActive(birdEffecf, false); 
            }

            for (int i = 0; i < groundEffect.Length; i++)
            {
                GameObject effect = Instantiate(Resources.Load("_Arts/effect_FX/ground_speed_00")) as GameObject;
                groundEffect[i] = effect.GetComponent<ParticleEmitter>();
                effect.SetParent(this.gameObject);
            }
            // The emitters sit 5.8 units to either side at a height of 1.8.
            groundEffect[0].transform.localPosition = new Vector3(-5.8f, 1.8f, 0.0f);
            groundEffect[1].transform.localPosition = new Vector3(5.8f, 1.8f, 0.0f);  
        }
    }

    // Update is called once per frame
    void Update()
    {
        //맵이 움직이면 안됨
        if (Player.instance.isPause || Player.instance.isTutorial)
        {
            return;
        }
        //맵 위치 조정
        Transform nextMapTransform = nextMap.transform;
        Vector3 nextMapPos = nextMapTransform.localPosition;
        // Once the upcoming piece crosses z 0, the old piece is hidden, the upcoming one becomes
        // current and a new piece is queued.
        if (nextMapPos.z < 0.0f)    // 끝임
        {
            NGUITools.SetActive(currentMap, false);

            currentMap = nextMap;
            nextMap = GetNextMap();

            // The new piece starts at z 100 and is shifted by the overshoot: if the old upcoming
            // piece is at -0.5, the new one lands at 99.5, which keeps the two pieces exactly 100
            // units apart.
            float distance = nextMapPos.z;

            nextMap.transform.Translate(new Vector3(0.0f, 0.0f, distance));
        }
    }

    GameObject GetNextMap()
    {
        // Pieces are reused rather than cloned: with four pieces, a loop index of 5 returns piece
        // 1 again.
        GameObject mapRes = mapList[mapLoopIndex % mapList.Count] as GameObject;
        NGUITools.SetActive(mapRes, true);

        Transform mapResTransform = mapRes.transform;
        Vector3 mapResPos = mapResTransform.localPosition;
        mapResPos.x = 0;
        mapResPos.y = 0;
        // Every piece is placed 100 units ahead, and Update's swap relies on that spacing.
        mapResPos.z = 100f;
        mapResTransform.localPosition = mapResPos;

        ++mapLoopIndex;
        if (isTunnel)
        {
            // In tunnel mode the theme changes after every tunnel piece has been handed out, and
            // the index reset makes the new theme begin with its first piece.
            if (mapList.Count == mapLoopIndex)
            {
                mapLoopIndex = 0;
                isTunnel = false;
                selectMapTheme = (selectMapTheme + 1) % mapThemeOrder.Length;
                mapList = mapThemeOrder[selectMapTheme].mapRes;
            }
        }
        else
        {
            // Outside a tunnel, each piece handed out gives the bird effect a chance to start or
            // to be removed.
            PlayBirdEffect();
        }

        return mapRes;
    }

    public void NextMapTheme()
    {
        // This affects only pieces handed out later; the two pieces already placed keep scrolling.
        isTunnel = true;
        mapList = tunnelMapRes;
        mapLoopIndex = 0;
    }

    public void SetScroll(float _scroll, float _speed)
    {
        // Both pieces move by the same amount, so their 100-unit spacing holds.
        currentMap.transform.Translate(new Vector3(0.0f, 0.0f, -_scroll));
        nextMap.transform.Translate(new Vector3(0.0f, 0.0f, -_scroll));

        if (!CRSystem.instance.IsEnableQuality(PlayOption.eQuality.Low))
        {
            groundParticle[0].localVelocity = new Vector3(0.0f, 0.0f, -_speed * 0.5f);
            // Emission grows with speed above Car.defaultSpeed: 20 units above the default gives a
            // minimum of 0.6 and a maximum of 0.72, and speeds at or below the default give zero.
            groundParticle[0].minEmission = Mathf.Max(_speed - Car.defaultSpeed, 0.0f) * 0.03f;
            groundParticle[0].maxEmission = groundParticle[0].minEmission * 1.2f;

            // The right emitter copies the left one so both sides match.
            groundParticle[1].localVelocity = groundParticle[0].localVelocity;
            groundParticle[1].minEmission = groundParticle[0].minEmission;
            groundParticle[1].maxEmission = groundParticle[0].maxEmission;
        }
    }

    void SetMapResources()
    {
        for (int i = 0; i < mapThemeOrder.Length; i++)
        {
            int count = 1;
            while (true)
            {
                // Loads pieces named after the theme plus a two-digit counter starting at 01,
                // ending the theme at the first name the bundle does not return; on Low quality
                // each name gets the _LOW suffix.
                string mapName = string.Format("{0}{1:D2}", mapThemeOrder[i].themeName, count);
                if (CRSystem.instance.IsEnableQuality(PlayOption.eQuality.Low))
                {
                    mapName += "_LOW";
                }
                GameObject mapObject = AssetBundleManager.instance.GetResourceGameObject(mapThemeOrder[i].themeName, mapName);
                if (mapObject != null)
                {
                    GameObject mapRes = Instantiate(mapObject) as GameObject;
                    mapRes.SetParent(mapAttachedObject); // 월드에 등록
                    mapRes.isStatic = true;
                    // A piece is tagged Sand when its instance name contains "sand", and Asphalt
                    // otherwise.
                    if (mapRes.name.IndexOf("sand") >= 0)
                    {
                        mapRes.tag = "Sand";
                    }
                    else
                    {
                        mapRes.tag = "Asphalt";
                    }
                    mapThemeOrder[i].mapRes.Add(mapRes);
                    NGUITools.SetActive(mapRes, false);
                }
                else
                {
                    break;
                }
                ++count;
            }
        }

        tunnelMapRes = new ArrayList();
        for (int i = 0; i < tunnelMapName.Length; i++)
        {
            string mapName = string.Format ("{0}", tunnelMapName [i]);
            // Each tunnel name is used both as the bundle name and as the asset name.
            GameObject mapRes = Instantiate (AssetBundleManager.instance.GetResourceGameObject(mapName, mapName)) as GameObject;
            mapRes.SetParent(mapAttachedObject); // 월드에 등록
            mapRes.isStatic = true;
            tunnelMapRes.Add (mapRes);
            NGUITools.SetActive (mapRes, false);
        }

        Resources.UnloadUnusedAssets();
    }

    void PlayBirdEffect()
    {
        if (birdEffecf == null)
        {
            return;
        }
        // GetNextMap raises the index before calling this, so the birds play when the second piece
        // of the beach theme is handed out, and the effect is destroyed on any later piece where
        // the index is above 2.
        if ( (mapLoopIndex == 2) && (mapThemeOrder[selectMapTheme].themeName == "beach") )
        {
            NGUITools.SetActive(birdEffecf, true);
            Animation[] animations = birdEffecf.GetComponentsInChildren<Animation>();
            foreach ( Animation animation in animations )
            {
                animation.Play ();
            }	
        }
        else if ( mapLoopIndex > 2 )
        {
            // After this, Unity's overloaded null check treats the destroyed object as null, so
            // later calls return at the first check.
            DestroyImmediate(birdEffecf);
        }
    }
}
