/*
 * Plays clips from ac and blends between mixer snapshots in shot, each tracked by an index that
 * moves one step at a time and stays inside its array. The combined methods either play first and
 * then move the index, or move first and then play.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AniSoundPlayer : MonoBehaviour {

	public AudioClip[] ac;
	public int trackNumber;
	public AudioSource audioSource;
    public AudioMixerSnapshot[] shot;
    public int shotIndex;
    public float shotSpeed=5f;

	// Use this for initialization
	void Start () {
	
	}
	
	private void AudioNext()
	{
		// The index stops at the last clip, so a following AudioPlay replays it.
		if(ac.Length-1>trackNumber)
		{
			trackNumber++;
		}
	}

	private void AudioPlay()
	{
        audioSource.clip = ac[trackNumber];
        audioSource.Play();
	}

	private void AudioBack()
	{
		if(trackNumber>0)
		{
			trackNumber--;
		}
	}

	/// <summary>
	/// Plays first and then advances, so with 3 clips starting at 0, repeated calls play clip 0, 1,
	/// 2 and then 2 again.
	/// </summary>
	private void AudioPlayAndNext()
	{
		AudioPlay();
		AudioNext();
	}
	
	private void AudioPlayAndBack()
	{
		AudioPlay();
		AudioBack();
	}

    private void ShotNext()
    {
        // As with the clips, shotIndex stops at the last snapshot.
        if(shot.Length-1>shotIndex)
        {
            shotIndex++;
        }
    }

    private void ShotBack()
    {
        if(shotIndex>0)
        {
            shotIndex--;
        }
    }

    private void ShotPlay()
    {
        // TransitionTo blends the mixer into the snapshot over shotSpeed seconds, 5 by default.
        shot[shotIndex].TransitionTo(shotSpeed);
    }

    private void ShotPlayAndNext()
    {
        ShotPlay();
        ShotNext();
    }

    private void ShotPlayAndBack()
    {
        ShotPlay();
        ShotBack();
    }

    private void ShotNextAndPlay()
    {
        // This moves before it plays: from index 0 with 3 snapshots, it blends to snapshot 1.
        ShotNext();
        ShotPlay();
    }

    private void ShotBacktAndPlay()
    {
        ShotBack();
        ShotPlay();
    }
}
