/// <summary>
/// Requests the game hands to the billing platform.
/// </summary>
public class BillingPlatformData
{
	//! 초기화 요청
	public class InitializeData
	{
	}

	//! 구매할 상품
	public class ItemData
	{
		public string itemCode;			// 스토어 상품 ID (StorePayData.itemName)
	}

	//! 구매 요청
	public class PurchaseData
	{
		public ItemData itemData = new ItemData();
	}

	//! 선물하기 구매 요청
	public class PurchaseSendPresentData
	{
		public ItemData itemData = new ItemData();
		public string reciveAcountSeq;		// 받는 사람의 계정 시퀀스
	}

	//! 스토어 변경 요청
	public class ChangeStoreData
	{
		public string storeType;
	}

	//! DraveLio 과금: 게임서버 등록 결과를 함께 보낸다
	public class DraveLio
	{
		public class BillRegistResultData
		{
			public long resCode;
			public long transactionID;
			public long rate;
			public string appID;
			public string appKey;
			public string appName;
			public string privateKey;
			public string notifyURL;
		}

		public class PurchaseData : BillingPlatformData.PurchaseData
		{
			public long transactionID;
			public BillRegistResultData billRegistResultData = new BillRegistResultData();
		}

		public class PurchaseSendPresentData : BillingPlatformData.PurchaseSendPresentData
		{
			public long transactionID;
			public BillRegistResultData billRegistResultData = new BillRegistResultData();
		}
	}
}
