/*
 * Spawns pooled hurdles ahead of the player from the hurdle database as the player's travelled
 * distance grows. The database gives sections of hurdle entries. Each section is repeated a common
 * loop count of times, each repeat offset by a common distance, and a rewind section follows the
 * last one. Update compares the player's distance plus a look-ahead with three scheduled targets:
 * next hurdle, next loop and next section. Each handler places objects and schedules its next
 * target, and -1 means none. Start must build the name table, prefabs and pools before the first
 * schedule.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HurdleGroup : MonoBehaviour
{
    /// <summary>
    /// 장애물 타입을 여기만 추가 하면 된다
    /// </summary>
    public enum eHurdleType
    {
        Cone = 0,
        OilSpot,
        SmallWall,
        ParkingCar,
        TroubleCar,
        DangerMark,
        Jewel,
        JewelSmall,

        MaxCount
    }
    public enum eResourceHurdleType
    {
        cone = 0,
        oil,
        wall01,
        parking,
        damage,
        dangermark,
        jewel,
        jewelsmall,

        MaxCount
    }

    /// <summary>
    /// Each hurdle type's pool starts with this many inactive instances and grows one at a time
    /// beyond it.
    /// </summary>
    protected const int ms_InitPoolingCount = 10; /// 장애물 타입별 Pooling처리갯수
    /// <summary>
    /// Hurdles are placed once the player is within this many distance units of them, so they
    /// appear ahead of the player rather than at it.
    /// </summary>
    protected const float ms_PreCreateDistance = 80f; /// 선행을 위해 거리 증가

    protected Hurdle.HurdleDataBase m_HurdleDB;
    protected GameObject[] m_HurdlePrefabArray = new GameObject[(int)eHurdleType.MaxCount];
    protected HurdleObjectPool[] m_HurdleObjectPoolArray = new HurdleObjectPool[(int)eHurdleType.MaxCount];

    /// <summary>
    /// Maps eResourceHurdleType names to indices; a database type name must equal one of these
    /// names, since an unknown name yields null and the int cast in _UpdateHurdle then throws.
    /// </summary>
    private Hashtable m_DBNameToIndex = new Hashtable();
    private int m_ConstHurdleLoopCount;
    private int m_ConstHurdleDistance;
    /// <summary>
    /// These three targets hold the absolute travelled distance at which their handler runs next;
    /// -1 disables that handler until something reschedules it.
    /// </summary>
    private float m_UpdateSectionLoopDistance = -1f;
    private float m_UpdateHurdleDistance = -1f;
    private float m_UpdateSectionDistance = -1f;

    private int m_CurSectionIndex = 0;
    private int m_CurHurdleIndex = 0;
    private int m_CurSectionLoopCount = 0;
    /// <summary>
    /// Set when the section after the current one would run past the last section group, so the
    /// next section change jumps to the rewind section instead of counting up.
    /// </summary>
    private bool m_IsNextRewindSection = false;

    /// <summary>
    /// Travelled distance at which the current section began; every hurdle, loop and section target
    /// is an offset from it.
    /// </summary>
    private float m_HurdleSectionStartWorldDistance = 0;

    public CRSystem.ePlayLevel playeLevel = CRSystem.ePlayLevel.None;

    ///------------------------ <<public
    // Use this for initialization
    void Start()
    {
        m_HurdleDB = Hurdle.HurdleDataBase.instance;
        m_ConstHurdleLoopCount = m_HurdleDB.GetCommonData().GetLoopCount();
        m_ConstHurdleDistance = m_HurdleDB.GetCommonData().GetDistance();

        // Order matters: the pools need the prefab array, and InitHurdleState schedules from the
        // database and the common values read above.
        BuildDBNameToIndex();
        BuildPrefabArray();
        CachingHurdleObject();
        InitHurdleState();
    }

    protected void InitHurdleState()
    {
        if (m_HurdleDB.GetSectionGroupCount() == 0)
        {
            Debug.LogError("not have section group at DB");
            Debug.Break();
            return;
        }
        /// 바로 업데이트 방식으로 인한 -1설정
        m_CurHurdleIndex = -1;
        m_CurSectionIndex = 0;
        m_CurSectionLoopCount = 0;
        // Example: with loop count 3 and distance 100, the first section ends at 300, its second
        // loop starts at 100, and the first hurdle sits at its own entry position.
        _UpdateNextSectionState(m_CurSectionIndex + 1);
        _UpdateNextSectionLoopState(m_CurSectionLoopCount + 1);
        _UpdateNextHurdleState(m_CurHurdleIndex + 1);
    }

    protected void CachingHurdleObject()
    {
        for (int i = 0; i < m_HurdleObjectPoolArray.Length; ++i)
        {
            eHurdleType HurdleType = (eHurdleType)i;
            GameObject PrefabObject = m_HurdlePrefabArray[i];
            m_HurdleObjectPoolArray[i] = new HurdleObjectPool();
            m_HurdleObjectPoolArray[i].Build(PrefabObject, this.gameObject, HurdleType);
        }

        // Releases loaded assets that are no longer in use once every pool holds its instances.
        Resources.UnloadUnusedAssets();
    }

    protected void BuildDBNameToIndex()
    {
        // Relies on eResourceHurdleType listing its names in the same order as eHurdleType, so
        // "oil" maps to OilSpot's index 1.
        for (int i = 0; i < (int)eHurdleType.MaxCount; ++i)
        {
            eResourceHurdleType e_ResourHurdleType = (eResourceHurdleType)i;
            m_DBNameToIndex.Add(e_ResourHurdleType.ToString(), i);
        }
    }

    protected void BuildPrefabArray()
    {
        m_HurdlePrefabArray[(int)eHurdleType.Cone] = ResourceByOption.Load("Hurdle/Prefabs/ItemHurdle_Cone") as GameObject;
        m_HurdlePrefabArray[(int)eHurdleType.OilSpot] = ResourceByOption.Load("Hurdle/Prefabs/ItemHurdle_OilSpot") as GameObject;
        m_HurdlePrefabArray[(int)eHurdleType.SmallWall] = ResourceByOption.Load("Hurdle/Prefabs/Hurdle_wall01") as GameObject;
        m_HurdlePrefabArray[(int)eHurdleType.ParkingCar] = ResourceByOption.Load("Hurdle/Prefabs/Hurdle_parking") as GameObject;
        m_HurdlePrefabArray[(int)eHurdleType.TroubleCar] = ResourceByOption.Load("Hurdle/Prefabs/Hurdle_damage") as GameObject;
        m_HurdlePrefabArray[(int)eHurdleType.DangerMark] = ResourceByOption.Load("Hurdle/Prefabs/Hurdle_dangermark") as GameObject;
        m_HurdlePrefabArray[(int)eHurdleType.Jewel] = ResourceByOption.Load("Hurdle/Prefabs/ItemHurdle_Jewel") as GameObject;
        m_HurdlePrefabArray[(int)eHurdleType.JewelSmall] = ResourceByOption.Load("Hurdle/Prefabs/ItemHurdle_JewelSmall") as GameObject;
    }

    void Update()
    {
        // Example: with moveDistance 421 the look-ahead distance is 501, so a hurdle scheduled at
        // 500 spawns this frame. Hurdles run before the section check, so entries due before a
        // boundary are placed in the old section first, and each handler advances at most one step
        // per frame.
        float FinalDistance = Player.instance.moveDistance + ms_PreCreateDistance;
        if (_IsUpdateDistance(FinalDistance, m_UpdateHurdleDistance))
            _UpdateHurdle(FinalDistance);
        if (_IsUpdateDistance(FinalDistance, m_UpdateSectionDistance))
            _UpdateSection(FinalDistance);
        if (_IsUpdateDistance(FinalDistance, m_UpdateSectionLoopDistance))
            _UpdateSectionLoop(FinalDistance);

    }
    ///------------------------>>
    ///

    protected void _UpdateSection(float CurDistance)
    {
        // The rewind flag, set when this section was scheduled, replaces the usual increment so
        // sections cycle from the rewind ID after the last one.
        if (m_IsNextRewindSection)
        {
            m_CurSectionIndex = m_HurdleDB.GetCommonData().GetRewindSectionID();
            m_IsNextRewindSection = false;
        }
        else
        {
            m_CurSectionIndex++;
        }
        // The new section starts at the boundary distance that triggered it, not the current
        // distance, so later targets don't drift with frame timing.
        m_HurdleSectionStartWorldDistance = m_UpdateSectionDistance;

        _UpdateNextSectionState(m_CurSectionIndex + 1);

        m_CurSectionLoopCount = 0;
        m_CurHurdleIndex = -1;
        _UpdateNextSectionLoopState(m_CurSectionLoopCount + 1);
        _UpdateNextHurdleState(m_CurHurdleIndex + 1);
    }

    protected void _UpdateSectionLoop(float CurDistance)
    {
        // Once the last loop is running there is no further loop boundary, and the section change
        // takes over.
        if (m_CurSectionLoopCount + 1 >= m_ConstHurdleLoopCount)
        {
            m_UpdateSectionLoopDistance = -1;
            return;
        }
        m_CurSectionLoopCount++;
        _UpdateNextSectionLoopState(m_CurSectionLoopCount + 1);

        m_CurHurdleIndex = -1;
        // Each loop replays the section's hurdle list from index 0, offset by the new loop count
        // times the common distance.
        _UpdateNextHurdleState(m_CurHurdleIndex + 1);
    }

    protected void _UpdateHurdle(float CurDistance)
    {
        m_CurHurdleIndex++;
        float PlayerCurDistance = Player.instance.moveDistance;

        Hurdle.HurdleSectionData pSectionData = m_HurdleDB.GetSectionGroupAt(m_CurSectionIndex);
        Hurdle.HurdleData pHurdleData = pSectionData.GetHurdleDataAt(m_CurHurdleIndex);
        string Prefabname = pHurdleData.GetTypeName();
        // The database type name picks the pool through the name table, and the same index selects
        // the component set-up below.
        int HurdleTypeIndex = (int)m_DBNameToIndex[Prefabname];

        HurdleObjectPool pHurdleObjectPool = m_HurdleObjectPoolArray[HurdleTypeIndex];
        int Height = pHurdleData.GetLayer();
        int[] LaneArray = pHurdleData.GetLaneArray();
        // One object is placed for each lane listed in the entry, all at the same distance.
        for (int i = 0; i < LaneArray.Length; ++i)
        {
            GameObject Object = pHurdleObjectPool.GetEmpityObject();
            if (Object == null)
            {
                break;
            }
            // Converts the scheduled distance into world z: target 500, moveDistance 421 and
            // player z 0 give 79, later truncated to an int.
            float CreatePosZ = m_UpdateHurdleDistance - PlayerCurDistance;
            CreatePosZ += Player.instance.transform.position.z;

            NGUITools.SetActive(Object, true);

            // Objects with an Enemy component take this path and skip the Item set-up; DangerMark
            // gets skipBumper false, while ParkingCar and TroubleCar take the entry's y rotation.
            Enemy NEnemy = Object.GetComponent<Enemy>();
            if (NEnemy != null)
            {
                NEnemy.Create();
                NGUITools.SetActive(NEnemy.gameObject, true);
                NEnemy.Init(LaneArray[i], (int)CreatePosZ);
                switch (HurdleTypeIndex)
                {
                    case (int)eHurdleType.DangerMark:
                        NEnemy.skipBumper = false;
                        break;
                    case (int)eHurdleType.ParkingCar:
                    case (int)eHurdleType.TroubleCar:
                        NEnemy.RoateHurdle(new Vector3(0, pHurdleData.GetRotateY(), 0));
                        break;
                    default:
                        break;
                }
                continue;
            }

            switch (HurdleTypeIndex)
            {
                case (int)eHurdleType.Cone:
                    HurdleHone pHurdleCone = Object.GetComponent<HurdleHone>();
                    pHurdleCone.Init(LaneArray[i], (int)CreatePosZ, Height);
                    break;
                case (int)eHurdleType.OilSpot:
                    HurdleOilSpot pHurdleOilSpot = Object.GetComponent<HurdleOilSpot>();
                    pHurdleOilSpot.Init(LaneArray[i], (int)CreatePosZ, Height);
                    break;
                case (int)eHurdleType.Jewel:
                case (int)eHurdleType.JewelSmall:
                    HurdleJewel pJewelItem = Object.GetComponent<HurdleJewel>();
                    // The jewel key joins the section index and the entry position, e.g. section 2
                    // and position 40 give "2#40", so every lane of an entry, in every loop,
                    // shares one key.
                    pJewelItem.Init(LaneArray[i], (int)CreatePosZ, Height,m_CurSectionIndex.ToString()+"#"+pHurdleData.GetPosition());
                    break;
                default:
					Item pItem = Object.GetComponent<Item>();
                    pItem.Init(LaneArray[i], (int)CreatePosZ, Height); 
                    break;
            }


        }
        // Scheduling the next entry only after placing this one keeps m_CurHurdleIndex on the last
        // placed entry.
        _UpdateNextHurdleState(m_CurHurdleIndex + 1);
    }

    protected void _UpdateNextSectionState(int Index)
    {
        // Index is the section after the current one; reaching the group count means the current
        // section is the last.
        if (m_HurdleDB.GetSectionGroupCount() <= Index)
        {
            //실제로 Rewind할 Section은 RewindSectionID이기때문에 이렇게 미리 설정한다
            m_IsNextRewindSection = true;
        }
        // Each section spans the loop count times the common distance, so its end is its start
        // plus that product.
        float NextDistance = m_HurdleSectionStartWorldDistance + _GetOneSectionTotalDistance();
        m_UpdateSectionDistance = NextDistance;
    }

    private void _UpdateNextSectionLoopState(int Index)
    {
        // Index counts loops from 0; an index equal to the loop count is past the last loop, so no
        // loop target is set.
        if (m_ConstHurdleLoopCount <= Index)
        {
            m_UpdateSectionLoopDistance = -1f;
            return;
        }
        float NextDistance = m_HurdleSectionStartWorldDistance;
        // Example: start 600, distance 100 and index 2 give a loop boundary at 800.
        NextDistance += (m_ConstHurdleDistance * Index);
        m_UpdateSectionLoopDistance = NextDistance;
    }

    protected void _UpdateNextHurdleState(int Index)
    {
        Hurdle.HurdleSectionData pSectionData = m_HurdleDB.GetSectionGroupAt(m_CurSectionIndex);
        // Past the last entry the hurdle target turns off until the next loop or section resets
        // the index.
        if (Index >= pSectionData.GetHurdleDataCount())
        {
            m_UpdateHurdleDistance = -1f;
            return;
        }
        Hurdle.HurdleData pHurdleData = pSectionData.GetHurdleDataAt(Index);
        float NextDistance = m_HurdleSectionStartWorldDistance;
        // Target = section start + loop count × common distance + entry position, e.g. 600 + 1 ×
        // 100 + 40 = 740.
        NextDistance += (m_CurSectionLoopCount * m_ConstHurdleDistance);
        NextDistance += pHurdleData.GetPosition();

        m_UpdateHurdleDistance = NextDistance;
    }

    protected bool _IsUpdateDistance(float CurDistance, float TargetDistance)
    {
        //-1f미사용값은 Target이라고 치부해버리자
        if (TargetDistance == -1f)
        {
            return false;
        }

        // A target equal to the current distance counts as reached.
        if (TargetDistance > CurDistance)
        {
            return false;
        }
        return true;
    }

    protected float _GetOneSectionTotalDistance()
    {
        return m_ConstHurdleDistance * m_ConstHurdleLoopCount;
    }

    /// <summary>
    /// 장애물 타입별 오브젝트 풀
    /// </summary>
    public class HurdleObjectPool
    {
        //-----------------------------<<protected
        protected GameObject m_PrefabObject = null;
        protected GameObject m_Parents = null;
        private eHurdleType m_eHurdleType;
        private List<GameObject> m_List = new List<GameObject>();
        //------------------------->>
        public void Build(GameObject prefabObject, GameObject Parents, eHurdleType HurdleType)
        {
            m_PrefabObject = prefabObject;
            m_Parents = Parents;
            m_eHurdleType = HurdleType;

            // Without a prefab the pool logs an error, pauses the editor through Debug.Break and
            // builds no instances.
            if (!m_PrefabObject)
            {
                Debug.LogError("[HurdleGroup::CreateHurdleObject]Not Find Object : ");
                Debug.Break();
                return;
            }

            for (int i = 0; i < ms_InitPoolingCount; ++i)
            {
                GameObject MakeObjectResult = MakeObject(i);
                m_List.Add(MakeObjectResult);
            }
        }
        protected GameObject MakeObject(int ID)
        {
            // Each instance is parented under the group object, deactivated and named from its ID
            // and type, e.g. "3_Cone".
            GameObject InstantiateObject = (GameObject)GameObject.Instantiate(m_PrefabObject);
            GOStatic.SetParent(InstantiateObject, m_Parents);
            NGUITools.SetActive(InstantiateObject, false);
            InstantiateObject.name = ID + "_" + m_eHurdleType.ToString();
            return InstantiateObject;
        }

        //---------------------------------------<<public:
        /// <summary>
        /// Inactive상태의 게임오브젝트를 찾아 리턴, 없을시 새로 생성
        /// </summary>

        public GameObject GetEmpityObject()
        {
            // An active object counts as in use; the hurdle scripts deactivate themselves to
            // return to the pool.
            foreach (GameObject Object in m_List)
            {
                if (!NGUITools.GetActive(Object))
                {
                    return Object;
                }
            }
            // When every object is active the pool grows by one, using the current count as the
            // new ID.
            GameObject CreateObject = MakeObject(m_List.Count);
            m_List.Add(CreateObject);
            return CreateObject;
        }
        //---------------------------------------->>
    }
}
