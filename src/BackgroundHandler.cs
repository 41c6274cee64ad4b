/*
 * In Awake, instantiates this level's background prefab under this object: Normal gets the plain
 * background, every other level except TimeAttack gets the hurdle version, and TimeAttack leaves
 * map unchanged.
 */
using UnityEngine;

public class BackgroundHandler : MonoBehaviour
{
    public GameObject map;

    void Awake()
    {
        Init();
    }

    void Init()
    {
        switch (CRSystem.instance.playLevel)
        {
            case CRSystem.ePlayLevel.TimeAttack:
                break;
            default:
                //기본맵:배경 + 장애물
                if (CRSystem.instance.playLevel == CRSystem.ePlayLevel.Normal)
                {
                    map = Instantiate(AssetBundleManager.instance.GetResourceGameObject("Background", "Background")) as GameObject;
                }
                else
                {
                    map = Instantiate(AssetBundleManager.instance.GetResourceGameObject("Background", "Background_Hurdle")) as GameObject;
                }
                map.SetParent(this.gameObject);
                map.name = "Background";
                break;
        }
    }
}
