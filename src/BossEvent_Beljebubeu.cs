/*
 * Scripts the boss encounter around a single Animator. EventStart stops the field music, hides the
 * controller UI and main camera and enables the animator. SetupGauge then fills the boss health
 * bar, and CameraBack returns to the player camera with battle music and binds the boss's slider.
 * During the fight PageSelect picks attack patterns, Flip and BackToWay orient the body and
 * BossMagic fires the cutter; after death WinEvent grants rewards and MapReset restarts the stage
 * ten seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossEvent_Beljebubeu : MonoBehaviour {
    public  GameObject bossEvent;
    public Animator anim;
    private AudioSource audio;
    public GameObject bossCamera, ui, playerCamera;
    public AudioClip sound_Cry1, sound_Cry2, sound_Cry3, sound_Cry4, sound_coming;
    public AudioClip battleBGM;
    public ParticleSystem comingParticle;
    public AudioSource audioBeep;
    public GameObject boj;
    public Beljebubeu  boss;

    public GameObject hp;
    public Slider hpGauge;
    public AudioClip hpUp;
    public GameObject bossMagic;
    GameObject magicObj;
    public Transform magicPoint;

    public bool facingRight = true;
    /// <summary>
    /// The pattern drawn last time; it starts at 0, so PageSelect's first pick is never 0.
    /// </summary>
    int lastPage;

    // Use this for initialization
    void Start () {
        anim = this.GetComponent<Animator>();
        audio = this.GetComponent<AudioSource>();
    }

    /// <summary>
    /// Stores ui and playerCamera before hiding them; CameraBack relies on these references because
    /// GameObject.Find cannot locate inactive objects.
    /// </summary>
    public void EventStart()
    {
        GameObject.Find("BGM").GetComponent<AudioSource>().Stop();
        ui = GameObject.Find("Controller");
        ui.SetActive(false);
        PlayerStats.instance.isVillage = false;
        playerCamera = GameObject.Find("Main Camera");
        playerCamera.SetActive(false);
        anim.enabled = true;
    }
    public void BeepSound()
    {
        audioBeep.Play();
    }
    public void SoundCry1()
    {
        audio.clip = sound_Cry1;
        audio.Play();
    }
    public void SoundCry2()
    {
        audio.clip = sound_coming;
        audio.Play();
    }
    public void SoundCry3()
    {
        audio.clip = sound_Cry3;
        audio.Play();
    }
    public void SoundCry4()
    {
        audio.clip = sound_Cry4;
        audio.Play();
    }
    public void StartParticle()
    {
        comingParticle.Play();
    }
    public void StopParticle()
    {
        comingParticle.Stop();
    }
    /// <summary>
    /// Holds the animator with StartPlayback while the bar fills from 0 to boss.hp, so boss.hp must
    /// already hold the starting value.
    /// </summary>
    public void SetupGauge()
    {
        anim.StartPlayback();
        hp = UIManager.instance.obj_BossHealthGauge;
        hp.SetActive(true);
        hpGauge = hp.GetComponent<Slider>();
		Debug.Log("Boss HP : " + boss.hp);
        hpGauge.maxValue = boss.hp;
        hpGauge.value = 0;
        audio.clip = hpUp;
        audio.Play();

        SetupBossHP();
    }
    /// <summary>
    /// Adds 20 per call and reschedules itself until the bar is full, then clamps it and releases
    /// the animator. Invoke fires at most once per frame, so hp 1000 takes 50 calls, about 50
    /// frames.
    /// </summary>
    public void SetupBossHP()
    {
        hpGauge.value += 20;
        if (hpGauge.value >= hpGauge.maxValue)
        {
            anim.StopPlayback();
            hpGauge.value = hpGauge.maxValue;
        }
        else
        {
            Invoke("SetupBossHP", 0.001f);
        }
    }
    /// <summary>
    /// Needs EventStart to have run so that ui and playerCamera are set; boss.SetupBoss is called
    /// here while the health slider is active and can be found.
    /// </summary>
    public void CameraBack()
    {
        bossCamera.SetActive(false);
        playerCamera.SetActive(true);
        boss.SetupBoss();
        ui.SetActive(true);
        UIManager.instance.UISetup();
        GameObject.Find("BGM").GetComponent<AudioSource>().clip = battleBGM;
        GameObject.Find("BGM").GetComponent<AudioSource>().Play();
    }
    public void Flip()
    {
        facingRight = !facingRight;
        Vector3 scale = boj.transform.localScale;
        scale.x = scale.x * -1;
        boj.transform.localScale = scale;
    }
    /// <summary>
    /// Unlike Flip, this forces scale x to 1 and facingRight to true, and it ends the WaterMagic
    /// state that GetMagic set.
    /// </summary>
    public void BackToWay()
    {
        facingRight = true;
        Vector3 scale = boj.transform.localScale;
        scale.x = 1;
        boj.transform.localScale = scale;

        anim.SetBool("WaterMagic", false);
    }
    /// <summary>
    /// The clone is told to Flip with !facingRight, so a right-facing boss sends the cutter toward
    /// negative x.
    /// </summary>
    public void BossMagic()
    {
        bossMagic.transform.position = magicPoint.position;
        magicObj = Instantiate(bossMagic, magicPoint.position, magicPoint.rotation) as GameObject;
        magicObj.SendMessage("Flip", !facingRight, SendMessageOptions.DontRequireReceiver);

        magicObj.GetComponent<BossMagic_JebulCutter>().Shot();
    }
    /// <summary>
    /// Draws 0 to 5 until the result differs from lastPage, so no pattern runs twice in a row; with
    /// lastPage 3, a roll of 3 is thrown away and redrawn.
    /// </summary>
    public void PageSelect()
    {
        int page;
        while(true)
        {
            page = Random.Range(0, 6);//6 pattern
            if (lastPage != page)
            {
                lastPage = page;
                break;
            }
        }
        Debug.Log("Page : " + page);
        anim.SetInteger("Event", page);
    }
    /// <summary>
    /// Unlocks magic slot 2 and selects it with 3 of 3 charges, so magic_have needs at least three
    /// entries.
    /// </summary>
    public void WinEvent()
    {
        PlayerManager.instance.WinEvent();
        PlayerStats.instance.EventFlow = 15;
        PlayerStats.instance.magic_have[2] = true;
        PlayerStats.instance.Crystal = false;
        PlayerStats.instance.Magic_Select = 2;
        PlayerStats.instance.Magic = 3;
        PlayerStats.instance.MagicMax = 3;
        Invoke("MapReset", 10.0f);
    }
    /// <summary>
    /// Switches the BGM to the stage track, refreshes the magic buttons and tells MapEvent to
    /// MapStart.
    /// </summary>
    public void MapReset()
    {
        GameObject.Find("BGM").GetComponent<AudioSource>().clip = GameObject.Find("MapManager").GetComponent<MapManager>().stageBGM;
        GameObject.Find("BGM").GetComponent<AudioSource>().Play();
        UIManager.instance.But_Setup_Magic();
        GameObject.Find("MapEvent").SendMessage("MapStart", SendMessageOptions.DontRequireReceiver);
    }
}
