/*
 * Coin pickup: when the Player enters the trigger, adds 10 score, destroys the coin, plays the
 * coinsound-tagged audio, and adds 10 health, capping DamageManager.hp at 100.
 */
using UnityEngine;

public class pickcoin : MonoBehaviour {
	public GameObject coinsound;
	bool _avoidDebounce = true;

	// Use this for initialization
	public void OnTriggerEnter (Collider obj)
	{
if (obj.tag == "Player") {
    Debug.Log("score =" +levels.scoreup);
			levels .scoreup +=10;
			Destroy (gameObject);

				GameObject.FindGameObjectWithTag ("coinsound").GetComponent<AudioSource> ().Play ();
			ManageHealth ();
		}
}
	void ManageHealth ()
	{
		DamageManager.hp += 10;
		Debug.Log ("health =" + DamageManager.hp);

		GameObject.FindGameObjectWithTag ("Player").GetComponent<DamageManager> ().healthbar.Value +=10;

					if (DamageManager.hp >= 100) {
			DamageManager.hp = 100;
		}
	
	}
	
	void Start () {
	// Each coin that starts while hp is at least 100 lowers it to 90.
	if(DamageManager.hp>=100)
			{
				DamageManager.hp = 90;
			}
	}
	
	// Update is called once per frame
	void Update () {
	}

	}
