using GameFramework;
using UnityEngine;

namespace Om.Util
{
	/// <summary>
	/// Makes the framework's objects through the InstanceMakerDelegate that the program registers
	/// at its start, so a game puts its own subclasses in place of the framework's classes. Until
	/// one is registered the framework's own delegate makes them as they are.
	/// </summary>
	public class InstanceMaker
	{
		protected static InstanceMaker ms_Instance = null;

		public static InstanceMaker instance
		{
			get
			{
				if (ms_Instance == null)
				{
					ms_Instance = new InstanceMaker();
				}
				return ms_Instance;
			}
		}

		protected InstanceMakerDelegate m_Delegate = new InstanceMakerDelegate();

		/// <summary>
		/// The program's start calls this once, before anything is made.
		/// </summary>
		public static void Register(InstanceMakerDelegate makerDelegate)
		{
			instance.m_Delegate = makerDelegate;
		}

		public T MakeInstance<T>() where T : new()
		{
			return m_Delegate.MakeInstance<T>();
		}

		/// <summary>
		/// A new GameObject carrying T, kept across scene loads unless told otherwise.
		/// </summary>
		public T MakeGameObject<T>(GameObject parent = null, bool dontDestroyOnLoad = true) where T : Component
		{
			return m_Delegate.MakeGameObject<T>(parent, dontDestroyOnLoad);
		}
	}
}
