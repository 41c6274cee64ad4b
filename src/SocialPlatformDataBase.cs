/// <summary>
/// What the social platform has told the game: the signed-in user and the friend lists. The
/// platform's answers fill it; the game reads it.
/// </summary>
public class SocialPlatformDataBase
{
	protected static SocialPlatformDataBase ms_Instance = null;

	public static SocialPlatformDataBase instance
	{
		get
		{
			if(ms_Instance == null)
			{
				ms_Instance = new SocialPlatformDataBase();
			}

			return ms_Instance;
		}
	}

	protected SocialPlatformData.SocialPlatformUserData m_UserData = new SocialPlatformData.SocialPlatformUserData();
	protected SocialPlatformData.SocialPlatformFriendDataList m_FriendDataList = new SocialPlatformData.SocialPlatformFriendDataList();

	public SocialPlatformData.SocialPlatformUserData userData
	{
		get { return m_UserData; }
	}

	public SocialPlatformData.SocialPlatformFriendDataList friendDataList
	{
		get { return m_FriendDataList; }
	}

	public void Reset()
	{
		m_UserData.Reset();
		m_FriendDataList.Reset();
	}
}
