using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The car shown in the lobby. The cars of the current use sit under viewPortPos[2] (the top, which
/// the garage moves with its tuning form); one is shown at the top's origin and the arrows slide it
/// out towards viewPortPos[0] (left) or viewPortPos[1] (right) while the next slides in from the
/// other side. OnStart leaves the garage for the race.
/// </summary>
public class ViewPortCar : MonoBehaviour
{
	public enum eUseViewPort
	{
		MyCarRoom = 0,

		MaxCount,
	}

	protected static ViewPortCar ms_Instance = null;

	public Transform[] viewPortPos;
	public float moveTime = 0.3f;
	public float startTime = 1.0f;

	protected ViewPortcarSub[] m_SubList = new ViewPortcarSub[(int)eUseViewPort.MaxCount];
	protected eUseViewPort m_eUseViewPort = eUseViewPort.MyCarRoom;
	protected bool m_IsMoving = false;

	/// <summary>
	/// The lobby's viewport, made from its prefab the first time it is asked for in a scene.
	/// </summary>
	public static ViewPortCar instance
	{
		get
		{
			if (ms_Instance == null)
			{
				GameObject go = Instantiate(Resources.Load("UI/Prefabs/ViewPortCar")) as GameObject;
				ms_Instance = go.GetComponent<ViewPortCar>();
			}
			return ms_Instance;
		}
	}

	void Awake()
	{
		ms_Instance = this;
		for (int i = 0; i < m_SubList.Length; ++i)
		{
			m_SubList[i] = new ViewPortcarSub();
		}
	}

	protected ViewPortcarSub currentSub
	{
		get { return m_SubList[(int)m_eUseViewPort]; }
	}

	protected Transform top
	{
		get { return viewPortPos[2]; }
	}

	public void Init(eUseViewPort useViewPort)
	{
		m_eUseViewPort = useViewPort;
	}

	public void SetVisible(bool isVisible)
	{
		NGUITools.SetActive(top.gameObject, isVisible);
	}

	public void ClearCarList()
	{
		StopAllCoroutines();
		m_IsMoving = false;
		currentSub.Clear();
	}

	public void CreateCar(CarDynamicData carData)
	{
		currentSub.AddCar(carData, top);
	}

	public ViewPortcarSub.CarObject GetCar(string carName)
	{
		return currentSub.GetCar(carName);
	}

	public int GetCarIndex(string carName)
	{
		return currentSub.GetIndex(carName);
	}

	/// <summary>
	/// isReset tells that the list wrapped round from the last car to the first.
	/// </summary>
	public string GetNextCarName(string carName, out bool isReset)
	{
		List<ViewPortcarSub.CarObject> list = currentSub.carList;
		int index = currentSub.GetIndex(carName) + 1;
		isReset = index >= list.Count;
		return list[isReset ? 0 : index].carName;
	}

	/// <summary>
	/// isReset tells that the list wrapped round from the first car to the last.
	/// </summary>
	public string GetPrevCarName(string carName, out bool isReset)
	{
		List<ViewPortcarSub.CarObject> list = currentSub.carList;
		int index = currentSub.GetIndex(carName) - 1;
		isReset = index < 0;
		return list[isReset ? list.Count - 1 : index].carName;
	}

	/// <summary>
	/// Shows the car at the centre; with isOnly set every other car is hidden.
	/// </summary>
	public void VisibleCar(string carName, bool isVisible, bool isOnly)
	{
		List<ViewPortcarSub.CarObject> list = currentSub.carList;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i].carName == carName)
			{
				list[i].holder.transform.localPosition = Vector3.zero;
				list[i].SetVisible(isVisible);
			}
			else if (isOnly)
			{
				list[i].SetVisible(false);
			}
		}
	}

	public void RebuildCarModel(CarDynamicData carData)
	{
		ViewPortcarSub.CarObject car = GetCar(carData.carName);
		if (car != null)
		{
			car.RebuildModel();
		}
	}

	/// <summary>
	/// The car leaves to the left and the next one comes in from the right; the receiver then gets
	/// OnViewPortCarMoveFinish with the new car's name.
	/// </summary>
	public void MoveOutLeftCar(string carName, GameObject receiver)
	{
		bool isReset;
		string nextCarName = GetNextCarName(carName, out isReset);
		_StartMove(carName, nextCarName, viewPortPos[0].localPosition, viewPortPos[1].localPosition, receiver);
	}

	/// <summary>
	/// The car leaves to the right and the previous one comes in from the left.
	/// </summary>
	public void MoveOutRightCar(string carName, GameObject receiver)
	{
		bool isReset;
		string prevCarName = GetPrevCarName(carName, out isReset);
		_StartMove(carName, prevCarName, viewPortPos[1].localPosition, viewPortPos[0].localPosition, receiver);
	}

	void _StartMove(string outCarName, string inCarName, Vector3 outPos, Vector3 inPos, GameObject receiver)
	{
		if (m_IsMoving)
		{
			return;
		}
		StartCoroutine(_MoveCar(GetCar(outCarName), GetCar(inCarName), outPos, inPos, receiver));
	}

	IEnumerator _MoveCar(ViewPortcarSub.CarObject outCar, ViewPortcarSub.CarObject inCar, Vector3 outPos, Vector3 inPos, GameObject receiver)
	{
		m_IsMoving = true;

		inCar.holder.transform.localPosition = inPos;
		inCar.SetVisible(true);
		TweenPosition.Begin(outCar.holder, moveTime, outPos);
		TweenPosition.Begin(inCar.holder, moveTime, Vector3.zero);

		yield return new WaitForSeconds(moveTime);

		if (outCar != inCar)
		{
			outCar.SetVisible(false);
		}
		inCar.holder.transform.localPosition = Vector3.zero;
		m_IsMoving = false;

		if (receiver != null)
		{
			receiver.SendMessage("OnViewPortCarMoveFinish", inCar.carName, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Called once the server accepted the start: the page stops scrolling, the shown car drives
	/// off to the right, and the Game scene is loaded.
	/// </summary>
	public void OnStart(LobbyMyCarHouseMainPage page)
	{
		page.isLockCarScrolling = true;
		StopAllCoroutines();
		StartCoroutine(_GameStartProcess());
	}

	IEnumerator _GameStartProcess()
	{
		List<ViewPortcarSub.CarObject> list = currentSub.carList;
		for (int i = 0; i < list.Count; ++i)
		{
			if (list[i].holder.activeSelf)
			{
				TweenPosition.Begin(list[i].holder, startTime, viewPortPos[1].localPosition);
			}
		}

		yield return new WaitForSeconds(startTime);

		// The race's map and car bundles, reserved by the page, must be loaded before the race
		// scene builds its background from them.
		while (!AssetBundleManager.instance.isCompleteLoading)
		{
			yield return null;
		}

		CRSystem.instance.mode = CRSystem.eMode.Game;
		Application.LoadLevel("Game");
	}
}
