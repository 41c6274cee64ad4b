//Custom Instance Maker 
using GameFramework;

/// <summary>
/// 게임 종속적인 Instance Maker Delegate
/// </summary>
public class InstanceMakerDelegate_Custom : InstanceMakerDelegate
{
	/// <summary>
	/// Returns a game-specific subclass for the two framework types checked here; any other type
	/// falls back to the base maker.
	/// </summary>
	public override T MakeInstance<T> () {
		System.Type t = typeof(T);
		// ret keeps this default unless one of the two type checks below matches.
		T ret = default(T);
		
		if( t == typeof(OSPlatformProcessInvoker) ) {
			object obj = new OSPlatformProcessInvoker_Custom();
			ret = (T)obj;
		}
        if( t == typeof( SetupStartupGameObject ) ) {
            object obj = new SetupStartupGameObject_Custom();
            ret = (T)obj;
        }
		if( ret != null ) {
			return ret;
		}
		
		return base.MakeInstance<T>();
	}

	/// <summary>
	/// No custom game objects are made here; the call goes straight to the base.
	/// </summary>
	public override T MakeGameObject<T> (UnityEngine.GameObject parent, bool dontDestroyOnLoad)
	{
		return base.MakeGameObject<T> (parent, dontDestroyOnLoad);
	}
}
