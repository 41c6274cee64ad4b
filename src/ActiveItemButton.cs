/*
 * Enables an item button only while the player holds at least one item of its code, and each frame
 * tints the other child widgets to the colour of the button's tween-target sprite. Awake caches
 * the children, Start disables the button, and Update polls the item count and copies the colour.
 */
using UnityEngine;

/// <summary>
/// @brief 맵에서 사용하는 아이템 선택아이콘.
/// </summary>
public class ActiveItemButton : MonoBehaviour
{
    protected UIButton button;
    protected UIWidget[] widgetList;
    protected UISprite mainSprite;
    public CRSystem.eItemCode type;

    protected virtual void Awake()
    {
        button = GetComponentInChildren<UIButton>();
        widgetList = GetComponentsInChildren<UIWidget>();
        mainSprite = button.tweenTarget.GetComponent<UISprite>();
    }

    protected virtual void Start()
    {
        button.isEnabled = false;
    }

    protected virtual void Update()
    {
        // A missing count source counts as zero items, so the button stays disabled.
        int count = CRSystem.instance.currentItemCount != null ? CRSystem.instance.currentItemCount.GetItemCount(type) : 0;
        if (!button.isEnabled && count > 0)
        {
            button.isEnabled = true;
        }
        else if (button.isEnabled && count == 0)
        {
            button.isEnabled = false;
        }
        foreach (UIWidget widget in widgetList)
        {
            if (button.tweenTarget == widget.gameObject)
            {
                continue;
            }
            widget.color = mainSprite.color;
        }
    }

    protected virtual void OnPressed(GameObject sender)
    {
    }
}
