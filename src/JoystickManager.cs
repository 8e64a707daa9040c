/*
 * Turns touches on the left half of the screen into a virtual joystick and passes the movement to
 * PlayerManager.instance each frame. Start waits for the PlayerStats and PlayerManager singletons
 * before calling Reset, because Update and Reset both read them. Update hands a touch to
 * SetJoystick, which anchors the stick base on first contact and turns the clamped finger offset
 * into move and camera values; with no touch in the zone, Reset zeroes them. AlphaChanger then
 * fades the base, knob and arrow images a step per frame.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class JoystickManager : MonoBehaviour {

    /// <summary>
    /// Set by the first Awake; a later copy removes its own GameObject.
    /// </summary>
    static public JoystickManager instance = null;

    private PlayerStats ps;
    private PlayerManager pm;

    private Touch anyTouch;
    private Rect touchZone;

    private Touch joyTouch;
    /// <summary>
    /// Stays -1 while no touch drives the stick; Reset restores it.
    /// </summary>
    public int joyFingerID = -1;
    public bool isJoy;

    private Image joyBackImage;
    private Image joyOnImage;
    private Image[] joyArrow;

    /// <summary>
    /// Finger offset from the base, with each axis clamped to plus or minus deadZoneValue.
    /// </summary>
    private Vector2 joyOnTouchDelta;
    private Vector2 joyBackPos;

    public float moveX;
    public float moveY;
    public float cameraX;
    public float cameraY;

    /// <summary>
    /// True until a touch anchors the base; Reset sets it back so the next contact anchors the base
    /// again.
    /// </summary>
    bool isTouch = true;
    private float deadZoneValue = 128f;
    public float deadZoneAjust_x = 4f;
    public float deadZoneAjust_y = 4f;


    Vector2 nonDynamicPos;
    public bool isDynamic = true;

    private Color alphaOn = new Vector4(1f, 1f, 1f, 1f);
    private Color alphaOff = new Vector4(1f, 1f, 1f, 0.1f);
    /// <summary>
    /// Lerp factors where 0 shows alphaOn and 1 shows alphaOff; each frame moves them by 0.05, so a
    /// full fade takes 20 frames.
    /// </summary>
    float alphaChangeTime = 0f;
    float[] joyArrowAlphaChangeTime = new float[4];

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Debug.Log("Root! You try to make same instans! Check it Here");
            Destroy(this.gameObject);
            DontDestroyOnLoad(this.gameObject);
        }
    }

    IEnumerator Start()
    {
        // Only the left half of the screen, in pixels from the bottom-left corner, drives the
        // stick.
        touchZone = new Rect(0, 0, Screen.width/2, Screen.height);
        joyBackImage = GameObject.Find("JoyBack").GetComponent<Image>();
        joyOnImage = GameObject.Find("JoyOn").GetComponent<Image>();
        joyArrow = GameObject.Find("JoyOn").GetComponentsInChildren<Image>();
        nonDynamicPos.Set(Screen.width/5, Screen.height/4);

        // Each wait gives the frame back, so the awaited scripts can still run.
        while (true)
        {
            ps = PlayerStats.instance;
            if (ps != null)
                break;
            yield return null;
        }

        while (true)
        {
            pm = PlayerManager.instance;
            if (pm != null)
                break;
            yield return null;
        }
        Reset();
    }

    void Update()
    {
        if (ps.ctrlOn)
        {
            isJoy = false;
            if(Input.touchCount > 0)
            {
                Touch[] tList = Input.touches;
                // Each touch inside the zone is applied in turn, so with several touches the last
                // one in the list wins.
                for (int i = 0; i < Input.touchCount; i++)
                {
                    if (touchZone.Contains(tList[i].position))
                    {
                        joyFingerID = tList[i].fingerId;
                        SetJoystick(tList[i].position);
                        isJoy = true;
                    }
                }
                if(!isJoy)
                    Reset();
            }
            else
            {
                Reset();
            }

            AlphaChanger();
        }
        else
        {
            // Turning controls off hides both images but leaves the move values as they were.
            joyBackImage.color = Color.clear;
            joyOnImage.color = Color.clear;
        }
    }

    void SetJoystick(Vector2 pos)
    {
        if(isTouch)
        {
            isTouch = false;
            joyBackImage.transform.position = pos;
            joyBackPos = pos;
        }

        // Fixed mode overrides the anchor every frame with the point set in Start.
        if (!isDynamic)
        {
            joyBackImage.transform.position = nonDynamicPos;
            joyBackPos = nonDynamicPos;
        }
        // A finger 300 px right of the base clamps to 128, giving moveX 128/4 = 32 and cameraX
        // about 36.6.
        joyOnTouchDelta.Set(Mathf.Clamp(pos.x - joyBackPos.x, -deadZoneValue, deadZoneValue), Mathf.Clamp(pos.y - joyBackPos.y, -deadZoneValue, deadZoneValue));
        moveX = joyOnTouchDelta.x / deadZoneAjust_x;
        moveY = joyOnTouchDelta.y / deadZoneAjust_y;
        cameraX = joyOnTouchDelta.x/3.5f;
        cameraY = joyOnTouchDelta.y/4f;

        pm.moveX = moveX;
        pm.moveY = moveY;
        // The knob moves a quarter of the clamped offset, so it sits at most 32 units from the
        // base centre.
        joyOnImage.transform.localPosition = joyOnTouchDelta / 4f;
    }
    public void Reset()
    {
        isTouch = true;
        joyFingerID = -1;
        moveX = 0;
        moveY = 0;
        cameraY = 0;
        cameraX = 0;

        pm.moveX = moveX;
        pm.moveY = moveY;
        joyOnImage.transform.localPosition = Vector2.zero;
    }

    void AlphaChanger()
    {
        joyBackImage.color = Color.Lerp(alphaOn, alphaOff, alphaChangeTime);
        joyOnImage.color = Color.Lerp(alphaOn, alphaOff, alphaChangeTime);
        // Index 0 is JoyOn's own Image, because GetComponentsInChildren includes the object
        // itself, so the arrows start at 1.
        joyArrow[1].color = Color.Lerp(alphaOn, alphaOff, joyArrowAlphaChangeTime[0]);
        joyArrow[2].color = Color.Lerp(alphaOn, alphaOff, joyArrowAlphaChangeTime[1]);
        joyArrow[3].color = Color.Lerp(alphaOn, alphaOff, joyArrowAlphaChangeTime[2]);
        joyArrow[4].color = Color.Lerp(alphaOn, alphaOff, joyArrowAlphaChangeTime[3]);

        // The base and knob fade toward alphaOff while idle and return to full while touched.
        if (isTouch)
            alphaChangeTime = Mathf.Clamp(alphaChangeTime + .05f, 0f, 1f);
        else
            alphaChangeTime = Mathf.Clamp(alphaChangeTime - 0.05f, 0f, 1f);

        // An arrow brightens while its axis passes 10, which is a 40 px offset with the default
        // divisors; the order is left, right, up, down.
        if(moveX<-10)
            joyArrowAlphaChangeTime[0] = Mathf.Clamp(joyArrowAlphaChangeTime[0] - .05f, 0f, 1f);
        else
            joyArrowAlphaChangeTime[0] = Mathf.Clamp(joyArrowAlphaChangeTime[0] + .05f, 0f, 1f);

        if (moveX > 10)
            joyArrowAlphaChangeTime[1] = Mathf.Clamp(joyArrowAlphaChangeTime[1] - .05f, 0f, 1f);
        else
            joyArrowAlphaChangeTime[1] = Mathf.Clamp(joyArrowAlphaChangeTime[1] + .05f, 0f, 1f);

        if (moveY > 10)
            joyArrowAlphaChangeTime[2] = Mathf.Clamp(joyArrowAlphaChangeTime[2] - .05f, 0f, 1f);
        else
            joyArrowAlphaChangeTime[2] = Mathf.Clamp(joyArrowAlphaChangeTime[2] + .05f, 0f, 1f);

        if (moveY < -10)
            joyArrowAlphaChangeTime[3] = Mathf.Clamp(joyArrowAlphaChangeTime[3] - .05f, 0f, 1f);
        else
            joyArrowAlphaChangeTime[3] = Mathf.Clamp(joyArrowAlphaChangeTime[3] + .05f, 0f, 1f);
    }
    
}
