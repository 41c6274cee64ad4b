/*
 * Reuses rank reply parsing and logs one extra header line first.
 */
using UnityEngine;

public class HTTP_PrevRank : HTTP_GetRank
{
	public override void PrintData()
	{
		if( Glocalization.instance.spec.isDebugLog )
		{
			Debug.Log( "HTTP_PrevRank ReciveInfo" );
		}

		base.PrintData();
	}
}
