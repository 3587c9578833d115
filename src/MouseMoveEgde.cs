/*
 * Scrolls the main camera when the mouse is within Boundary pixels of a screen edge. Each frame,
 * CheckMouseOnEdge lists every edge the pointer is near, so a corner gives two. MoveTowardEdge
 * then translates the camera in world space once per listed edge, at Speed units per second.
 */
using Assets.Scripts.Utils;
using System.Collections.Generic;
using UnityEngine;

public class MouseMoveEgde : MonoBehaviour
{

    public float Speed = 2;
    public int Boundary = 50;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
       var edges= CheckMouseOnEdge();
        Move(edges);
	}

    void Move(List<ScreenEdge> edges)
    {
        edges.ForEach(MoveTowardEdge);
       
    }

    void MoveTowardEdge(ScreenEdge edge)
    {
        float zMove = 0;
        float xMove = 0;
        switch (edge)
        {                
            case ScreenEdge.Top:
                zMove--;                
                break;
            case ScreenEdge.Bottom:
                zMove++;
                break;
            case ScreenEdge.Right:
                xMove ++;
                break;
            case ScreenEdge.Left:
                xMove --;
                break;
        }

        // Scaling by deltaTime keeps speed per second independent of frame rate, e.g. Speed 2 at
        // 0.02 s moves 0.04 units.
        zMove *= Time.deltaTime * Speed;
        xMove *= Time.deltaTime * Speed;
        // The vector is (zMove, 0, xMove), so top and bottom move along world x and left and right
        // along world z. Top gives −x and Right gives +z.
        Camera.main.transform.Translate(new Vector3(zMove,0,xMove), Space.World);
    }


    List<ScreenEdge> CheckMouseOnEdge()
    {
        List<ScreenEdge> edges = new List<ScreenEdge>();
        // With width 1920 and Boundary 50, x above 1870 counts as Right and below 50 as Left.
        // Mouse y is measured from the bottom, so the Top test uses height minus Boundary.
        if(Input.mousePosition.x > Screen.width - Boundary)
        {
            edges.Add(ScreenEdge.Right);
        }

        if (Input.mousePosition.x < 0 + Boundary)
        {
            edges.Add(ScreenEdge.Left);
        }

        if (Input.mousePosition.y > Screen.height - Boundary)
        {
            edges.Add(ScreenEdge.Top);
        }

        if (Input.mousePosition.y < 0 + Boundary)
        {
            edges.Add(ScreenEdge.Bottom);
        }
        return edges;
    }

    /// <summary>
    /// Each axis is clamped separately into MinBounds..MaxBounds; the height is left alone.
    /// </summary>
    void CheckInBounds()
    {
        var cam = Camera.main;
        if(cam.transform.position.x < MapBounds.MinBounds.x)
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
