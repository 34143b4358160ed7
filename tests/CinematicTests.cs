/*
 * Drives the scene 1 intro with the wave spawner off and steps the engine to check three things:
 * where the camera is, when the player gets speed control, and when the GUI_Strokes and dialogue
 * overlays appear and go. Both tests start from Intro, which must run before any step.
 */
using Game;
using UnityEngine;
using Xunit;

public class CinematicTests
{
	static game_CinematicSystem Intro()
	{
		Play.Open(1);
		Play.Get<SpawnManager>("SpawnManager").enabled = false;
		return Play.Get<game_CinematicSystem>("Main Camera");
	}

	[Fact]
	public void IntroCinematic()
	{
		game_CinematicSystem cinematic = Intro();
		Transform camera = cinematic.transform, player = camera.parent;
		player_Controls controls = player.GetComponent<player_Controls>();
		Vector3 seat = camera.localPosition, firstStart = cinematic.CinematicScenes[0].CameraWays[0].StartPosition, secondStart = cinematic.CinematicScenes[0].CameraWays[1].StartPosition;
		Host.Run(1);
		Assert.True(GameObject.Find("GUI_Strokes") != null);
		Assert.Equal(firstStart + new Vector3(0, 0, 0.1f), camera.position);
		float facing = Vector3.Dot(camera.forward, (player.position - camera.position).normalized);
		// Holding W during the cinematic leaves the speed at 3, while the camera swings round to
		// face the player.
		Host.Run(50, new[] { "w" });
		Assert.Equal(3f, controls.MovingSpeed);
		Assert.True(Vector3.Dot(camera.forward, (player.position - camera.position).normalized) > facing + 0.5f);

		Host.Run(59);
		Assert.True((camera.position - secondStart).magnitude < 5f);
		Host.Run(100);
		// By step 210 the camera is back in its seat, and W then works: 10 steps take the speed
		// from 3 to 3.4, which is 0.04 per step.
		Assert.Equal(seat, camera.localPosition);
		Host.Run(10, new[] { "w" });
		Assert.Equal(3.4f, controls.MovingSpeed, 3);
		Host.Run(60);
		Assert.True(GameObject.Find("GUI_Strokes") != null);
		// GUI_Strokes stays after the camera path ends and is removed between steps 280 and 305.
		Host.Run(25);
		Assert.Null(GameObject.Find("GUI_Strokes"));
	}

	[Fact]
	public void IntroDialogue()
	{
		Intro();
		AudioSource voice = Play.Get<AudioSource>("Main Camera");
		Host.Run(25);
		Assert.Null(GameObject.Find("GUI_Dialogue"));
		// The first line appears between steps 26 and 28, with its name, avatar, text and Line1
		// voice all at once.
		Host.Run(3);
		Assert.Equal("Commander", Play.Get<GUIText>("Dialogue_Name").text);
		Assert.Equal("Commander", Play.Get<GUITexture>("Dialogue_Avatar").texture.name);
		Assert.Equal("Pilot, the Star Alliance is closing in \non our base. Take off and hold the field!", Play.Get<GUIText>("Dialogue_Text").text);
		Assert.Equal("Line1", voice.clip.name);
		Assert.True(voice.isPlaying);
		Host.Run(92);
		Assert.Equal("Commander", Play.Get<GUIText>("Dialogue_Name").text);
		Host.Run(15);
		Assert.Equal("Right behind you.", Play.Get<GUIText>("Dialogue_Text").text);
		Assert.Equal("Line2", voice.clip.name);
		Host.Run(35);
		Assert.True(GameObject.Find("GUI_Dialogue") != null);
		Host.Run(20);
		Assert.Null(GameObject.Find("GUI_Dialogue"));

		// A GetDialogue message shows a line on the next step, and the trailing space is trimmed
		// from the shown text.
		voice.SendMessage("GetDialogue", new DialogueInfo { TellerName = "Wingman", TellerWords = "Two bandits on my tail, coming round now ", TellerVoice = new AudioClip { length = 1f } });
		Host.Run(1);
		Assert.Equal("Two bandits on my tail, coming round now", Play.Get<GUIText>("Dialogue_Text").text);
	}
}
