/*
 * Moves enemy projectiles and damages the player on contact, with behaviour chosen by the object's
 * name. Objects named "miniPoisionAlien(Clone)" slide left every frame, become kinematic on
 * touching a platform, and switch off with an effect once GameController.gc.listBos is empty.
 * Every other name gets one push when enabled.
 */
using UnityEngine;

public class BulletEnemy : MonoBehaviour {
	public Rigidbody2D rid;
	public float damage, speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(gameObject.name == "miniPoisionAlien(Clone)" && gameObject.activeSelf){
			transform.Translate(-Vector2.right * speed *Time.deltaTime);
			if(GameController.gc.listBos.Count == 0){
				gameObject.SetActive(false);
				GameObject Effect =  ObjectPoolerManager.Instance.poisionbeastdownEffectPooler.GetPooledObject();
				Effect.transform.position = gameObject.transform.position;
				Effect.SetActive(true);
			}
		}
	}
	void OnEnable(){
		// Every enable clears the kinematic flag that a poison alien sets on landing, so a
		// re-enabled instance falls and moves again.
		rid.isKinematic = false;
		// Scales with player speed: speed 3 and PlayerController.pc.speed 100 apply a force of 300
		// along -transform.right.
		if(gameObject.name != "miniPoisionAlien(Clone)")
			rid.AddForce( -transform.right * speed * PlayerController.pc.speed);

	}
	void OnTriggerEnter2D(Collider2D hit){
		if(hit.tag  == "Player"){
			PlayerController.pc.TakeDamage(damage);
			gameObject.SetActive(false);
			// Only this name adds an explosion and a sound on hitting the player.
			if(gameObject.name == "bulletEnemy5(Clone)"){
				GameObject Effect =  ObjectPoolerManager.Instance.exploJetpackPooler.GetPooledObject();
				Effect.transform.position = gameObject.transform.position;
				Effect.SetActive(true);
				SoundController.PlaySound(soundGame.explo);
			}
		}
		if(gameObject.name == "miniPoisionAlien(Clone)" && hit.tag == "platform"){
			rid.isKinematic = true;
		}
	}
}
