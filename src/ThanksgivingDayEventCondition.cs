using UnityEngine;

/// <summary>
/// Marks the holiday event's condition prefab; EventCondition finds it there beside itself and
/// hands it out.
/// </summary>
public class ThanksgivingDayEventCondition : MonoBehaviour
{
}
