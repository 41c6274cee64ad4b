namespace GameUIModule.TitleScene
{
	/// <summary>
	/// Title 씬 ( 로그인, 시작)
	/// </summary>	
	public class Title : Generic_Title
	{
	
	}
}
