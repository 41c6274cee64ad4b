using UnityEngine;

namespace GameFramework
{
	/// <summary>
	/// How InstanceMaker makes objects: a plain object of the type asked for, or a GameObject named
	/// after it carrying it. A game overrides it to make its own subclasses instead.
	/// </summary>
	public class InstanceMakerDelegate
	{
		public virtual T MakeInstance<T>() where T : new()
		{
			return new T();
		}

		public virtual T MakeGameObject<T>(GameObject parent, bool dontDestroyOnLoad) where T : Component
		{
			T component = NNUtil.MakeGameObject<T>(typeof(T).Name, dontDestroyOnLoad && parent == null);
			if (parent != null)
			{
				NNUtil.SetParent(component.gameObject, parent, true);
			}
			return component;
		}
	}
}
