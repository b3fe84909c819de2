/*
 * Plays the 4LegsDeath animation when this object collides with anything tagged or named Sword.
 */
using UnityEngine;

public class dienow : MonoBehaviour {
		
	public void OnCollissionEnter(Collision coll)
		{
			if(coll.transform.tag=="Sword" || coll.transform.name=="Sword")
			{
			Debug.Log("collide=");
				animation.Play("4LegsDeath");
			}
		}
	/// <summary>
	/// Unity's collision callback forwards to the public handler.
	/// </summary>
	void OnCollisionEnter(Collision coll)
		{
			OnCollissionEnter(coll);
		}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
