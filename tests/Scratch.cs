using System;
using System.Linq;
using Game;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class Scratch
{
	readonly ITestOutputHelper o;
	public Scratch(ITestOutputHelper o) { this.o = o; }
	[Fact]
	public void Watch()
	{
		Play.Open(4);
		for (int i = 0; i < 30; i++)
		{
			Host.Run(100);
			var p = GameObject.Find("Player");
			o.WriteLine($"{i}: player {p?.transform.position} hp {p?.GetComponent<object_Parameters>().ObjectHealth} | " + string.Join(" ; ", GameObject.FindGameObjectsWithTag("Enemy").Select(e => $"{e.transform.position} fwd {e.transform.forward} {e.GetComponent<npc_default>().Task} T={e.GetComponent<npc_default>().Target?.name} hp {e.GetComponent<object_Parameters>().ObjectHealth}")));
			o.WriteLine("bullets " + Host.Active().Count(g => g.tag == "Bullet") + " errors " + Host.Errors.Count + " " + string.Join(",", Host.Errors.Select(e => e.Message).Distinct()));
		}
	}
}
