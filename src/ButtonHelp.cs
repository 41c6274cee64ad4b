using UnityEngine;

/// <summary>
/// Marks a button the tutorial points at.
/// </summary>
public class ButtonHelp : MonoBehaviour
{
}
