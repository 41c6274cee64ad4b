using UnityEngine;

public class GameManager : MonoBehaviour {

	public UILabel[] testModule;


    /// <summary>
    /// Neither prefab is created for any play level other than Boss or Normal, so SetParent
    /// receives null.
    /// </summary>
    private void Start()
    {
        // The race starts with the scene: the player car is set up for the selected car and mode,
        // then let go.
        Player.instance.Init();
        Player.instance.GameStart();

        GameObject obj = null;
        switch (CRSystem.instance.playLevel)
        {
            case CRSystem.ePlayLevel.Boss:
                obj = Instantiate(Resources.Load("Car/BossEnemyManager")) as GameObject;
                break;
            case CRSystem.ePlayLevel.Normal:
                obj = Instantiate(Resources.Load("Car/Enemy Group")) as GameObject;
                break;
        }
        GOStatic.SetParent(obj, gameObject);
    }
	void Update () {
		// The three labels must be assigned in the inspector, since the array is indexed up to 2.
		if(Glocalization.instance.spec.isTestNetwork)
		{
            testModule[0].text = CRSystem.instance.m_logPlayerRival;
            testModule[1].text = CRSystem.instance.m_logPlayerOther;
            testModule[2].text = CRSystem.instance.m_logAIOther;
		}
	}
}
