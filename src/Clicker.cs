/*
 * Turns a "Fire1" press into clicks on 3D objects. Each frame, Update does nothing if the clicker
 * is disabled, there is no main camera, or the pointer is over UI. Otherwise it casts a ray of up
 * to 10000 units from the mouse position and calls Click once on every distinct IClickable found
 * on the hit transform, its children and its parents. A miss, or a hit with no IClickable, raises
 * the static OnClickNothing event with this instance. The static Enable and Disable act on the
 * instance stored by Start, so they need a Clicker whose Start has run.
 */
using Assets.Scripts.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Clicker : MonoBehaviour
{
    private static Clicker clicker;
    
    private EventSystem EventSystem;
    public bool IsEnabled { get; private set; }
    // Use this for initialization
    void Start()
    {
        clicker = this;
        IsEnabled = true;
        EventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!IsEnabled)
        {
            return;
        }

        if (!Input.GetButtonDown("Fire1"))
        {
            return;
        }
        if (Camera.main == null)
        {
            return;
        }

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Clicks that land on UI stop here, so pressing a button does not also click the world
        // behind it.
        if (CheckGuiClicked())
        {
            return;
        }
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit,10000))
        {
            var tr = hit.transform;
            // GetComponentsInChildren and GetComponentsInParent both include the transform's own
            // components, so one component can be gathered up to three times.
            var clList = tr.GetComponentsInChildren<IClickable>(); // From child
            var clList2 = tr.GetComponents<IClickable>(); //Inline
            var clList3 = tr.GetComponentsInParent<IClickable>(); // From parent
            List<IClickable> clicakbles = new List<IClickable>(clList.ToList());
            clicakbles.AddRange(clList2);
            clicakbles.AddRange(clList3);
            // Distinct drops those repeats, so each component's Click runs only once per press.
            clicakbles = clicakbles.Distinct().ToList();
            clicakbles.ToList().ForEach(x => x.Click());
            bool any = clicakbles.Any();
            if (!any)
            {
                ClickNothing();
            }

        }
        else
        {
            ClickNothing();
        }
    }

    bool CheckGuiClicked()
    {
        bool result = EventSystem.current.IsPointerOverGameObject();
        // Without an argument, IsPointerOverGameObject tests the mouse pointer, so on touch
        // screens the first touch's fingerId is checked as well.
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            bool second = EventSystem.current.IsPointerOverGameObject(touch.fingerId);
            return result || second;
        }
        return result;
    }

    public static event Action<Clicker> OnClickNothing;

    private void ClickNothing()
    {
        if (OnClickNothing != null)
        {
            OnClickNothing(this);
        }
    }

    /// <summary>
    /// Needs a started Clicker, because the static field stays null until Start has run.
    /// </summary>
    public static void Disable()
    {
        clicker.IsEnabled = false;
    }

    public static void Enable()
    {
        clicker.IsEnabled = true;
    }
}
