using UnityEngine;

/// <summary>
/// Stat block shared by the monsters and bosses; the values are set per prefab in the Inspector.
/// Data only: each subclass has its own damage, death and reward code.
/// </summary>
public class MonsterStats : MonoBehaviour {

	// Compared with PlayerStats.quest_MonsterName to count quest kills.
	public string monsterName;
	public int hp;
	public int atk;
	public int def;
	// Given to the player on death.
	public int exp;
	// Value of the coin dropped on death.
	public int coin;
	// A divisor: the monster moves 1/moveSpeed units per second, so a larger value is slower.
	public float moveSpeed;
	// Local x of the probe that looks for the player: the melee or shooting distance, negative
	// because a monster's front is its local -x.
	public float attackReach;
}
