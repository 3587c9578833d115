/*
 * Spawn point that releases queued enemy models one at a time. AddEnemys appends models to
 * ModelsInSpawns. Each Update, unless the map is paused, waits for _checker to report that
 * EnemySpawnDelay has elapsed. It then removes the oldest model and instantiates its prefab at
 * this transform. While paused, the checker is reset every frame. Models with no prefab are
 * dropped with a log message.
 */
using Assets.Scripts.Enemy;
using Assets.Scripts.Utils;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
public class EnemySpawn : MonoBehaviour
{
    IntervalChecker _checker;
    public System.TimeSpan EnemySpawnDelay = System.TimeSpan.FromSeconds(1f);
    public List<EnemyModel> ModelsInSpawns = new List<EnemyModel>();

    void Start()
    {
        _checker = new IntervalChecker(EnemySpawnDelay);
    }
    // Update is called once per frame
    void Update()
    {
        if (MapGovernor.IsPaused)
        {
            _checker.Reset();
            return;
        }

        // Nothing is spawned while the queue is empty.
        if (ModelsInSpawns.Count > 0 && _checker.CheckElapsed(specWaight: true))
            SpawnEnemy();
    }

    void SpawnEnemy()
    {
        // OK LEts take the first one
        EnemyModel model = ModelsInSpawns.First();
        // Removed before spawning, so a model without a prefab is still consumed.
        ModelsInSpawns.Remove(model);
        SpawnEnemy(model);

    }

    public void AddEnemys(List<EnemyModel> enemys)
    {
        Logger.Log("Adding enemys to spawn. Count :" + enemys.Count);
        ModelsInSpawns.AddRange(enemys);
    }



    public void SpawnEnemy(EnemyModel model)
    {
        Transform prefab = EnemyManager.SelectPrefab(model);
    
        if (!prefab)
        {
            Logger.Log("Null enemy to instatiate " + model.Type);
            return;
        }
        Transform instatiated = Instantiate(prefab, transform.position, transform.rotation);

        EnemyScript script = instatiated.GetComponent<EnemyScript>();
        // Runs before the new enemy's Start, so its health and money are in place when Start reads
        // them.
        script.SetModifications(model);
    }
}
