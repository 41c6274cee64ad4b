namespace System.NClt.Mvc
{
	/// <summary>
	/// A command that carries out one request when executed.
	/// </summary>
	public interface ICommand
	{
		void Execute();
	}
}
