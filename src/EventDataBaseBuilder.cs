public class EventDataBaseBuilder
{
    /// <summary>
    /// Each builder writes only its own sub-database, so the order here only matters if those
    /// sub-databases share state.
    /// </summary>
    public static void Build(EventDataBase dataBase)
    {
        _BuildEventCarSaleDataBase(dataBase);
        _BuildEventClassUpDataBase(dataBase);
        _BuildEventTireGiftDataBase(dataBase);
        _BuildEventCarGotyaSaleDataBase(dataBase);
        _BuildEventTradeCarDataBase(dataBase);
        _BuildEventGrandPrixDataBase(dataBase);
        _BuildEventServerControlDataBase(dataBase);
        _BuildEventRivalChaseDataBase(dataBase);
        _BuildEventThanksgivingDayDataBase(dataBase);
    }

    /// <summary>
    /// Car sale stays inactive, yet its two entries are still loaded.
    /// </summary>
    protected static void _BuildEventCarSaleDataBase(EventDataBase dataBase)
    {        
        dataBase.carSaleDataBase.isEventActive = false;

        EventCarSaleData eventCarSaleData = null;

        eventCarSaleData = new EventCarSaleData();
        eventCarSaleData.Init(20, 80, 33);
        dataBase.carSaleDataBase.AddData(eventCarSaleData);

        eventCarSaleData = null;

        eventCarSaleData = new EventCarSaleData();
        eventCarSaleData.Init(22, 80, 33);
        dataBase.carSaleDataBase.AddData(eventCarSaleData);
    }

    protected static void _BuildEventCarGotyaSaleDataBase(EventDataBase dataBase)
    {
        dataBase.carGotyaSaleDataBase.isEventActive = true;
        // Gotya sale is active with the values 15 and 10.
        dataBase.carGotyaSaleDataBase.Set(15, 10);
    }

    protected static void _BuildEventClassUpDataBase(EventDataBase dataBase)
    {
        dataBase.carClassUpDataBase.isEventActive = false;
    }

    protected static void _BuildEventTireGiftDataBase(EventDataBase dataBase)
    {
        // Tire gift sets only the event car ID. Its active flag is left as is.
        dataBase.tireGiftDataBase.eventCarID = 35;
    }

    protected static void _BuildEventTradeCarDataBase(EventDataBase dataBase)
    {
        dataBase.tradeCarDataBase.isEventActive = true;
       
    }
    protected static void _BuildEventGrandPrixDataBase(EventDataBase dataBase)
    {
        dataBase.grandPrixDataBase.isEventActive = true;
        dataBase.grandPrixDataBase.carIndex = 8;
    }

    protected static void _BuildEventServerControlDataBase(EventDataBase dataBase)
    {
       
    }

    /// <summary>
    /// Entries are added with indexes 0 to 4 in ascending order, and each rewardTextID ends in its
    /// index. The prize switches from Gold to Trophy at index 3.
    /// </summary>
    protected static void _BuildEventRivalChaseDataBase(EventDataBase dataBase)
    {
        EventRivalChaseData eventRivalChaseData = null;        

        eventRivalChaseData = new EventRivalChaseData();
        eventRivalChaseData.Init(0, 50, EventRivalChaseDefines.eRivalPrizeType.Gold, 10000);
        eventRivalChaseData.rewardTextID = "EventReward0";
        dataBase.eventRivalChaseDataBase.AddData(eventRivalChaseData);

        eventRivalChaseData = new EventRivalChaseData();
        eventRivalChaseData.Init(1, 100, EventRivalChaseDefines.eRivalPrizeType.Gold, 20000);
        eventRivalChaseData.rewardTextID = "EventReward1";
        dataBase.eventRivalChaseDataBase.AddData(eventRivalChaseData);

        eventRivalChaseData = new EventRivalChaseData();
        eventRivalChaseData.Init(2, 200, EventRivalChaseDefines.eRivalPrizeType.Gold, 30000);
        eventRivalChaseData.rewardTextID = "EventReward2";
        dataBase.eventRivalChaseDataBase.AddData(eventRivalChaseData);

        eventRivalChaseData = new EventRivalChaseData();
        eventRivalChaseData.Init(3, 300, EventRivalChaseDefines.eRivalPrizeType.Trophy, 30);
        eventRivalChaseData.rewardTextID = "EventReward3";
        dataBase.eventRivalChaseDataBase.AddData(eventRivalChaseData);

        eventRivalChaseData = new EventRivalChaseData();
        eventRivalChaseData.Init(4, 500, EventRivalChaseDefines.eRivalPrizeType.Trophy, 50);
        eventRivalChaseData.rewardTextID = "EventReward4";
        dataBase.eventRivalChaseDataBase.AddData(eventRivalChaseData);
    }

    /// <summary>
    /// Same layout as the rival chase table. All five entries are item packages, with counts 1 to 5
    /// and second arguments rising by 100.
    /// </summary>
    protected static void _BuildEventThanksgivingDayDataBase(EventDataBase dataBase)
    {
        EventThanksgivingDayData eventThanksgivingDayData = null;

        eventThanksgivingDayData = new EventThanksgivingDayData();
        eventThanksgivingDayData.Init(0, 100, EventThanksgivingDayDefines.eThanksgivingPrizeType.ItemPackage, 1);
        eventThanksgivingDayData.rewardTextID = "EventReward0";
        dataBase.eventThanksgivingDayDataBase.AddData(eventThanksgivingDayData);

        eventThanksgivingDayData = new EventThanksgivingDayData();
        eventThanksgivingDayData.Init(1, 200, EventThanksgivingDayDefines.eThanksgivingPrizeType.ItemPackage, 2);
        eventThanksgivingDayData.rewardTextID = "EventReward1";
        dataBase.eventThanksgivingDayDataBase.AddData(eventThanksgivingDayData);

        eventThanksgivingDayData = new EventThanksgivingDayData();
        eventThanksgivingDayData.Init(2, 300, EventThanksgivingDayDefines.eThanksgivingPrizeType.ItemPackage, 3);
        eventThanksgivingDayData.rewardTextID = "EventReward2";
        dataBase.eventThanksgivingDayDataBase.AddData(eventThanksgivingDayData);

        eventThanksgivingDayData = new EventThanksgivingDayData();
        eventThanksgivingDayData.Init(3, 400, EventThanksgivingDayDefines.eThanksgivingPrizeType.ItemPackage, 4);
        eventThanksgivingDayData.rewardTextID = "EventReward3";
        dataBase.eventThanksgivingDayDataBase.AddData(eventThanksgivingDayData);

        eventThanksgivingDayData = new EventThanksgivingDayData();
        eventThanksgivingDayData.Init(4, 500, EventThanksgivingDayDefines.eThanksgivingPrizeType.ItemPackage, 5);
        eventThanksgivingDayData.rewardTextID = "EventReward4";
        dataBase.eventThanksgivingDayDataBase.AddData(eventThanksgivingDayData);
    }       
}
