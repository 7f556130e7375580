/*
 * Moves the camera rig from mouse input. Dragging with the left or middle button pans it over the
 * ground, and releasing after a drag lets it coast to a stop. The scroll wheel changes a zoom
 * value that places a "Follow" transform, and this object eases toward it. Each Update runs a
 * tutorial timer, reads the buttons and wheel, and skips input while the pointer is over a
 * GUITexture or panning is off. Panning runs only in the gameNone and gameTiles states, through
 * the SetSlide phase steps and MoveCamera, which clamps the rig to fixed bounds.
 */
using System;
using UnityEngine;

[DoNotSerialize]
public class cameraSliding : MonoBehaviour
{
    /// <summary>
    /// These are the stages of one drag. SetSlide moves between them by how far the mouse travelled
    /// and whether a button was released.
    /// </summary>
    private enum SlidePhase { None, Began, Stationary, Moved, Ended };
    private Ray cameraRay;
    private RaycastHit cameraRayHit;
    private Camera mainCamera;
    private Vector3 firstPos = new Vector3();
    private Vector3 updatedPos = new Vector3();
    private bool sliding = false,
                began = false;
    private mainInterface mainRef;
    private int widthMargin;
    private int heightMargin;
    public float slideSpeed = 1.0f;
    private Vector3 scrollDirection = new Vector3();
    private bool canSlide = true;
    /// <summary>
    /// World-space limits for the camera rig's x and z position, applied in MoveCamera.
    /// </summary>
    private float minMovementX = -60.0f,
                  maxMovementX = 200,
                  minMovementZ = -70.0f,
                  maxMovementZ = 200;
                  
    private float initialDistance = 0.0f,
                  currDistance = 0.0f;
    private bool zoomInit = false;
	/// <summary>
	/// currAdjust collects wheel input. It is clamped so that currAdjust plus totalAdjust stays
	/// between -70 and 100.
	/// </summary>
	private float currAdjust = 0.0f,
				  totalAdjust = 0.0f;
	[NonSerialized]
	public Transform follow;
	[NonSerialized]
	public Vector3 initFollowPos;
	[NonSerialized]
	public bool forcingFollow = false;
	
	private Vector3 restrictBackCorner;
	private int restrictDistance;

    private static cameraSliding mInst;

    /// <summary>
    /// The tutorial step: after StartTut, the first wheel zoom starts a countdown from timer's
    /// value, and the tutorial advances when it reaches zero.
    /// </summary>
    private bool startTut = false,
                 startTimer = false;
    private float timer = 2.0f;

    private Vector2 oldMouse = Vector2.zero;
    private Vector2 newMouse = Vector2.zero;

	public Transform dragAndZoom;
	public Transform dragAndZoomDesktop;
	private Transform dragT = null;

    /// <summary>
    /// Panning needs both this flag and mainRef.canSlide to be true.
    /// </summary>
    public void SetCanSlide(bool setting)
    {
        canSlide = setting;
    }

    public static cameraSliding Instance()
    {
        return mInst;
    }

    public void StartTut()
    {
        startTut = true;
    }

    // Use this for initialization
    void Start()
    {
        // Only the first instance to start becomes Instance.
        if (!mInst)
        {
            mInst = this;
        }

		dragT = null;

        // This needs an object tagged MainCamera and a mainInterface on this same object. The
        // margins are copied only once here, so HitTest does not see later changes to them.
        mainCamera = GameObject.FindGameObjectWithTag("MainCamera").camera;
        mainRef = GetComponent<mainInterface>();
        widthMargin = mainRef.WidthMargin;
        heightMargin = mainRef.HeightMargin;
        
        foreach(tile t in mainRef.TileData.GetDatabase())
        {
        	if(restrictBackCorner == Vector3.zero)
        		restrictBackCorner = t.TileObject.transform.position;
        	else
        	{
        		if(t.TileObject.transform.position.x >= restrictBackCorner.x
        		&& t.TileObject.transform.position.z >= restrictBackCorner.z)
        		{
        			restrictBackCorner = t.TileObject.transform.position;
        		}
        	}
        }
        restrictDistance = ((int)Mathf.Sqrt(mainRef.TileData.GetDatabase().Count) - 5) * mainRef.TileData.TileSize;
        
        currDistance = initialDistance = 0.0f;
        zoomInit = forcingFollow = false;
        // A child named "Follow" must exist under this object's parent, and its starting local
        // position is saved in initFollowPos.
        follow = transform.parent.FindChild("Follow"); 
        initFollowPos = follow.localPosition;
    }


    void Update()
    {
        if (startTimer)
        {
            timer -= Time.deltaTime;
            if (timer <= 0.0f)
            {
                Tutorial.Instance().Next();
                startTimer = false;

                // The hint object is destroyed only if one is set and it is not this camera object
                // itself.
                if (dragT != null && dragT != transform)
                {
                    Destroy(dragT.gameObject);
                }
            }
        }

        bool slideCamera = false;
        bool zoomCamera = false;

        Vector2 screenCoord = Vector2.zero;
        // The slide is active while the left or middle button is held and also on the frame it is
        // released, so SetSlide can detect the release.
        slideCamera = (Input.GetMouseButton(0) || Input.GetMouseButtonUp(0)
                            || Input.GetMouseButtonUp(2) || Input.GetMouseButton(2));
        if (slideCamera == true)
        {
            screenCoord = Input.mousePosition;
            oldMouse = newMouse;
            newMouse = screenCoord;
        }
        else
        {
            // With no button down, the drag state resets so the next press starts a new drag at
            // Began.
            oldMouse = newMouse;
            began = false;
            currentSlide = SlidePhase.None;
        }

        // The wheel axis is negated and then scaled by 50 below, so a reading of 0.1 lowers
        // currAdjust by 5.
        float axisValue = -Input.GetAxis("Mouse ScrollWheel");
        if (axisValue != 0)
        {
            zoomCamera = true;
        }

        if (zoomCamera && mainRef.canSlide && !HitTest())
        {
            currAdjust += (axisValue) * 50f;
            // With totalAdjust at 0, currAdjust is kept between -70 and 100.
            currAdjust = Mathf.Clamp(currAdjust, -70f - totalAdjust, 100f - totalAdjust);
        }

        if (startTut && zoomCamera)
        {
            startTimer = true;
            startTut = false;
        }

        // Zoom input has already been applied by this point. Outside gameNone and gameTiles, the
        // method returns before panning, follow easing and coasting, so the view catches up to the
        // zoom only after returning to those states.
        if (mainRef.currGameState != gameState.gameNone && mainRef.currGameState != gameState.gameTiles) { return; }

        if (slideCamera)
        {
            cameraRay = mainCamera.ScreenPointToRay(screenCoord);

            // The ray must hit a collider, so a drag over empty space does not pan.
            if (Physics.Raycast(cameraRay.origin, cameraRay.direction, out cameraRayHit) && mainRef.canSlide && !HitTest() && canSlide)
            {
                SlideCamera();
            }
        }
        
		if(forcingFollow == false && follow != null)
		{
			// Follow sits along (1, 2, 1) scaled by half the zoom sum, so a sum of 20 puts it at
			// (10, 20, 10). Each frame this object closes 2 times deltaTime of the remaining gap,
			// so it eases toward Follow. Setting forcingFollow turns this off.
			follow.localPosition = new Vector3(1.0f, 2.0f, 1.0f) * (currAdjust + totalAdjust) * 0.5f;
			transform.localPosition += (follow.localPosition - transform.localPosition) * Time.deltaTime * 2;
		}
        
        if(!zoomCamera && zoomInit)
        {
        	zoomInit = false;
        	totalAdjust += currAdjust;
        	totalAdjust = Mathf.Clamp(totalAdjust, -70.0f, 100.0f);
        	currAdjust = 0.0f;
        }

        // After a release that ended a drag, Slide keeps the rig coasting each frame until its
        // speed fades.
        if (sliding)
        {
            Slide();
        }
    }

    /// <summary>
    /// Returns true when the mouse, measured as a fraction of screen size, falls inside any
    /// GUITexture's rectangle. That rectangle comes from the object's transform position plus its
    /// pixel inset, widened by widthMargin and heightMargin. The method scans every GameObject in
    /// the scene on each call and returns at the first match.
    /// </summary>
    public bool HitTest()
    {
        Vector2 touchLoc = Vector2.zero;
        touchLoc = Input.mousePosition;

        GUITexture theTex = null;

        UnityEngine.Object[] arrayTemp = UnityEngine.Object.FindSceneObjectsOfType(typeof(GameObject));
        foreach (UnityEngine.Object objectTemp in arrayTemp)
        {
            GameObject tempObj = objectTemp as GameObject;
            if (tempObj.GetComponent<GUITexture>() != null)
            {
                GUITexture temp = tempObj.GetComponent<GUITexture>();
                if (touchLoc.x / Screen.width > (tempObj.transform.position.x + temp.pixelInset.x / Screen.width) - (float)widthMargin)
                {
                    // between min x
                    if (touchLoc.x / Screen.width < (tempObj.transform.position.x + temp.pixelInset.x / Screen.width) + temp.pixelInset.width / Screen.width + (float)widthMargin)
                    {
                        // Between max x
                        if (touchLoc.y / Screen.height > (tempObj.transform.position.y + temp.pixelInset.y / Screen.height) - (float)heightMargin)
                        {
                            // between min y
                            if (touchLoc.y / Screen.height < (tempObj.transform.position.y + temp.pixelInset.y / Screen.height) + temp.pixelInset.height / Screen.height + (float)heightMargin)
                            {
                                // Between max y
                                if (theTex == null || theTex.transform.position.z < tempObj.transform.position.z)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Runs only on frames where the ray hit something; it first updates the drag phase. The hit
    /// point at Began becomes the anchor firstPos. While the drag is Moved or Stationary, the rig
    /// shifts each frame by the gap from the anchor to the current hit, times deltaTime. For
    /// example, a 10-unit gap in x at 60 frames per second moves it about 0.17 that frame.
    /// </summary>
    void SlideCamera()
    {
        SetSlide();

        updatedPos = cameraRayHit.point;

        // Began only sets the anchor, and nothing moves on this frame.
        if (currentSlide == SlidePhase.Began)
        {
            sliding = false;
            began = true;
            firstPos = cameraRayHit.point;
            updatedPos = firstPos;
            return;
        }

        if (currentSlide == SlidePhase.Moved)
        {
            // A fast first press can go from None through Began to Moved in one SetSlide call. In
            // that case this branch sets the anchor instead of moving.
            if (!began)
            {
                sliding = false;
                began = true;
                firstPos = cameraRayHit.point;
                updatedPos = firstPos;
            }
            else
            {
                Vector3 dif = new Vector3((updatedPos.x - firstPos.x) * Time.deltaTime, 0.0f, (updatedPos.z - firstPos.z) * Time.deltaTime);
                MoveCamera(dif);
            }
        }

        if (currentSlide == SlidePhase.Stationary && began)
        {
            Vector3 dif = new Vector3((updatedPos.x - firstPos.x) * Time.deltaTime, 0.0f, (updatedPos.z - firstPos.z) * Time.deltaTime);
            MoveCamera(dif);
        }

        // On release after an anchored drag, the last gap becomes the coasting direction. A
        // release with no anchor just stops.
        if (currentSlide == SlidePhase.Ended)
        {
            if (began)
            {
                sliding = true;
                scrollDirection = updatedPos - firstPos;
            }
            else
            {
                sliding = false;
            }
            began = false;
            currentSlide = SlidePhase.None;
        }
    }

    void SlideCameraDesktop()
    {
        float axisValue = Input.GetAxis("Mouse ScrollWheel");
    }

    private SlidePhase currentSlide;

    /// <summary>
    /// The checks run in order, and a later one overrides an earlier one. None becomes Began. Moved
    /// with under 10 pixels of mouse travel since the last frame becomes Stationary. Travel of 10
    /// or more becomes Moved, and a button release makes the phase Ended.
    /// </summary>
    void SetSlide()
    {
        if (currentSlide == SlidePhase.None)
            currentSlide = SlidePhase.Began;

        if (currentSlide == SlidePhase.Moved && Vector2.Distance(oldMouse, newMouse) < 10.0f)
            currentSlide = SlidePhase.Stationary;

        if (Vector2.Distance(oldMouse, newMouse) >= 10.0f)
            currentSlide = SlidePhase.Moved;

        if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(2))
            currentSlide = SlidePhase.Ended;
    }

    /// <summary>
    /// Subtracts the offset from the rig's position, which is the camera's parent. It then clamps x
    /// to -60 through 200 and z to -70 through 200, and leaves y unchanged.
    /// </summary>
    void MoveCamera(Vector3 updatedPosition)
    {
        Vector3 clampPos = mainCamera.transform.parent.position;
        Vector3 tempClamp = clampPos - updatedPosition;
        float xClamped = Mathf.Clamp(tempClamp.x, minMovementX, maxMovementX);
        float zClamped = Mathf.Clamp(tempClamp.z, minMovementZ, maxMovementZ);
        tempClamp.x = xClamped;
        tempClamp.z = zClamped;

        if (mainCamera.transform.parent.position != (firstPos - updatedPos) + camera.transform.parent.position)
        {
            mainCamera.transform.parent.position = tempClamp;
        }
    }

    void Slide()
    {
        // Each frame the rig moves by twice deltaTime times the direction, and the direction then
        // shrinks by 5%. A direction of length 10 drops below 0.5 after 59 frames, which ends the
        // coast.
        Vector3 dif = scrollDirection * Time.deltaTime * 2;
        MoveCamera(dif);
        scrollDirection *= 0.95f;

        if (scrollDirection.magnitude < 0.5f)
        {
            sliding = false;
        }
    }

    /// <summary>
    /// Stops coasting and drops the drag anchor. The drag phase itself is not reset here.
    /// </summary>
    public void Clear()
    {
        sliding = false;
        began = false;
    }
}
