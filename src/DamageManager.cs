using UnityEngine;

/// <summary>
/// Player health. hp is static so the level buttons can reset it; the health bar falls with it,
/// and at 0 the player gives way to its ragdoll and the level's game-over panel shows.
/// </summary>
public class DamageManager : MonoBehaviour {
	public static int hp=100;
	public dfProgressBar healthbar;

	public void ApplyDamage(int damage)
	{
		hp-=damage;
		healthbar.Value-=damage;
		if(hp<=0)
		{
			GetComponent<playermove>().playerkill(damage);
			GameObject.Find("Levels").GetComponent<levels>().startlevelfailcouroutine();
		}
	}
}
