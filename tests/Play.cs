using System;
using UnityEngine;
using Xunit;

// The engine's state is global, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Opens the example's scenes afresh, as the start does, for the tests to drive.</summary>
static class Play
{
	public static void Open(int scene, string player = null)
	{
		Environment.SetEnvironmentVariable("IDNET_USER", player);
		Scenes.Install();
		Host.Reset();
		Idnet.I.Reset();
		Host.Load(scene);
	}

	public static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
}
