/*
 * Clicking New Game on the main menu loads scene 1 with a Player object.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void PlayLoadsTheFlight()
	{
		Play.Open(0);
		Host.Run(1);
		GameObject.Find("NewGame").SendMessage("OnMouseDown");
		Host.Run(1);
		Assert.Equal(1, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("Player"));
	}
}
