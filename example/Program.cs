// The program's start: dotnet run --project example. Loads the Title scene and runs frames at about
// 30 a second; reads one command a line from standard input (see Host.Execute), and quits on "quit"
// or at the end of the input.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

static class Program
{
	static void Main()
	{
		BlockingCollection<string> lines = new BlockingCollection<string>();
		Thread reader = new Thread(() =>
		{
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				lines.Add(line);
			}
			lines.Add("quit");
		});
		reader.IsBackground = true;
		reader.Start();

		Host.Start();
		while (!EngineHost.QuitRequested)
		{
			if (lines.TryTake(out string command))
			{
				Console.Write(Host.Execute(command));
			}
			else
			{
				EngineHost.Run(1f / EngineHost.FramesPerSecond);
			}
		}
	}
}
