/*
 * Moves the main camera from gestures, mouse and scroll wheel. IT_Gesture drag and pinch handlers
 * only set speeds (orbitSpeedX, orbitSpeedY, zoomSpeed), and Update applies them. Zoom changes the
 * camera height dist within MinZoom..MaxZoom; drags pan while one touch, or a mouse button, is
 * held away from UI. All speeds decay each frame, so motion eases out after input stops, and the
 * position is then clamped to MapBounds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Assets.Scripts.Utils;
using UnityEngine.UI;
using Assets.Scripts.Interfaces;

public class TouchMove : MonoBehaviour
{ 


	public bool MoveEnabled = true;
	
	public float XSpeed = 0.02f;
    public float YSpeed = 0.02f;

    public float MouseXSpeed = 2;
    public float MouseYSpeed = 2;

    public float TouchXSpeed = 2;
    public float TouchYSpeed = 2;
    
	
	public float MaxZoom = 40;
	public float MinZoom = 10;

	public float ZoomSpeedModifier = 1;
    private float zoomSpeed = 1;
	
	public float panSpeedModifier = 1;
    
	float dist;
	float orbitSpeedX;
	float orbitSpeedY;

    
    void Start()
	{
		// Zoom is the camera's y height, starting from its scene height.
		dist = Camera.main.transform.position.y;
		IT_Gesture.onDraggingE += IT_Gesture_onDraggingE;
		IT_Gesture.onPinchE += ItGestureOnOnPinchE ;
        
    }

    void OnDestroy()
    {
        IT_Gesture.onDraggingE -= IT_Gesture_onDraggingE;
        IT_Gesture.onPinchE -= ItGestureOnOnPinchE;
    }
    


    private void ItGestureOnOnPinchE(PinchInfo pi)
    {
        // Dividing by the DPI factor makes equal finger travel zoom equally across screen
        // densities.
        zoomSpeed -= (pi.magnitude * ZoomSpeedModifier ) / IT_Gesture.GetDPIFactor();

       
    }

    void IT_Gesture_onDraggingE(DragInfo dragInfo)
    {
        if (dragInfo.isMouse && dragInfo.index == 1)
        {
            OnMFDragging(dragInfo);
        }
        else
        {
            // The drag's y becomes orbitSpeedX and its x becomes orbitSpeedY; Update swaps them
            // back when calling MoveCamera.
            dragInfo.delta /= IT_Gesture.GetDPIFactor();
            orbitSpeedX = -dragInfo.delta.y * XSpeed;
            orbitSpeedY = dragInfo.delta.x * YSpeed;
        }
        
    }


    void OnMFDragging(DragInfo dragInfo)
    {
        
    }
    
    void Update(){

        if (MoveEnabled)
        {
            // E.g. zoomSpeed 500 at deltaTime 0.02 lowers dist by 0.1 before the clamp.
            dist -= (Time.deltaTime * zoomSpeed) * 0.01f;
            dist = Mathf.Clamp(dist, MinZoom, MaxZoom);
            zoomSpeed += Input.GetAxis("Mouse ScrollWheel") * 500 * ZoomSpeedModifier;

            // At 50 fps the factor is 0.92, so each speed shrinks by about 8% per frame.
            zoomSpeed *= (1.0f - Time.deltaTime * 4);

            orbitSpeedX *= (1.0f - Time.deltaTime * 4);
            orbitSpeedY *= (1.0f - Time.deltaTime * 4);

            Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, dist, Camera.main.transform.position.z);



            if (Input.touchCount == 1)
            {
                Touch touch = Input.GetTouch(0);
                
                bool result = EventSystem.current.IsPointerOverGameObject(touch.fingerId);
                // A touch over UI returns here, skipping CheckInBounds for this frame, but zoom
                // has already been applied.
                if (result)
                {
                    return;
                }
                MoveCamera(orbitSpeedY * TouchYSpeed, orbitSpeedX * TouchXSpeed);
            }
            else
            if ((Input.GetMouseButton(0) | Input.GetMouseButton(1)) & !EventSystem.current.IsPointerOverGameObject())
            {
                MoveCamera(orbitSpeedY, orbitSpeedX);
            }
            CheckInBounds();
        }
            
         

    }

    void MoveCamera(float x,float y)
    {
        var cam = Camera.main;
        if(cam!=null)
        {
            // XSpeed and YSpeed are applied a second time here. With the defaults, a drag delta x
            // of 100 gives orbitSpeedY 2, then 4 after TouchYSpeed, then xMove −0.08.
            float xMove = x * XSpeed * -1;
            float zMove = y* YSpeed ;
            cam.transform.Translate(new Vector3(xMove, 0, zMove), Space.World);
        }
    }
    /// <summary>
    /// Like MapBounds, this clamps x and z separately and never changes the zoom height.
    /// </summary>
    void CheckInBounds()
    {
        var cam = Camera.main;
        if (cam.transform.position.x < MapBounds.MinBounds.x)
        {
            cam.transform.position = new Vector3(MapBounds.MinBounds.x, cam.transform.position.y, cam.transform.position.z);
        }
        if (cam.transform.position.z < MapBounds.MinBounds.z)
        {
            cam.transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y, MapBounds.MinBounds.z);
        }


        if (cam.transform.position.x > MapBounds.MaxBounds.x)
        {
            cam.transform.position = new Vector3(MapBounds.MaxBounds.x, cam.transform.position.y, cam.transform.position.z);
        }
        if (cam.transform.position.z > MapBounds.MaxBounds.z)
        {
            cam.transform.position = new Vector3(cam.transform.position.x, cam.transform.position.y, MapBounds.MaxBounds.z);
        }
    }
    
}
