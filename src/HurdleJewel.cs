/*
 * Scrolls a pooled jewel toward the player and spins its model. A hit hides its children and plays
 * the sound and a reused particle effect. The object deactivates only once both the sound and the
 * effect have finished. If a jewel passes behind the player while the player's last successful
 * group key differs from its own, the jewel combo breaks.
 */
using UnityEngine;

public class HurdleJewel : Item
{

    bool isGetOk = false;
    public string groupKey;
    private GameObject getEffect;

    public override void Init(int line,int pos,int height)
    {
        base.Init(line, 0, 0);

        Vector3 v = base.transform.localPosition;
        v.z = pos;
        v.y = ((float)height * 1.75f);

        base.transform.localPosition = v;

		isGetOk = false;
    }

    public void Init(int line, int pos, int height,string key)
    {
        Init(line, pos, height);
        // The key is set after the base Init, so every lane of a hurdle entry shares one combo
        // group.
        groupKey = key;
    }

    void Update()
    {
        if (Player.instance.isPause || Player.instance.isTutorial)
        {
            return;
        }

        float dt = Time.deltaTime;

        baseData.transform.Rotate(Vector3.up, dt * 360);

        if (mTrans.localPosition.z < -5f)
        {
            // The miss counts only when the player's last successful group key differs from this
            // jewel's, so jewels sharing that key pass without calling FailJewelCombo.
            if (Player.instance.jewelLastSuccessGroupKey.Equals(groupKey) == false )
            {

                Player.instance.FailJewelCombo();
            }

            NGUITools.SetActive(this.gameObject, false);
            isDestroy = true;

            Car.carList.Remove(this);
            return;
        }

        if (isGetOk)
        {
            // 획득하여 재질판정 없음
            if ((getEffect == null || getEffect.GetComponent<ParticleSystem>().IsAlive() == false)
                && crashSound.isPlaying == false)
            {
                // Children are shown again before deactivating so the pooled object is visible the
                // next time it is spawned.
                NGUITools.SetActiveChildren(this.gameObject, true);

                NGUITools.SetActive(this.gameObject, false);
                isDestroy = true;

                Car.carList.Remove(this);
                return;
            }
        }

        // A collected jewel stops scrolling while its effect and sound finish.
        if (isGetOk)
            return;
        
        if (isSelfMove) 
        {
			Player player = Player.instance;

			Vector3 pos = mTrans.localPosition;
			pos.z -= player.moveLength;
			mTrans.localPosition = pos;
        }
    }

    public override void ClashProc(Car dest, float destSpeed, Car.eClashState _state)
    {
        NGUITools.SetActiveChildren(this.gameObject, false);

        crashSound.Play();

        // The effect is created on the first hit only and kept as a child, so later reuses of this
        // pooled jewel replay the same instance.
        if (getEffectPrefab != null && getEffect == null)
        {
            getEffect = GameObject.Instantiate(getEffectPrefab) as GameObject;
            GOStatic.SetParent(getEffect, this.gameObject);
        }
        if (getEffect)
        {
            NGUITools.SetActive(getEffect, true);
            getEffect.GetComponent<ParticleSystem>().Play();
        }

        isGetOk = true;
        isDestroy = true;

        Car.carList.Remove(this);
    }
}
