/*
 * Shows one child sprite at a time, stepping from the last sprite toward the first and wrapping
 * around, once every targetTime seconds. Reset hides all sprites and restarts at the last one, and
 * an interval of zero or less disables the component so the cycling stops.
 */
using UnityEngine;

public class ArrowAnim : MonoBehaviour
{
    UISprite[] spriteList;

    int index;
    float delayTime;
    float targetTime;

    private void Awake()
    {
        spriteList = GetComponentsInChildren<UISprite>();
    }

    private void Start()
    {
        Reset(0.2f);
    }

    void Update()
    {
        delayTime += Time.deltaTime;
        if (delayTime >= targetTime)
        {
            spriteList[index].alpha = 0f;
            // Stepping down and then wrapping to Length - 1 shows three sprites in the order 2, 1,
            // 0, 2.
            index--;
            if (index < 0)
            {
                index = spriteList.Length - 1;
            }
            spriteList[index].alpha = 1f;
            delayTime = 0f;
        }
    }

    public void Reset(float target)
    {
        foreach (UISprite sprite in spriteList)
        {
            sprite.alpha = 0f;
        }
        index = spriteList.Length - 1;
        spriteList[index].alpha = 1f;
        targetTime = target;
        enabled = target > 0f;
    }

    public void SetTarget(float target)
    {
        targetTime = target;
        enabled = target > 0f;
    }
}
