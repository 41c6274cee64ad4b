/*
 * Forwards pause and continue presses to the player's object by message name. The sender argument
 * is ignored. On a guest login, pausing first deactivates every hiddenButton entry.
 */
using UnityEngine;

public class PauseMenu : MonoBehaviour {
	public GameObject[] hiddenButton;
	
	void OnPressedPauseButton( GameObject sender )
	{
		if( CRSystem.instance.isGuestLogin )
		{
			if( Glocalization.instance.spec.isDebugLog ) 
			{
				Debug.Log( "Iphone Geust Mode " );
			} 
			for( int i = 0; i < hiddenButton.Length; i++ )
			{
				NGUITools.SetActive( hiddenButton[i], false );
			}
		}
		else
		{
			if( Glocalization.instance.spec.isDebugLog ) 
			{
				Debug.Log( "Iphone Not Geust Mode" );
			} 
		}

		Player.instance.gameObject.SendMessage( "PressedPauseButton" );
	}
	
	void OnPressedContinuePlayButton( GameObject sender )
	{
		Player.instance.gameObject.SendMessage( "PressedContinuePlayButton" );
	}	
}
