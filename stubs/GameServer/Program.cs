// Stand-in for the game's server: the console program. dotnet run --project stubs/GameServer [port]
// It starts with the state its settings file, settings.json beside it, gives (Settings.cs).
using System;
using System.Threading;

static class Program
{
	static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
		string resources = args.Length > 1 ? args[1] : null;
		using (GameServer server = GameServer.Start(port, resources))
		{
			server.LoadSettings(System.IO.Path.Combine(AppContext.BaseDirectory, "settings.json"));
			Console.WriteLine("Game server stand-in at " + server.baseUrl + ", data from " + server.resourcesPath + " (Ctrl+C stops it)");
			ManualResetEvent stop = new ManualResetEvent(false);
			Console.CancelKeyPress += (sender, e) =>
			{
				e.Cancel = true;
				stop.Set();
			};
			stop.WaitOne();
		}
	}
}
