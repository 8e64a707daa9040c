/*
 * Central place for menu, shop and world sounds, reached through the static instance. Start looks
 * up the ButSound, ShopBGM and MapEffects objects by name, so those must exist before any sound
 * call. ButSound and SoundEffect each map a string key to a clip and play it on one shared source,
 * so a new sound cuts off the one playing; unknown keys do nothing. The shop methods switch mixer
 * snapshots alongside the shop music.
 */
using UnityEngine;
using UnityEngine.Audio;

public class SoundManager : MonoBehaviour {
	public AudioMixerSnapshot openShop; //상점 사운드 변경
	public AudioMixerSnapshot closeShop; //상점 사운드 변경
	
	private AudioSource shopBGM;
	private AudioSource butSound;
	
	private AudioSource soundEffect;
	
	public AudioClip but_clicked;
	public AudioClip but_Tab;
	public AudioClip but_Menu;
	public AudioClip playerLevelUp;
	
	public AudioClip shopEnter;
	public AudioClip shopBuy;
	public AudioClip shop_NotEnoughMoney;
	public AudioClip shop_Coting;
	public AudioClip shop_Repair;
	public AudioClip shop_Upgrade_Success;
	public AudioClip shop_Upgrade_Fail;
	
	public AudioClip equip;
	public AudioClip redPotion;
	public AudioClip bluepotion;
	public AudioClip gateOpen;

    public AudioClip coin;
    public AudioClip chest;
    public AudioClip unlock;
	public AudioClip thorn;
	public AudioClip holywater;
	public AudioClip fanfare;
	public AudioClip gameOver;
	public AudioClip revive;
	

	public AudioClip quick_NotEnough;

	public static SoundManager instance = null;
	
	public float shotSpeed = 2.0f;
	/// <summary>
	/// The first instance becomes the shared one; later copies are destroyed.
	/// </summary>
	void Awake()
	{
		if (instance == null) {
			// if not, set instance to this
			instance = this;       
		} else if (instance != this) {
			Debug.Log("Root! You try to make same instans! Check it Here");
			Destroy(gameObject);
			DontDestroyOnLoad(gameObject);
		}
	}

	void Start () {
		butSound = GameObject.Find("ButSound").GetComponent<AudioSource>();
		shopBGM = GameObject.Find("ShopBGM").GetComponent<AudioSource>();
		soundEffect = GameObject.Find("MapEffects").GetComponent<AudioSource>();
	}
	
	/// <summary>
	/// Music starts first and the mix then fades to the openShop snapshot over shotSpeed seconds, 2
	/// by default.
	/// </summary>
	public void ShopOpen(){
		shopBGM.Play();
		openShop.TransitionTo(shotSpeed);
	}
	
	/// <summary>
	/// Closing fades back to closeShop but stops the shop music at once rather than after the fade.
	/// </summary>
	public void ShopClose(){
		closeShop.TransitionTo(shotSpeed);
		shopBGM.Stop();
	}
	
	public void ButSound(string but_select){
		// Keys are matched exactly and case-sensitively; for example "Tap" plays but_Tab.
		switch (but_select) {
		case "Click":
			// Only the click sound waits for a sound still playing on the button source; every
			// other key interrupts it.
			if(!butSound.isPlaying){
				butSound.clip = but_clicked;
				butSound.Play();
			}
			break;
		case "Tap":
			butSound.clip = but_Tab;
			butSound.Play();
			break;
		case "Menu":
			butSound.clip = but_Menu;
			butSound.Play();
			break;
		case "ShopOpen":
			butSound.clip = shopEnter;
			butSound.Play();
			break;
		case "Buy":
			butSound.clip = shopBuy;
			butSound.Play();
			break;
		case "NoMoney":
			butSound.clip = shop_NotEnoughMoney;
			butSound.Play();
			break;
		case "Coting":
			butSound.clip = shop_Coting;
			butSound.Play();
			break;
		case "Repair":
			butSound.clip = shop_Repair;
			butSound.Play();
			break;
		case "Upgrade_Success":
			butSound.clip = shop_Upgrade_Success;
			butSound.Play();
			break;
		case "Upgrade_Fail":
			butSound.clip = shop_Upgrade_Fail;
			butSound.Play();
			break;
		case "Equip":
			butSound.clip = equip;
			butSound.Play();
			break;
		case "RedPotion":
			butSound.clip = redPotion;
			butSound.Play();
			break;
		case "BluePotion":
			butSound.clip = bluepotion;
			butSound.Play();
			break;
		case "GateOpen":
			butSound.clip = gateOpen;
			butSound.Play();
			break;
		case "NoUse":
			butSound.clip = quick_NotEnough;
			butSound.Play();
			break;
		}
	}
	
	/// <summary>
	/// Uses the MapEffects source, so world sounds and button sounds can play over each other.
	/// </summary>
	public void SoundEffect(string soundKey){
		switch (soundKey) {
		case "Coin":
			soundEffect.clip = coin;
			soundEffect.Play();
			break;
		case "Chest":
			soundEffect.clip = chest;
			soundEffect.Play();
			break;
		case "LevelUp":
			soundEffect.clip = playerLevelUp;
			soundEffect.Play();
			break;
		case "Unlock":
			soundEffect.clip = unlock;
			soundEffect.Play();
			break;
		case "Thorn":
			soundEffect.clip = thorn;
			soundEffect.Play();
			break;
		case "HolyWater":
			soundEffect.clip = holywater;
			soundEffect.Play();
			break;
		case "Fanfare":
			soundEffect.clip = fanfare;
			soundEffect.Play();
			break;
		case "GameOver":
			soundEffect.clip = gameOver;
			soundEffect.Play();
			break;
		case "Revive" :
			soundEffect.clip = revive;
			soundEffect.Play();
			break;
		}
	}
}
