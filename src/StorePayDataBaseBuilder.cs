public class StorePayDataBaseBuilder
{
    public static void Build(StorePayDataBase dataBase)
    {
        // KRW is the default. Only an iOS platform instance switches display to USD.
        dataBase.priceCurrencyType = StorePayDataBase.ePriceCurrency.KRW;

        bool isFo = false;
        if (OSPlatform.instance is OSPlatform_IOS) 
        {
            isFo = true;
            dataBase.priceCurrencyType = StorePayDataBase.ePriceCurrency.USD;
        }

        StorePayData storePayData = null;

        storePayData = new StorePayData();
        // Each product carries both a KRW and a USD price, whichever currency is shown.
        storePayData.Init(StorePayDataBase.eItemCode.ShopItem_1, "chacha_002", 35);
        storePayData.AddPriceData(StorePayDataBase.ePriceCurrency.KRW, 2990.0f);
        storePayData.AddPriceData(StorePayDataBase.ePriceCurrency.USD, 2.99f);
        dataBase.AddData(storePayData);

        storePayData = new StorePayData();
        storePayData.Init(StorePayDataBase.eItemCode.ShopItem_2, "chacha_003", 60); 
        storePayData.AddPriceData(StorePayDataBase.ePriceCurrency.KRW, 4990.0f);
        storePayData.AddPriceData(StorePayDataBase.ePriceCurrency.USD, 4.99f);
        dataBase.AddData(storePayData);

        storePayData = new StorePayData();
        // Only ShopItem_3 uses a different product ID on iOS. Its amount and prices are the same
        // on both.
        if( isFo )
        {
            storePayData.Init(StorePayDataBase.eItemCode.ShopItem_3, "chachacha_004", 130); 
        } else
        {
            storePayData.Init(StorePayDataBase.eItemCode.ShopItem_3, "chacha_004", 130);
        }
        storePayData.AddPriceData(StorePayDataBase.ePriceCurrency.KRW, 9990.0f);
        storePayData.AddPriceData(StorePayDataBase.ePriceCurrency.USD, 9.99f);
        dataBase.AddData(storePayData);

        storePayData = new StorePayData();
        storePayData.Init(StorePayDataBase.eItemCode.ShopItem_4, "chacha_007", 200);
        storePayData.AddPriceData(StorePayDataBase.ePriceCurrency.KRW, 14990.0f);
        storePayData.AddPriceData(StorePayDataBase.ePriceCurrency.USD, 14.99f);
        dataBase.AddData(storePayData);


        storePayData = new StorePayData();
        storePayData.Init(StorePayDataBase.eItemCode.ShopItem_5, "chacha_005", 420);
        storePayData.AddPriceData(StorePayDataBase.ePriceCurrency.KRW, 29990.0f);
        storePayData.AddPriceData(StorePayDataBase.ePriceCurrency.USD, 29.99f);
        dataBase.AddData(storePayData);

        storePayData = new StorePayData();
        storePayData.Init(StorePayDataBase.eItemCode.ShopItem_6, "chacha_006", 750);
        storePayData.AddPriceData(StorePayDataBase.ePriceCurrency.KRW, 49990.0f);
        storePayData.AddPriceData(StorePayDataBase.ePriceCurrency.USD, 49.99f);
        dataBase.AddData(storePayData);

        storePayData = new StorePayData();
        // The two event products reuse the price points of other items but grant different
        // amounts.
        storePayData.Init(StorePayDataBase.eItemCode.Event_BuyUserRebuy, "chacha_009", 170);
        storePayData.AddPriceData(StorePayDataBase.ePriceCurrency.KRW, 9900.0f);
        storePayData.AddPriceData(StorePayDataBase.ePriceCurrency.USD, 9.9f);
        dataBase.AddData(storePayData);

        storePayData = new StorePayData();
        storePayData.Init(StorePayDataBase.eItemCode.Event_NoneBuyUser, "chacha_008", 60);
        storePayData.AddPriceData(StorePayDataBase.ePriceCurrency.KRW, 2990.0f);
        storePayData.AddPriceData(StorePayDataBase.ePriceCurrency.USD, 2.99f);
        dataBase.AddData(storePayData);
    }
}
