/*
 * Links the frog's animation-side methods to its MonsterBehavior: MoveOn and MoveOff switch
 * isMove, and the sound methods play the shared hit and death clips, with death also reporting the
 * "Frog" achievement.
 */
using UnityEngine;

public class Frog : MonoBehaviour {
	
	MonsterBehavior mb;
	
	void Start () {
		mb = GetComponent<MonsterBehavior>();
	}

	void MoveOn () {
		mb.isMove = true;
	}

	void MoveOff () {
		mb.isMove = false;
	}

	void Sound_Hit () {
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_Flog_Hit;
		MonsterManager.instance.audio.Play ();
	}

	void Sound_Dead () {
		GoogleDataManager.instance.Achievement("Frog");
		MonsterManager.instance.audio.clip = MonsterManager.instance.audio_Flog_Die;
		MonsterManager.instance.audio.Play ();
		MonsterManager.instance.DieParticle (transform.position);
	}

}
