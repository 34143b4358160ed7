using UnityEngine;

/// <summary>
/// The player's plane: the mouse turns it, W and S change its speed, A and D roll it, and the left
/// mouse button fires until the gun overheats. Sits on the object named Player, whose child carries
/// the camera.
/// </summary>
public class player_Controls : MonoBehaviour
{
	public float MovingSpeed = 3.0f;
	public float MinSpeed = 1.0f;
	public float MaxSpeed = 6.0f;
	public float Acceleration = 2.0f;
	public float RotationSpeed = 90.0f;
	public float RollSpeed = 90.0f;

	public GameObject Bullet;
	public Transform[] ShootPositions;
	public float ReloadTime = 0.2f;

	// Gun overheat, from 0 (cool) to 1 (hot); each shot adds HeatPerShot.
	public float Peregrev;
	public float HeatPerShot = 0.1f;
	public float CoolingSpeed = 0.25f;

	int _shootPositionIndex = 0;
	float _reloadTimer = 0;
	bool _overheated;
	bool _cameraControl = true;

	Transform _t;
	Transform _camera;
	Vector3 _cameraPosition;
	Quaternion _cameraRotation;

	// Use this for initialization
	void Start () {
		_t = transform;
		// The camera's seat on the plane, to put it back after a cinematic.
		_camera = Camera.main.transform;
		_cameraPosition = _camera.localPosition;
		_cameraRotation = _camera.localRotation;
	}

	// Update is called once per frame
	void Update () {
		// The gun cools all the time; once overheated it fires again only when fully cool.
		Peregrev = Mathf.MoveTowards(Peregrev, 0f, CoolingSpeed * Time.deltaTime);
		if (Peregrev <= 0f)
		{
			_overheated = false;
		}
		if (_reloadTimer > 0f)
		{
			_reloadTimer -= Time.deltaTime;
		}

		if (!_cameraControl || Time.timeScale <= 0f)
		{
			return;
		}
		Screen.lockCursor = true;

		if (Input.GetKey("w"))
		{
			MovingSpeed = Mathf.MoveTowards(MovingSpeed, MaxSpeed, Acceleration * Time.deltaTime);
		}
		if (Input.GetKey("s"))
		{
			MovingSpeed = Mathf.MoveTowards(MovingSpeed, MinSpeed, Acceleration * Time.deltaTime);
		}

		float roll = 0f;
		if (Input.GetKey("a"))
		{
			roll += RollSpeed;
		}
		if (Input.GetKey("d"))
		{
			roll -= RollSpeed;
		}
		// Moving the mouse up lifts the nose; moving it right turns right.
		_t.Rotate(-Input.GetAxis("Mouse Y") * RotationSpeed * Time.deltaTime, Input.GetAxis("Mouse X") * RotationSpeed * Time.deltaTime, roll * Time.deltaTime);

		if (Input.GetMouseButton(0) && !_overheated && _reloadTimer <= 0f && Bullet != null)
		{
			Shoot();
		}
	}

	void FixedUpdate () {
		// Flies forward as npc_default.Move does, MovingSpeed/16 units each physics step.
		_t.position += _t.forward/16 * MovingSpeed;
	}

	void Shoot()
	{
		// The barrels fire in turn.
		Instantiate(Bullet, ShootPositions[_shootPositionIndex].position, _t.rotation);
		_shootPositionIndex = (_shootPositionIndex + 1) % ShootPositions.Length;
		_reloadTimer = ReloadTime;
		Peregrev = Mathf.Clamp(Peregrev + HeatPerShot, 0f, 1f);
		if (Peregrev >= 1f)
		{
			_overheated = true;
		}
	}

	/// <summary>
	/// false hands the camera to a cinematic and ignores input; true puts the camera back at its
	/// seat and gives input back.
	/// </summary>
	public void SetCameraControl(bool _control)
	{
		_cameraControl = _control;
		if (_control)
		{
			_camera.localPosition = _cameraPosition;
			_camera.localRotation = _cameraRotation;
		}
	}
}
