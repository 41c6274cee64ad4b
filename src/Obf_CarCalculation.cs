using UnityEngine;

public class Obf_CarCalculation
{    
    public const float PASSING_SPEED_STAR = 16f;
    public const float PASSING_SPEED_STAR_PERFECT = 18f;    

    /// <summary>
    /// This is the stage clamp used by ChaChaPoint.
    /// </summary>
    protected const int MAX_STAGE = 12;
    protected const int WEIGHT_SCORE_MAX = 1000;

    /// <summary>
    /// There are 20 entries, 500 apart. The lookups clamp their index to this length, so the table
    /// can grow without changing callers.
    /// </summary>
    protected static int[] bomb_score = new int[20] { 500, 1000, 1500, 2000, 2500, 3000, 3500, 4000, 4500, 5000, 5500, 6000, 6500, 7000, 7500, 8000, 8500, 9000, 9500, 10000 };
    protected static int[] bomb_speed_score = new int[20] { 50, 100, 150, 200, 250, 300, 350, 400, 450, 500, 550, 600, 650, 700, 750, 800, 850, 900, 950, 1000 };
    /// <summary>
    /// These are ascending thresholds, 125 apart. Offset i is chosen when the roll is at least
    /// 125*i. Only 9 entries exist, so offsets of 9 or more are never chosen.
    /// </summary>
    protected static int[] arr_WeightScore = new int[9] { 0, 125, 250, 375, 500, 625, 750, 875, 1000 };
    
    /// <summary>
    /// Values are held in IntCrypto wrappers and read through Get, so change the constructor
    /// argument, not the property.
    /// </summary>
    private static IntCrypto crypt_ACCEL_CHANCHA = new IntCrypto(1000);
    private static IntCrypto crypt_RATE_INCREASE_BOMB_PRICE = new IntCrypto(20);

    private static IntCrypto crypt_RATE_INCREASE_PRICE_BOMB_SKILL = new IntCrypto(15);
    private static IntCrypto crypt_UNIT_BOMB_PRICE = new IntCrypto(600000);
    private static IntCrypto crypt_RATE_HYP2 = new IntCrypto(120000);
    private static IntCrypto crypt_ACCEL_CHANCHA_SCORE = new IntCrypto(200000);
    private static IntCrypto crypt_RATE_INCREASE_SPEED_LEVEL = new IntCrypto(5000);
    private static IntCrypto crypt_RATE_NIT = new IntCrypto(750);
    private static IntCrypto crypt_RATE_HYP = new IntCrypto(750);

    /// <summary>
    /// Float values are held the same way in FloatCrypto.
    /// </summary>
    private static FloatCrypto crypt_RATE_ACCEL_CHANCHA = new FloatCrypto(3.8f);
    private static FloatCrypto crypt_RATE_BUMP_BASE_POINT = new FloatCrypto(500);
    private static FloatCrypto crypt_RATE_BLADE_BASE_POINT = new FloatCrypto(750);
    private static FloatCrypto crypt_RATE_JUMP_BASE_POINT = new FloatCrypto(3000);
    private static FloatCrypto crypt_RATE_BUMBER_BASE_POINT = new FloatCrypto(250);
    private static FloatCrypto crypt_RATE_BULL_BASE_POINT = new FloatCrypto(625);
    private static FloatCrypto crypt_RATE_SMASH_SCORE_UP = new FloatCrypto(10);
    private static FloatCrypto crypt_NITRO_BUY_PRICE = new FloatCrypto(20000);

    private static FloatCrypto crypt_RATE_INCREASE_NITRO_PRICE = new FloatCrypto(1100);
    /// <summary>
    /// This caps the per-stage growth in GetNitroScore(int).
    /// </summary>
    private static FloatCrypto crypt_BASE_NITRO_DURATION = new FloatCrypto(2200);

    /// <summary>
    /// It is used as the random range in CheckSpeedGetScore and as the per-gold bonus in
    /// CalcTotalResultScore. Changing it affects both.
    /// </summary>
    private static IntCrypto crypt_WEIGHT_SCORE = new IntCrypto(1000);

    /// <summary>
    /// Points of a jewel per combo step, of a rival beaten and of a boss per level.
    /// </summary>
    private static IntCrypto crypt_RATE_JEWEL_POINT = new IntCrypto(100);
    private static IntCrypto crypt_RATE_RIVAL_POINT = new IntCrypto(5000);
    private static IntCrypto crypt_RATE_BOSS_POINT = new IntCrypto(100000);

    protected static int ACCEL_CHANCHA
    {
        get
        {
            return crypt_ACCEL_CHANCHA.Get();
        }
    }

    protected static int RATE_INCREASE_BOMB_PRICE
    {
        get
        {
            return crypt_RATE_INCREASE_BOMB_PRICE.Get();
        }
    }

    protected static int RATE_INCREASE_PRICE_BOMB_SKILL
    {
        get
        {
            return crypt_RATE_INCREASE_PRICE_BOMB_SKILL.Get();
        }
    }

    protected static int UNIT_BOMB_PRICE
    {
        get
        {
            return crypt_UNIT_BOMB_PRICE.Get();
        }
    }

    protected static int RATE_HYP2
    {
        get
        {
            return crypt_RATE_HYP2.Get();
        }
    }

    protected static int ACCEL_CHANCHA_SCORE
    {
        get
        {
            return crypt_ACCEL_CHANCHA_SCORE.Get();
        }
    }

    protected static int RATE_INCREASE_SPEED_LEVEL
    {
        get
        {
            return crypt_RATE_INCREASE_SPEED_LEVEL.Get();
        }
    }

    protected static int RATE_NIT
    {
        get
        {
            return crypt_RATE_NIT.Get();
        }
    }

    protected static int RATE_HYP
    {
        get
        {
            return crypt_RATE_HYP.Get();
        }
    }

    protected static float RATE_ACCEL_CHANCHA
    {
        get
        {
            return crypt_RATE_ACCEL_CHANCHA.Get();
        }
    }

    protected static float RATE_BUMP_BASE_POINT
    {
        get
        {
            return crypt_RATE_BUMP_BASE_POINT.Get();
        }
    }

    protected static float RATE_BLADE_BASE_POINT
    {
        get
        {
            return crypt_RATE_BLADE_BASE_POINT.Get();
        }
    }

    protected static float RATE_JUMP_BASE_POINT
    {
        get
        {
            return crypt_RATE_JUMP_BASE_POINT.Get();
        }
    }

    protected static float RATE_BUMBER_BASE_POINT
    {
        get
        {
            return crypt_RATE_BUMBER_BASE_POINT.Get();
        }
    }

    protected static float RATE_BULL_BASE_POINT
    {
        get
        {
            return crypt_RATE_BULL_BASE_POINT.Get();
        }
    }

    protected static float RATE_SMASH_SCORE_UP
    {
        get
        {
            return crypt_RATE_SMASH_SCORE_UP.Get();
        }
    }

    protected static float NITRO_BUY_PRICE
    {
        get
        {
            return crypt_NITRO_BUY_PRICE.Get();
        }
    }

    protected static float RATE_INCREASE_NITRO_PRICE
    {
        get
        {
            return crypt_RATE_INCREASE_NITRO_PRICE.Get();
        }
    }

    protected static float BASE_NITRO_DURATION
    {
        get
        {
            return crypt_BASE_NITRO_DURATION.Get();
        }
    }

    protected static int WEIGHT_SCORE
    {
        get
        {
            return crypt_WEIGHT_SCORE.Get();
        }
    }

    protected static int RATE_JEWEL_POINT
    {
        get
        {
            return crypt_RATE_JEWEL_POINT.Get();
        }
    }

    protected static int RATE_RIVAL_POINT
    {
        get
        {
            return crypt_RATE_RIVAL_POINT.Get();
        }
    }

    protected static int RATE_BOSS_POINT
    {
        get
        {
            return crypt_RATE_BOSS_POINT.Get();
        }
    }
}
