using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game runs on one engine loop, so the tests share it one at a time.
[CollectionDefinition("engine", DisableParallelization = true)]
public class EngineCollection
{
}

public abstract class EngineTest : IDisposable
{
	protected EngineTest()
	{
		EngineHost.Reset();
		EngineHost.DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	}

	public virtual void Dispose()
	{
		EngineHost.Reset();
	}
}
