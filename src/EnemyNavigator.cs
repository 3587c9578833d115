/*
 * Steers an enemy along NAV_POINT waypoints and then to the MAIN_TOWER. Start finds every
 * waypoint, measures the NavMesh path length from the enemy's spawn position to each, sorts them
 * nearest first and targets the first. With no waypoints it targets the tower. EnemyScript reads
 * CurrentTarget every frame to set the agent's destination. Touching a waypoint's trigger removes
 * it and retargets the next one in the original order, or the tower once none remain. Unreachable
 * waypoints get float.MaxValue and sort last.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using System;

[RequireComponent(typeof(UnityEngine.NavMeshAgent))]

public class EnemyNavigator : MonoBehaviour
{

    UnityEngine.NavMeshAgent agent;
    List<WayPointHelper> NavPoints;
    public Transform CurrentTarget;

    /// <summary>
    /// Stops a second trigger from the same collider being handled twice in a row.
    /// </summary>
    Collider _lastToutched;

    void Start()
    {
        // The agent must be fetched before FindNavPoints, since CalculateDistance uses it.
        agent = GetComponent<UnityEngine.NavMeshAgent>();
        NavPoints = this.FindNavPoints();

        WayPointHelper first = NavPoints.FirstOrDefault();
        if (first != null)
        {
            CurrentTarget = first.WayPointScript.transform;
        }
        else
        {
            Debug.LogWarning("WARNING ! Enemy has no staring Nav Point");
            CurrentTarget = FindTower();
        }

    }

    /// <summary>
    /// Return ordered collection of waypoints relative to length of path to them
    /// </summary>
    /// <returns></returns>
    public List<WayPointHelper> FindNavPoints()
    {

        List<GameObject> points = GameObject.FindGameObjectsWithTag("NAV_POINT").ToList();

        List<WayPointHelper> wayPoints = new List<WayPointHelper>();

        points.ForEach(x =>
            {

                WayPointHelper newElement = new WayPointHelper();
                wayPoints.Add(newElement);
                // Distance is measured once, from where the enemy stands at Start.
                float distance = CalculateDistance(x.transform);
                newElement.Distance = distance;
                newElement.WayPointScript = x.GetComponent<WayPoint>();
                if (newElement.WayPointScript == null)
                {
                    // The helper is still kept in the list with a null script.
                    Debug.LogError("ERROR ! Waypoint dont have a WayPointScript. Object name :" + x.name);
                }

            }
        );

        // Nearest first; OrderBy is stable, so equal distances keep discovery order.
        wayPoints = wayPoints.OrderBy(x => x.Distance).ToList();
        return wayPoints;
    }

    private float CalculateDistance(Transform destination)
    {
        UnityEngine.NavMeshPath path = new UnityEngine.NavMeshPath();
        agent.CalculatePath(destination.position, path);
        if (path.status == UnityEngine.NavMeshPathStatus.PathComplete)
        {
            return PathLength(path);
        }

        Debug.LogWarning(string.Format("Cannot calculate path to x:{0} y:{1} z{2} ", destination.position.x,
                                destination.position.y, destination.position.z));

        // Unreachable or partial paths get the largest float, placing them after all reachable
        // points.
        return float.MaxValue;
    }


    /// <summary>
    /// Sums the lengths of the path's segments
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    private float PathLength(UnityEngine.NavMeshPath path)
    {
        float lng = 0.0f;
        // n corners form n-1 segments. Example: corners (0,0,0), (3,0,0), (3,4,0) give 3 + 4 = 7.
        // A path with fewer than two corners measures 0.
        for (int i = 0; i < path.corners.Length - 1; i++)
        {
            Vector3 x = path.corners[i];
            Vector3 y = path.corners[i + 1];
            lng += Vector3.Distance(x, y);
        }

        return lng;
    }


    public void OnNavPointTrigger(WayPoint wayPoint)
    {
        // Matches by reference. A waypoint that is not in the list logs a warning and leaves the
        // current target unchanged.
        WayPointHelper el = NavPoints.FirstOrDefault(x => x.WayPointScript == wayPoint);
        if (el == null)
        {
            Debug.LogWarning("Cannot remove waypoint in path ! No waypoint in collection");
            return;
        }
        NavPoints.Remove(el);

        // The next target comes from the Start-time ordering; distances are not recomputed.
        WayPointHelper first = NavPoints.FirstOrDefault();
        if (first != null)
        {
            CurrentTarget = first.WayPointScript.transform;
        }
        else
        {
            CurrentTarget = FindTower();
        }
    }

    public Transform FindTower()
    {
        GameObject[] towers = GameObject.FindGameObjectsWithTag("MAIN_TOWER");
        if (towers.Length > 1)
        {
            // With several towers, only the first one found is used.
            Debug.LogError("Warning ! Tower count more than 1");
        }

        if (towers.Length == 0)
        {
            Debug.LogError("Warning ! No tower on map");
            // A null target makes EnemyScript.Move skip setting a destination.
            return null;
        }

        return towers[0].transform;
    }


    void OnTriggerEnter(Collider other)
    {
        if (other == _lastToutched)
        {
            return;
        }

        // Only colliders carrying a WayPoint count; other triggers are ignored and do not update
        // _lastToutched.
        WayPoint point = other.GetComponent<WayPoint>();
        if (point)
        {
            _lastToutched = other;
            OnNavPointTrigger(point);
        }

    }
}

/// <summary>
/// Pairs a waypoint with its path length from the enemy so the list can be sorted.
/// </summary>
public class WayPointHelper
{
    public float Distance { get; set; }
    public WayPoint WayPointScript { get; set; }
}
