/*
 * Colours this object's Image each frame by where the pointer is: green when the first touch is
 * over UI, blue when the mouse pointer is over UI, red otherwise. The static State setter also
 * raises a static StateChanged event, and every live indicator handles it by painting green or
 * red. Because Update repaints unconditionally, that colour lasts only until the next Update.
 */
using Assets.Scripts.Interfaces;
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Time = UnityEngine.Time;

public class DebugIndicator : MonoBehaviour
{
    private Image image;
    private static bool _state;

    private static event Action StateChanged;

    public static bool State
    {
        get { return _state; }
        set
        {
            _state = value;
            if (StateChanged != null) StateChanged();
        }
    }

    
    
    private Color ActiveColor = Color.green;
    private Color InactiveColor = Color.red;

    // Use this for initialization
    void Start()
    {
        
        image = GetComponent<Image>();
        StateChanged += DebugIndicator_StateChanged;
    }

    void DebugIndicator_StateChanged()
    {
        if (_state)
            image.color = ActiveColor;
        else
            image.color = InactiveColor;
    }

    void OnDestroy()
    {
        // The event is static, so without this it would keep calling into this destroyed
        // component.
        StateChanged -= DebugIndicator_StateChanged;
    }



    // Update is called once per frame
    void Update()
    {
        // Touch is tested first, so a touch over UI shows green and returns before the blue mouse
        // test.
        if (Input.touchCount > 0)
        {

            Touch touch = Input.GetTouch(0);
            bool result = EventSystem.current.IsPointerOverGameObject(touch.fingerId);
            if (result)
            {
                image.color = ActiveColor;
                return;
            }

        }
        bool second = EventSystem.current.IsPointerOverGameObject();
        if (second)
        {
            image.color = Color.blue;
            return;
        }

        image.color = InactiveColor;


    }

    

    
}
