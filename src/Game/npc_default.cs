/*
 * Drives a computer-controlled plane each physics step: it flies forward, swerves for a few
 * seconds when something is close ahead, turns toward an enemy or a waypoint, and fires when the
 * enemy is straight ahead. FixedUpdate moves or maneuvers unless Task is Idle, then runs Attack
 * and then SelectTarget, which switches Task and, through FindTarget, picks an enemy from nearby
 * colliders or a random waypoint. MoveTarget equal to Vector3.zero means no waypoint.
 */
namespace Game
{
	using UnityEngine;

	public enum AIState
	{
		Idle,
		MoveWithoutTarget,
		MoveRandom,
		MoveToTarget
	}

	public class npc_default : MonoBehaviour {

		public AIState Task;
		public Vector3 MoveTarget = Vector3.zero;
		public GameObject Target;
		
		public float MovingSpeed = 3.0f;
		public float RotationSpeed = 3.0f;
		
		public bool  Agressive;
		public GameObject Bullet;
		
		public Transform[] ShootPositions;
		
		public float ReloadTime = 0.25f;
		
		/// <summary>
		/// Attack advances this before each shot, so with two positions the shots come from 1, then
		/// 0, then 1 again.
		/// </summary>
		int _shootPositionIndex = 0;

		private float _reloadTimer = 0;

		private Vector3 _startPosition;
		private Vector3 _maneuverType = Vector3.zero;
		private float _maneuverTime = 0;
		
		private Transform 		_t;
		private object_Parameters _myParams; 
		RaycastHit              _hit;
		private game_Parameters _gameParams;
		
		private Transform _model;
		private Transform _vent;
		
		// Use this for initialization
		void Start () {		
			_t = transform;
			_startPosition = _t.position;
			_myParams = GetComponent<Game.object_Parameters>();
			_gameParams = GameObject.FindWithTag("MainCamera").GetComponent<Game.game_Parameters>();
			
			_model = _t.FindChild("Model");
			
			_vent = _model.FindChild("Vent");
		}
		
		void FixedUpdate () {
			_vent.Rotate(0, MovingSpeed*3, 0);
			if(Task != AIState.Idle){
				if(_maneuverTime > 0){
					DoManeuver();
				}else{
					Move();
				}
			}
			Attack();
			SelectTarget();
		}
		
		void SelectTarget(){
			if(MoveTarget != Vector3.zero){
				// A waypoint counts as reached within 2 units, since the squared distance is
				// compared with 4.
				if((MoveTarget - _t.position).sqrMagnitude < 4.0f){
					MoveTarget = Vector3.zero;
				}
			}
			
			if(Task == AIState.MoveToTarget && Target == null){
				Task = AIState.MoveRandom;
			}else if((Task == AIState.Idle || Task == AIState.MoveWithoutTarget) && Agressive){
				Task = AIState.MoveRandom;
			}else if(Task == AIState.MoveRandom){
				// An aggressive plane looks for a new enemy, and a peaceful one for a new waypoint
				// once the last was reached.
				if((Agressive && Target == null) || (!Agressive && MoveTarget == Vector3.zero)){
					FindTarget();
				}
			}
		}
		
		void FindTarget(){
			if(Agressive){
				Collider[] findedTargets = Physics.OverlapSphere(_t.position, 3000);
				foreach(Collider ct in findedTargets){
					// The first collider within 3000 units that is not this plane, not tagged
					// StaticObject and not a friend per game_Parameters becomes the target; if
					// none qualifies, a waypoint is chosen instead.
					if(ct.gameObject != gameObject && ct.gameObject.tag != "StaticObject" && !_gameParams.HaveInFriends(gameObject, ct.gameObject)){
						Target = ct.gameObject;
						break;
					}
				}
				if(Target == null){
					FindNewPosition();
				}
			}else{
				FindNewPosition();
			}
		}
		
		void FindNewPosition(){
			// Integer Random.Range excludes its upper bound, so offsets are -90 to 89 sideways and
			// 30 to 89 upward from the start position.
			MoveTarget = _startPosition + new Vector3(Random.Range(-90, 90), Random.Range(30, 90), Random.Range(-90, 90));
		}
		
		void Move(){
			// Forward travel per physics step is MovingSpeed/16 units, 0.1875 with the default
			// speed of 3.
			_t.position += _t.forward/16 * MovingSpeed;
			
			// Anything within 50 units ahead starts a five-second maneuver that replaces normal
			// movement in FixedUpdate.
			if(Physics.Raycast(_t.position, _t.forward, out _hit, 50)){
				RandomizeManeuver();
				_maneuverTime = 5.0f;
			}
			
			if(Target != null){
				// Turning is capped at Time.deltaTime*RotationSpeed degrees per step, and an enemy
				// target takes priority over the waypoint.
				_t.rotation = Quaternion.RotateTowards(_t.rotation, Quaternion.LookRotation(Target.transform.position - _t.position), Time.deltaTime*RotationSpeed);
			}else if(MoveTarget != Vector3.zero){
				_t.rotation = Quaternion.RotateTowards(_t.rotation, Quaternion.LookRotation(MoveTarget - _t.position), Time.deltaTime*RotationSpeed);
			}
		}
		
		void Attack(){
			if(_reloadTimer > 0){
				_reloadTimer -= Time.deltaTime;
			}
			
			if(Target != null){
				// Firing needs the target itself to be the first thing hit within 150 units
				// straight ahead, the reload timer run out and a Bullet prefab set.
				if(Physics.Raycast(_t.position, _t.forward, out _hit, 150)){
					if(_hit.collider.gameObject == Target){
						if(_reloadTimer <= 0 && Bullet != null){
							if(_shootPositionIndex < ShootPositions.Length-1){
								_shootPositionIndex ++;
							}else{
								_shootPositionIndex = 0;
							}
							_model.GetComponent<AudioSource>().Play();
							Instantiate(Bullet, ShootPositions[_shootPositionIndex].position, _t.rotation);
							_reloadTimer = ReloadTime;
						}
					}
				}
			}
		}
		
		void RandomizeManeuver(){
			int num = Random.Range(0,2);
			if(num == 0){
				// The position terms cancel, leaving a direction two units to the right and five
				// up; the other branch uses the left.
				_maneuverType = (_t.position + (_t.right*2) + (_t.up*5) - _t.position);
			}else if(num == 1){
				_maneuverType = (_t.position - (_t.right*2) + (_t.up*5) - _t.position);
			}
		}
		
		void DoManeuver(){
			_maneuverTime -= Time.deltaTime;
			
			_t.position += _t.forward/16 * MovingSpeed;
			
			_t.rotation = Quaternion.RotateTowards(_t.rotation, Quaternion.LookRotation(_maneuverType), (Time.deltaTime*RotationSpeed)/1.5f);
		}
		
		/// <summary>
		/// Any physical collision is lethal to both this plane and whatever it hits, if the other
		/// object has object_Parameters.
		/// </summary>
		void OnCollisionEnter(Collision _other){
			gameObject.GetComponent<Game.object_Parameters>().TakeDamage(9999.0f);
			if (_other.gameObject.GetComponent<Game.object_Parameters>() != null)
				_other.gameObject.GetComponent<Game.object_Parameters>().TakeDamage(9999.0f);
		}
	}
}
