/*
 * Scrolls a pooled oil spot toward the player by the player's per-frame travel and deactivates it
 * once it is 5 units behind. A hit plays the crash sound and a new particle effect and takes it
 * off Car.carList.
 */
using UnityEngine;

public class HurdleOilSpot : Item 
{
    public override void Init(int line, int pos, int height)
    {
        base.Init(line, 0, 0);

        Vector3 v = base.transform.localPosition;
        v.z = pos;
        v.y = ((float)height * 1.75f);

        base.transform.localPosition = v;
    }

    void Update()
    {   
        if (Player.instance.isPause || Player.instance.isTutorial)
        {
            return;
        }

        if (mTrans.localPosition.z < -5f)
        {
            NGUITools.SetActive(this.gameObject, false);
            isDestroy = true;

            Car.carList.Remove(this);
            return;
        }

        Player player = Player.instance;

		Vector3 pos = mTrans.localPosition;
		pos.z -= player.moveLength;
		mTrans.localPosition = pos;
    }

    public override void ClashProc(Car dest, float destSpeed, Car.eClashState _state)
    {
        crashSound.Play();

        if (getEffectPrefab != null)
        {
            GameObject effect = GameObject.Instantiate(getEffectPrefab) as GameObject;
            GOStatic.SetParent(effect, this.gameObject);
            effect.GetComponent<ParticleSystem>().Play();
        }

        // The spot stays active and keeps scrolling after a hit; only passing z -5 returns it to
        // the pool.
        isDestroy = true;

        Car.carList.Remove(this);
    }
}
