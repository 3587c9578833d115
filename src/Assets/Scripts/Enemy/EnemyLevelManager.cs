/*
 * Runs the level's waves. Start subscribes to the wave button and to enemy-count changes. It reads
 * every EnemyWaveConfigurator on the WAVE_HOLDER object into a queue in component order, and
 * collects the EnemySpawn of each SPAWN_CALLER_MARK object. A wave is dequeued and split across
 * the spawns when the button is pressed, or when LevelStats reports zero enemies while waves
 * remain. NewEnemysInWave reports each dispatched wave's size.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Enemy
{
    public class EnemyLevelManager : MonoBehaviour
    {
        public static EnemyLevelManager Current;
        public static event Action<int> NewEnemysInWave;

        /// <summary>
        /// Waves are dequeued as they are sent, so WaveCount is the number still waiting.
        /// </summary>
        private readonly Queue<EnemyWave> _wavesQueue = new Queue<EnemyWave>();
        private List<EnemySpawn> _enemySpawns = new List<EnemySpawn>();
        

        public bool Started
        {
            get; 
            private set;
        }

        public int WaveCount { get { return _wavesQueue.Count; } }

        private void Awake()
        {
            // Set in Awake so other scripts can reach the instance from their own Start.
            Current = this;
        }
        void Start()
        {
            WaveCaller.WaveCalled += WaveCaller_WaveCalled;
            LevelStats.TotalEnemyCountChanged += LevelStats_EnemyCountChanged;
            GetAllEnemyWaves();
            BindReferences();
        }

        void OnDestroy()
        {
            WaveCaller.WaveCalled -= WaveCaller_WaveCalled;
            LevelStats.TotalEnemyCountChanged -= LevelStats_EnemyCountChanged;
        }

        void BindReferences()
        {
            // The EnemySpawn of each tagged object is added as found, including null if the object
            // has none.
            List<GameObject> indicators = GameObject.FindGameObjectsWithTag("SPAWN_CALLER_MARK").ToList();
            List<EnemySpawn> spawns = new List<EnemySpawn>();
            indicators.ForEach(x =>
                {
                    EnemySpawn spawn = x.GetComponent<EnemySpawn>();
                    spawns.Add(spawn);
                }
            );
            _enemySpawns = spawns;
        }

        void LevelStats_EnemyCountChanged()
        {
            // Both conditions are needed: no enemies left and at least one wave waiting.
            if (LevelStats.TotalEnemyCount == 0 && _wavesQueue.Count > 0)
            {
                Logger.Log("All Enemys killed, sending next wave");
                SendWave();
            }
        }

        private void WaveCaller_WaveCalled(WaveCaller obj)
        {
            // The first press sends a wave through StartLevel and marks the level started; later
            // presses send the next wave directly.
            if (!Started)
            {
                StartLevel();
                Started = true;
            }
            else
            {
                SendWave();
            }
        }


        public void StartLevel()
        {
            SendWave();
        }

        public void SendWave()
        {
            // Once every wave has been sent, further calls do nothing.
            if (_wavesQueue.Count == 0)
            {
                // we have sended all the waves 
                return;
            }
            EnemyWave wave = _wavesQueue.Dequeue();

            DispatchEnemys(_enemySpawns, wave);
        }


        void DispatchEnemys(List<EnemySpawn> spawns, EnemyWave wave)
        {
            // counter is 1-based, so spawns.Count - counter + 1 is how many spawns, this one
            // included, still share the remaining enemies.
            int counter = 1;
            List<EnemyModel> enemyList = wave.EnemyModels;
            if (NewEnemysInWave != null)
                NewEnemysInWave(enemyList.Count);
            spawns.ForEach(x =>
                {

                    // is the last one
                    bool last = (counter == spawns.Count);
                    if (last)
                    {
                        x.AddEnemys(enemyList);
                    }
                    else
                    {
                        // Each spawn except the last takes remaining/spawnsLeft. Example, 7
                        // enemies over 3 spawns: the first takes 7/3 = 2, the second 5/2 = 2, and
                        // the last gets the remaining 3. The models are removed from
                        // wave.EnemyModels itself, so the wave's list is emptied.
                        List<EnemyModel> enemysToaddd = enemyList.Take(enemyList.Count / (spawns.Count - counter + 1)).ToList();
                        enemysToaddd.ForEach(a =>
                            {
                                enemyList.Remove(a);
                            }
                        );
                        x.AddEnemys(enemysToaddd);
                    }

                    counter++;
                }
            );
        }

        public void GetAllEnemyWaves()
        {
            // With no holder the queue stays empty and SendWave never dispatches anything.
            GameObject container = GameObject.FindGameObjectWithTag("WAVE_HOLDER");

            if (container == null)
            {
                Logger.Log("No WAVE_HOLDER element on map");

                return;
            }
            // Waves are queued in the order the configurators sit on the holder object.
            var waveControllors = container.GetComponents<EnemyWaveConfigurator>().ToList<EnemyWaveConfigurator>();

            // creating waves from wave configurators
            waveControllors.ForEach(x =>
                {
                    EnemyWave wave = x.GetWave();
                    _wavesQueue.Enqueue(wave);
                }
            );
        }


    }
}
