/*
 * Plays scripted camera scenes on the camera this component sits on, taking the camera's parent to
 * be the player. Start pulls the first queued CinematicScene, hands its dialogue lines to other
 * components on the same object and shows the "GUI_Strokes" overlay. LateUpdate then counts the
 * scene down while walking its CameraWays in order. While a way is active, the parent's
 * player_Controls loses camera control; it gets it back once the ways run out or the scene timer
 * ends.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game
{
	public class game_CinematicSystem : MonoBehaviour
	{
		public CinematicScene CurrentCinematicScene;
		public CameraWay CurrentCameraWay;
		public List<CinematicScene> CinematicScenes = new List<CinematicScene>();
		Camera _camera;
		Transform _cameraTransform;
		GameObject _strokes;
		Transform _player;
	
		void Start()
		{
			_camera = GetComponent<Camera>();
			_cameraTransform = transform;
			_player = _cameraTransform.parent;
			_strokes = GameObject.Find("GUI_Strokes");
			_strokes.SetActive(false);
			// The inspector-assigned scene is disabled first so that, with an empty queue, nothing
			// plays; LaunchNextCinematic then replaces it with a queued scene whose Enabled is
			// still true.
			CurrentCinematicScene.Enabled = false;
			LaunchNextCinematic();
		}
	
		void LateUpdate()
		{
			SupportCurrentCinematic();
		}

		void SupportCurrentCinematic()
		{
			if (CurrentCinematicScene.Enabled)
			{
				// The scene timer runs apart from its camera ways: with the defaults (Length 5,
				// two ways of 2 s each), the camera moves for about 4 s, control returns, and the
				// overlay hides at 5 s.
				CurrentCinematicScene.Length -= Time.deltaTime;
				MoveCinematicCamera();
				if (CurrentCinematicScene.Length <= 0f) EndCinematic();
			}
		}
		void EndCinematic()
		{
			CurrentCinematicScene.Enabled = false;
			_strokes.SetActive(false);
			ChangeCameraState(true);
		}

		void MoveCinematicCamera()
		{
			if (CurrentCinematicScene.CameraWays.Count > 0)
			{
				ChangeCameraState(false);
				// Ways play first-in first-out; a spent way is removed on the following frame, so
				// that frame moves nothing.
				CurrentCameraWay = CurrentCinematicScene.CameraWays[0];
				if (CurrentCameraWay.Length <= 0)
				{
					CurrentCinematicScene.CameraWays.RemoveAt(0);
				}
				else
				{
					if (CurrentCameraWay.StartPosition != Vector3.zero)
					{
						// Applied once: zeroing it marks it used, so a way cannot jump the camera
						// to exactly the world origin.
						_cameraTransform.position = CurrentCameraWay.StartPosition;
						CurrentCameraWay.StartPosition = Vector3.zero;
					}
					if (CurrentCameraWay.LookTarget != null) 
					{
						// RotationSpeed is degrees per second, so the default 0.2 turns the camera
						// only 0.2 degrees each second toward the target.
						_cameraTransform.rotation = Quaternion.RotateTowards(_cameraTransform.rotation,
						                                                     Quaternion.LookRotation(CurrentCameraWay.LookTarget.position -
						                                                                             _cameraTransform.position), Time.deltaTime * CurrentCameraWay.RotationSpeed);

					}
					if (CurrentCameraWay.MovingIsLocal)
					{
						// MovingSpeed is an offset per frame, not per second, so the same way
						// moves farther at higher frame rates.
						_cameraTransform.position += (_cameraTransform.right * CurrentCameraWay.MovingSpeed.x + _cameraTransform.up * CurrentCameraWay.MovingSpeed.y + _cameraTransform.forward * CurrentCameraWay.MovingSpeed.z);

					}
					else
					{
						_cameraTransform.position += CurrentCameraWay.MovingSpeed;
					}
					CurrentCameraWay.Length -= Time.deltaTime;
				}
			}
			else
			{
				ChangeCameraState(true);
			}
		}

		void ChangeCameraState(bool _getControlBack)
		{
			_player.GetComponent<player_Controls>().SetCameraControl(_getControlBack);
		}

		void LaunchNextCinematic()
		{
			if (CinematicScenes.Count > 0)
			{
				CurrentCinematicScene = CinematicScenes[0];
				foreach(DialogueInfo di in CurrentCinematicScene.Dialogues)
				{
					// SendMessage reaches GetDialogue on every component of this GameObject, so
					// the dialogue queue fills in the scene's order.
					SendMessage("GetDialogue", di);
				}
				_strokes.SetActive(true);
				CinematicScenes.RemoveAt(0);
			}
		}
	}
	
	[System.Serializable]
	public class CinematicScene
	{
		public DialogueInfo[] Dialogues;
		public float Length = 5f;
		public List<CameraWay> CameraWays = new List<CameraWay>();
		public bool Enabled = true;
	}

	[System.Serializable]
	public class CameraWay
	{
		public Transform LookTarget;
		public bool MovingIsLocal;
		public float Length = 2f;
		public Vector3 StartPosition = Vector3.zero;
		public Vector3 MovingSpeed = Vector3.zero;
		public float RotationSpeed = 0.2f;
	}
}
