using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The cars of one viewport use, in the order they were created, each a holder object under the
/// viewport's top with the car's model inside.
/// </summary>
public class ViewPortcarSub
{
	public class CarObject
	{
		protected CarDynamicData m_CarData;
		protected GameObject m_Holder;
		protected GameObject m_Model;

		public CarObject(CarDynamicData carData, Transform parent)
		{
			m_CarData = carData;
			m_Holder = new GameObject(carData.carName);
			m_Holder.transform.parent = parent;
			m_Holder.transform.localPosition = Vector3.zero;
			m_Holder.transform.localRotation = Quaternion.identity;
			m_Holder.transform.localScale = Vector3.one;
			NGUITools.SetActive(m_Holder, false);
		}

		public CarDynamicData carData
		{
			get { return m_CarData; }
		}

		public string carName
		{
			get { return m_CarData.carName; }
		}

		public GameObject holder
		{
			get { return m_Holder; }
		}

		/// <summary>
		/// The model is taken from the car's asset bundle by its class (Player_{car}_{class}); it is
		/// made the first time the car is shown, once the page has loaded the bundle.
		/// </summary>
		public void RebuildModel()
		{
			if (m_Model != null)
			{
				Object.DestroyImmediate(m_Model);
				m_Model = null;
			}

			string name = string.Format("Player_{0}_{1}", m_CarData.carName, m_CarData.userCarClassType.ToString());
			GameObject prefab = AssetBundleManager.instance.GetResourceGameObject(m_CarData.carName, name);
			m_Model = (prefab != null) ? Object.Instantiate(prefab) as GameObject : new GameObject(name);
			m_Model.transform.parent = m_Holder.transform;
			m_Model.transform.localPosition = Vector3.zero;
			m_Model.transform.localRotation = Quaternion.identity;
			m_Model.transform.localScale = Vector3.one;
		}

		public void SetVisible(bool isVisible)
		{
			if (isVisible && m_Model == null)
			{
				RebuildModel();
			}
			NGUITools.SetActive(m_Holder, isVisible);
		}

		public void Release()
		{
			if (m_Holder != null)
			{
				Object.DestroyImmediate(m_Holder);
			}
			m_Holder = null;
			m_Model = null;
		}
	}

	protected List<CarObject> m_CarList = new List<CarObject>();

	public List<CarObject> carList
	{
		get { return m_CarList; }
	}

	public CarObject AddCar(CarDynamicData carData, Transform parent)
	{
		CarObject car = new CarObject(carData, parent);
		m_CarList.Add(car);
		return car;
	}

	public int GetIndex(string carName)
	{
		for (int i = 0; i < m_CarList.Count; ++i)
		{
			if (m_CarList[i].carName == carName)
			{
				return i;
			}
		}
		return -1;
	}

	public CarObject GetCar(string carName)
	{
		int index = GetIndex(carName);
		return (index < 0) ? null : m_CarList[index];
	}

	public void Clear()
	{
		for (int i = 0; i < m_CarList.Count; ++i)
		{
			m_CarList[i].Release();
		}
		m_CarList.Clear();
	}
}
