/*
 * Holds one package choice, set in the inspector, as a value of eSelectType; Start does nothing.
 */
using UnityEngine;


public class EventPackage : MonoBehaviour {

	public enum eSelectType
	{
		/// <summary>
		/// Numbering starts at 1, so Package15 is 15, GotYaCyclone is 16 and MAX_COUNT_PACKAGE is
		/// 22.
		/// </summary>
		Package1 = 1,
		Package2,
		Package3,
		Package4,
		Package5,
		Package6,
		Package7,
		Package8,
		Package9,
		Package10,
		Package11,
		Package12,
		Package13,
		Package14,
		Package15,
		GotYaCyclone,
		GotYaHurricane,
		GotYaPhoenix,
		GotyaHeavySuricar,
		GotYaSuperEmperor,
		GotYaThunder,
		MAX_COUNT_PACKAGE,
	};
	
	/// <summary>
	/// Defaults to the last member, MAX_COUNT_PACKAGE, not to any package.
	/// </summary>
	public eSelectType selectPackage = eSelectType.MAX_COUNT_PACKAGE;
	
	#region UNITY_FUNCTION
	// Use this for initialization
	void Start () {
	}
	#endregion
}
