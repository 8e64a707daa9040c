using UnityEngine;

/// <summary>
/// Scene singleton holding the monsters' shared sound channel, their hit and die clips, the hit
/// flash colour and the death effect. One channel: each new clip cuts off the previous one.
/// </summary>
public class MonsterManager : MonoBehaviour {
	public static MonsterManager instance = null;

	// The "MonsterSound" source, whose volume the SE setting controls.
	public AudioSource audio;

	public AudioClip audio_StarFish_Hit;
	public AudioClip audio_StarFish_Die;
	public AudioClip audio_Snail_Hit;
	public AudioClip audio_Snail_Die;
	public AudioClip audio_Mushroom_Hit;
	public AudioClip audio_Slime_Die;
	public AudioClip audio_Murloc_Hit;
	public AudioClip audio_Murloc_Die;
	public AudioClip audio_Flog_Hit;
	public AudioClip audio_Flog_Die;
	public AudioClip audio_Turtle_Hit;
	public AudioClip audio_Turtle_Die;
	public AudioClip audio_WildBoar_Hit;
	public AudioClip audio_WildBoar_Die;
	public AudioClip audio_WildBoar_Block;
	public AudioClip audio_LizardMen_Die;
	public AudioClip audio_Bee_Hit;

	// Sprite colour during a hit's cooldown.
	public Color hitColor = Color.red;

	// Death effect, moved to each dead monster; it lives here because some monsters are
	// destroyed at once.
	public ParticleSystem dieParticle;

	void Awake()
	{
		if (instance == null)
			instance = this;
		else if (instance != this) {
			Debug.Log ("Root! You try to make same instans! Check it Here");
			Destroy(gameObject);
		}
	}

	// Looked up in Start, once every object of the scene has been made and woken.
	void Start () {
		if (audio == null)
			audio = GameObject.Find ("MonsterSound").GetComponent<AudioSource> ();
	}

	public void DieParticle(Vector3 pos)
	{
		dieParticle.transform.position = pos;
		dieParticle.Play ();
	}
}
