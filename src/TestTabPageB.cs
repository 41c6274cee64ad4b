/*
 * Same as page A: base activate and deactivate handling runs first, then a debug log names page B
 * when logging is on.
 */
using UnityEngine;

public class TestTabPageB : NNTabDialogPage {
	
	public override void OnActive ()
	{
		base.OnActive ();
		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( "OnActive : TabPageB" );	 
	}
	
	public override void OnDeactive ()
	{
		base.OnDeactive ();

		if( Glocalization.instance.spec.isDebugLog )
			Debug.Log( "OnDeactive : TabPageB" );	 
	}
}
