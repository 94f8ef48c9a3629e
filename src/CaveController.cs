/*
 * Advances the player to the next map on entering this trigger while PlayerController.pc.NextMap
 * is set, and resets per-map state. It places WayNextMap Distance units to the right, calls
 * InitBoom before activating it, clears the boss flags and kill count, shows the progress bar and
 * mission panel, and picks one of four backgrounds. The cave deactivates itself once the player is
 * more than 20 units away.
 */
using UnityEngine;

public class CaveController : MonoBehaviour {
	public float Distance;
	bool isMove;
	public SetPosMap WayNextMap;
	void OnTriggerEnter2D(Collider2D Hit){
		if(Hit.tag.Contains("Player")){
			if(PlayerController.pc.NextMap == true){
				PlayerController.pc.currentMap++;
				WayNextMap.transform.position=new Vector2(this.gameObject.transform.position.x+Distance,this.gameObject.transform.position.y);
				WayNextMap.InitBoom ();
				WayNextMap.gameObject.SetActive (true);
				// Clearing NextMap means staying in or re-entering the trigger cannot advance the
				// map twice.
				PlayerController.pc.NextMap = false;
				GameController.gc.spawnedboss = false;
				// From map 5 up, GameController.gs keeps its previous value instead of returning
				// to playnormal.
				if(PlayerController.pc.currentMap<5)
					GameController.gs = GameController.GameState.playnormal;
				GameController.gc.countkillenemy = 0;
				GameController.gc.attackboss = false;
				GameController.gc.bouderProgress.gameObject.SetActive(true);
				GameController.gc.bouderhealthBoss.gameObject.SetActive(false);
				GameController.gc.displayMission.transform.localPosition  = new Vector3(20,0,5);
				GameController.gc.displayMission.gameObject.SetActive(true);

				// Map 1 and maps above 4 leave the backgrounds as they are. bgs needs at least
				// four entries.
				if(PlayerController.pc.currentMap == 2)
				{
					GameController.gc.bgs [0].SetActive (false);
					GameController.gc.bgs [1].SetActive (true);
					GameController.gc.bgs [2].SetActive (false);
					GameController.gc.bgs [3].SetActive (false);
				}
				else if(PlayerController.pc.currentMap == 3)
				{
					GameController.gc.bgs [0].SetActive (false);
					GameController.gc.bgs [1].SetActive (false);
					GameController.gc.bgs [2].SetActive (true);
					GameController.gc.bgs [3].SetActive (false);
				}
				else if(PlayerController.pc.currentMap == 4)
				{
					GameController.gc.bgs [0].SetActive (false);
					GameController.gc.bgs [1].SetActive (false);
					GameController.gc.bgs [2].SetActive (false);
					GameController.gc.bgs [3].SetActive (true);
				}
			}

		}
	}

	// Update is called once per frame
	void Update () {
		if(Vector2.Distance(this.gameObject.transform.position,PlayerController.pc.gameObject.transform.position) > 20){
			this.gameObject.SetActive(false);
		}
	}
}
