/*
 * Keeps a screen-space UI element over a world object. Setting Target places it at once, and every
 * Update projects the target through Camera.main into screen coordinates and moves this transform
 * there.
 */
using UnityEngine;

public class GuiFixPosition : MonoBehaviour
{
    private Transform _target;
    public float OffSet;
    public Transform Target
    {
        get { return _target; }
        set
        {
            _target = value;
            SetOnPosition(_target);
        }
    }


    // Use this for initialization
    void Start()
    {
        if (Target)
        {
            SetOnPosition(Target);
        }
    }


    // Update is called once per frame
    void Update()
    {
        if (Target)
        {
            SetOnPosition(Target);
        }
    }

    public void SetOnPosition(Transform target)
    {
        Vector3 onScrenPoint = Camera.main.WorldToScreenPoint(target.position);
        if (OffSet > 0.0f)
        {
            // Raises the point by OffSet percent of its own screen y. Example: y=300 and OffSet 10
            // give 330, so the lift grows toward the top of the screen.
            onScrenPoint.y = onScrenPoint.y + ((onScrenPoint.y / 100.0f) * OffSet);
        }
        transform.position = onScrenPoint;
    }
}
