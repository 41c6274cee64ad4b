/*
 * Value type pairing a theme name with its loop count.
 */
using UnityEngine;

public struct ThemeInfo
{
    public string name;
    public int loopCount;
}
