/*
 * Flies a projectile straight ahead and destroys it after five seconds or at the first thing it
 * reaches. On a hit it spawns an effect and applies its Damage to that object's object_Parameters.
 */
using UnityEngine;

namespace Game
{
	public class object_Bullet : MonoBehaviour {

		// Parameters
		object_Parameters _myParams;
		public GameObject Explosion;
		public float MovingSpeed = 12f;
		public float Damage = 15f;
		float _lifeTime = 5f;
		Transform _t;
		Collider _col;
		RaycastHit _hit;

		// Use this for initialization
		void Start () {
			_t = transform;
			_myParams = GetComponent<object_Parameters>();
			_col = GetComponent<Collider>();
		}
	
		// Update is called once per frame
		void Update () {
			// The step is per frame, not per second: the default speed 12 moves 0.75 units each
			// frame.
			_t.position += _t.forward / 16 * MovingSpeed;
			_lifeTime -= Time.deltaTime;
			if (_lifeTime <= 0f)
			{
				Destroy(gameObject);
			}
			
			// The ray reaches 1.5 units ahead, twice the default per-frame step, and whatever
			// collider it hits must carry object_Parameters.
			if (Physics.Raycast(_t.position, _t.forward, out _hit, 1.5f))
			{
				if (_hit.collider.GetComponent<object_Parameters>().BulletSplash != null)
				{
					Instantiate(_hit.collider.GetComponent<object_Parameters>().BulletSplash, _hit.point, Quaternion.identity);
				}
				else
				{
					if (Explosion != null)
					{
						// The explosion is pulled back a third of a unit along the flight line so
						// it appears in front of the surface.
						Instantiate(Explosion, _hit.point - _t.forward / 3, _t.rotation);
					}
				}
				_hit.collider.gameObject.GetComponent<object_Parameters>().TakeDamage(Damage);
				Destroy(gameObject);
			}

		}

		void Explode()
		{

		}
		
		void OnTriggerEnter (Collider other)
		{
			if (other.GetComponent<object_Parameters>().BulletSplash != null)
			{
				Instantiate(other.GetComponent<object_Parameters>().BulletSplash, _t.position, Quaternion.identity);
			}
			else
			{
				if (Explosion != null)
				{
					Instantiate(Explosion, _t.position, _t.rotation);
				}
			}				
			other.gameObject.GetComponent<object_Parameters>().TakeDamage(Damage);		
			Destroy(gameObject);
		}
	}
}
