/*
 * Checks two game rules in freshly opened scenes: which objects count as friends, and where
 * improved GUI textures land when their size and position are expressions over a 1024 by 768
 * screen.
 */
using Game;
using UnityEngine;
using Xunit;

public class BuildTests
{
	static GameObject Plane(Teams team)
	{
		GameObject plane = new GameObject("Plane");
		plane.AddComponent<object_Parameters>().ObjectTeam = team;
		return plane;
	}

	[Fact]
	public void FriendRule()
	{
		Play.Open(1);
		game_Parameters rules = Play.Get<game_Parameters>("Main Camera");
		GameObject rebel = Plane(Teams.Rebels), otherRebel = Plane(Teams.Rebels), enemy = Plane(Teams.StarAlliance);
		GameObject target = Plane(Teams.StarAlliance);
		// The StaticObject tag makes this target a friend of the rebel even though their teams
		// differ.
		target.tag = "StaticObject";

		Assert.True(rules.HaveInFriends(rebel, otherRebel));
		Assert.False(rules.HaveInFriends(rebel, enemy));
		Assert.True(rules.HaveInFriends(rebel, target));
		Assert.True(rules.HaveInFriends(enemy, enemy));
		// Once GameTeams is cut to its first entry, two Star Alliance planes stop being friends,
		// so the answer depends on that list.
		rules.GameTeams = new[] { rules.GameTeams[0] };
		Assert.False(rules.HaveInFriends(enemy, Plane(Teams.StarAlliance)));
	}

	[Fact]
	public void ImprovedGuiPlacedFromExpressions()
	{
		Play.Open(1);
		Host.Run(1);
		GUITexture radar = Play.Get<GUITexture>("Radar");
		// The radar sits 10 pixels from the right and 50 from the bottom: x = 1024 - 128 - 10 =
		// 886 and y = 768 - 128 - 50 = 590.
		Assert.Equal(new Rect(1024 - 128 - 10, 768 - 128 - 50, 128, 128), radar.pixelInset);
		Assert.Equal(1f, radar.transform.position.z);

		gui_Improved third = new GameObject("Third").AddComponent<gui_Improved>();
		third.gameObject.AddComponent<GUITexture>();
		third.TextureWidth = third.TextureHeight = "Screen.height / 5";
		third.ObjectCoordinates = new GUICoordinates { x = "Screen.width / 3", y = "0", z = "1" };
		Host.Run(1);
		// The expressions are evaluated and then truncated: 1024 / 3 = 341.33 gives x 341, and 768
		// / 5 = 153.6 gives 153 for both sides.
		Assert.Equal(new Rect(341, 0, 153, 153), third.GetComponent<GUITexture>().pixelInset);
	}
}
