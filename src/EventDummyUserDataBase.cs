/*
 * Turns a received dummy-user packet into a list of ranking entries, each holding three RankData
 * records built from the same packet fields.
 */
using System.Collections.Generic;
using UnityEngine;
using static CRSystem;

public class EventDummyUserData
{
	/// <summary>
	/// The drive record gets the packet values and fixed flags: not the local user, no presents,
	/// messages blocked. The hurdle and total records are then filled from it by CloneSelf.
	/// </summary>
	public void Init(int carIndex, string userName, int score, string imageUrl)
	{
		m_DriveData = new CRSystem.RankData();
		m_DriveData.userId = "0";
		m_DriveData.carNo = carIndex;

		m_DriveData.accountSeq = 0;
		m_DriveData.canPresent = false;
		m_DriveData.messagageBlock = true;
		m_DriveData.isMe = false;
		m_DriveData.score = score;
		m_DriveData.nickname = userName;
		m_DriveData.imageUrl = imageUrl;
		m_DriveData.isDormancy = false;
		
		m_HurdleData = new CRSystem.RankData();
		m_HurdleData.CloneSelf(m_DriveData); 
		// Zeroed after the CloneSelf call, so whatever that call wrote to score is replaced; the
		// total record keeps the drive score.
		m_HurdleData.score = 0;

		m_TotalData = new CRSystem.RankData();
		m_TotalData.CloneSelf(m_DriveData);
	}

	public CRSystem.RankData driveData
	{
		get{return m_DriveData;}
	}

	public CRSystem.RankData hurdleData
	{
		get{return m_HurdleData;}
	}

	public CRSystem.RankData totalData
	{
		get{return m_TotalData;}
	}

	protected CRSystem.RankData m_DriveData;
	protected CRSystem.RankData m_HurdleData;
	protected CRSystem.RankData m_TotalData;
}

public class EventDummyUserDataBase : EventDataBaseBase
{
	/// <summary>
	/// A null list leaves the store unchanged. Entries are appended and never cleared, so two calls
	/// with a three-user packet leave six entries. The activity flag is not touched.
	/// </summary>
	public void Build(NetRecive.DummyUserList dummyUserListPacket)
	{
		if(dummyUserListPacket.dummyUserList == null)
		{
			return;
		}

		for (int i = 0; i < dummyUserListPacket.dummyUserList.Length; ++i)
		{
			int carIndex = dummyUserListPacket.getCarNo(i);
			string userName = dummyUserListPacket.getCarName(i);
			int score = dummyUserListPacket.getScore(i);
			string imageUrl = dummyUserListPacket.getPictureUrl(i);


			EventDummyUserData eventDummyUserData = new EventDummyUserData();
			eventDummyUserData.Init(carIndex, userName, score, imageUrl);

			m_DataContainer.Add(eventDummyUserData);
		}

	}

	public List<EventDummyUserData> GetContainer()
	{
		return m_DataContainer;
	}

	protected List<EventDummyUserData> m_DataContainer =new List<EventDummyUserData>();

}
