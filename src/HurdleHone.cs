/*
 * Scrolls a pooled cone item toward the player each frame. After a hit it throws the item up and
 * sideways while spinning until it leaves range, then deactivates it back into its pool. Init
 * resets its position and explosion state for reuse.
 */
using UnityEngine;

public class HurdleHone : Item
{

    bool isExplosion = false;
    int explosionFlag = 0;

    public override void Init(int line, int pos, int height)
    {
        // The base Init receives 0 for position and height, and z and y are set here instead; each
        // height step is 1.75 units, so height 2 gives y 3.5.
        base.Init(line, 0, 0);

        Vector3 v = base.transform.localPosition;
        v.z = pos;
        v.y = ((float)height * 1.75f);

        base.transform.localPosition = v;

        // 터짐 판정
        isExplosion = false;
        explosionFlag = 0;

        // The rotation is reset because an earlier explosion leaves the pooled object spun.
        mTrans.localRotation = Quaternion.identity;
    }

    void Update()
    {
        if (Player.instance.isPause || Player.instance.isTutorial)
        {
            return;
        }

        Player player = Player.instance;
        float nowSpeed = player.speed;
        float dt = Time.deltaTime;

        Vector3 pos = mTrans.localPosition;
        // Falling behind the player (z below -5) and flying above 8 after a hit both deactivate
        // the object and take it off Car.carList.
        if (pos.z < -5f || pos.y > 8f)
        {
            NGUITools.SetActive(this.gameObject, false);
            isDestroy = true;

            Car.carList.Remove(this);
            return;
        }

        if (isExplosion)
        {
            // Example: at speed 100 it rises 6 units a second and drifts 2 sideways, so from y 0
            // it passes 8 after about 1.3 seconds.
            pos.y += Time.deltaTime * (nowSpeed * 0.06f);

            if (explosionFlag == 1)
            {
                pos.x += dt * (nowSpeed * 0.02f);
                mTrans.Rotate(new Vector3(dt * 360, 0, dt * -360 * (nowSpeed * 0.005f)));
            }
            else
            {
                pos.x -= dt * (nowSpeed * 0.02f);
                mTrans.Rotate(new Vector3(dt * 360, 0, dt * 360 * (nowSpeed * 0.005f)));
            }

            // 속도 비례 전진
            pos.z -= Car.CalcSpeedToLength(Car.defaultSpeed);

            mTrans.localPosition = pos;
        }
        
        // After a hit the normal scroll is skipped, since the explosion branch has already moved
        // the object.
        if (isDestroy == true)
        {
            return;
        }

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

        // Destroyed
        isDestroy = true;
        Car.carList.Remove(this);

        isExplosion = true;
        // Picks the drift direction 50/50: 1 drifts toward +x, 2 toward -x.
        explosionFlag =  CustomRandom.Range(0, 100) < 50 ? 1 : 2;
    }
}
