using UnityEngine;

/// <summary>The time-attack lap time panel; the race keeps it hidden.</summary>
public class TimeAttackSectionRapTime : MonoBehaviour
{
}
