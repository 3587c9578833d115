/*
 * Publishes static camera limits in world x and z. MinBounds comes from the east and south border
 * values. MaxBounds is the size of the terrain tagged "TERRAIN" minus the west and north values.
 * It is recomputed every frame, so inspector edits apply at once; e.g. a 500×500 terrain with
 * borders of 5 gives x and z from 5 to 495.
 */
using UnityEngine;

public class MapBounds : MonoBehaviour
{
    public float BorderRadiusNorth = 5;
    public float BorderRadiusSouth = 5;
    public float BorderRadiusEast = 5;
    public float BorderRadiusWest = 5;
    
    
    public static Vector3 MinBounds { get; private set; }
    public static Vector3 MaxBounds { get; private set; }
    // Use this for initialization
    void Start()
    {
        CheckBounds();
    }

    // Update is called once per frame
    void Update()
    {
        CheckBounds();
    }

    private void CheckBounds()
    {

        MinBounds = new Vector3(BorderRadiusEast, 0, BorderRadiusSouth);

        var terrainObject = GameObject.FindGameObjectWithTag("TERRAIN");
        Terrain terr = terrainObject.GetComponent<Terrain>();
        // Without a Terrain component, MaxBounds keeps its previous value.
        if (terr == null) return;
        MaxBounds = terr.terrainData.size;
        // The y value stays at the terrain's height; only x and z are inset.
        MaxBounds = new Vector3(MaxBounds.x - BorderRadiusWest, MaxBounds.y, MaxBounds.z - BorderRadiusNorth);
    }
}
