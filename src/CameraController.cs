/*
 * Each physics step, moves the CameraMovePoint by an offset taken from the joystick camera axes,
 * then eases the camera toward that point on x and y. The easing speed on each axis depends on
 * whether the gap is larger than its margin. CameraPointMovement runs before TrackPlayer so the
 * new offset counts in the same step, and SetupCameraPoint can swap the point being followed.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	Camera camera;
	public Rect cameraRect;

	float targetX;
	float targetY;
	public float xMargin=1f;
	public float yMargin=1f;
	public float xSmooth=1f;
	public float ySmooth=1f;
    public float xFast = 10f;
    public float yFast = 10f;
    public float smoothSpeed=8f;
    public float speedTime=1f;

    Transform camerPoint;
    Vector2 cameraVeter;
    float pointValueY;

	JoystickManager jm;
    PlayerManager pm;

    public bool fastOnX;
    public bool fastOnY;

	void Start()
	{
		jm=JoystickManager.instance;
        pm=PlayerManager.instance;
        camerPoint = GameObject.Find("CameraMovePoint").transform;
		camera=GetComponent<Camera>();
		cameraRect=camera.rect;
		transform.position=GameObject.Find("Player").transform.position;
	}

    public void SetupCameraPoint(Transform tra)
    {
        camerPoint = tra;
    }

	void FixedUpdate()
	{
        CameraPointMovement();
        TrackPlayer();		
	}

    void CameraPointMovement()
    {
        // Vertical input under the player's senVal_Y threshold counts as zero; above it, cameraY
        // 80 gives an offset of 2.
        if(Mathf.Abs(jm.cameraY)>pm.senVal_Y)
        {
            pointValueY = jm.cameraY / 40;
        }
        else
        {
            pointValueY = 0;
        }

        // X uses the absolute value, so cameraX of -50 or 50 both give a local offset of 2.
        cameraVeter.Set(Mathf.Abs(jm.cameraX) / 25, pointValueY); //튜닝
        camerPoint.localPosition = cameraVeter;
    }

	bool CheckXMargin()
	{
		return Mathf.Abs(transform.position.x-camerPoint.position.x)>xMargin;
	}

	bool CheckYMargin()
	{
		return Mathf.Abs(transform.position.y-camerPoint.position.y)>yMargin;
    }
	
	void TrackPlayer()
	{	
		targetX=transform.position.x;
		targetY=transform.position.y;

		// Both branches set smoothSpeed; the X result is kept in speedX before the Y branch sets it.
		if(CheckXMargin())
        {
            // Outside the margin, the speed stays near the fast value: xFast 10, xSmooth 1,
            // speedTime 1 and a 0.02 step give 9.82; inside the margin the other branch gives
            // 1.18.
            smoothSpeed = Mathf.Lerp(xFast, xSmooth, speedTime * Time.deltaTime);
        }
		else
        {
            smoothSpeed = Mathf.Lerp(xSmooth, xFast, speedTime * Time.deltaTime);
        }
        float speedX = smoothSpeed;

		if(CheckYMargin())
        {
            smoothSpeed = Mathf.Lerp(yFast, ySmooth, speedTime * Time.deltaTime);
        }
		else
        {
            smoothSpeed = Mathf.Lerp(ySmooth, yFast, speedTime * Time.deltaTime);
        }

        // With a speed of 10 and a 0.02 step, the camera closes 20% of the gap each step.
        targetX = Mathf.Lerp (transform.position.x, 
                              camerPoint.position.x, 
                              speedX*Time.deltaTime);

        targetY = Mathf.Lerp (transform.position.y,
                              camerPoint.position.y,
                              smoothSpeed * Time.deltaTime);

		// The camera's existing z is kept, so only x and y follow the point.
		transform.position = new Vector3(targetX, targetY, transform.position.z);
	}
}
