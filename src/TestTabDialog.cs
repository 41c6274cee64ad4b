/*
 * A two-tab test dialog: checking button A or B activates that tab's page index, and unchecking
 * does nothing.
 */
using UnityEngine;

public class TestTabDialog : NNTabDialog {

	protected enum eTabType
	{
		A = 0,
		B,

		MaxCount
	}

	void OnClickTabButtonA(bool isCheck) 
	{ 
		if( isCheck == true ) 
			SetActiveTab( (int)TestTabDialog.eTabType.A );
	}
	
	void OnClickTabButtonB(bool isCheck) 
	{ 
		if( isCheck == true ) 
			SetActiveTab( (int)TestTabDialog.eTabType.B );
	}
}
