/*
 * Inspector description of one wave: up to three count and type slots, plus one health value and a
 * total cash amount for the wave. Each GetWave call builds a new EnemyWave with count models for
 * every slot whose type is not None. Each model gets EnemyHeathModifier as its health and an equal
 * share of WaveCash as its kill money. EnemyLevelManager calls it once for each configurator on
 * the wave holder.
 */
using Assets.Scripts.Enemy;
using Assets.Scripts.Enums;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemyWaveConfigurator : MonoBehaviour
{
    public int EnemyCount1;
    public EnemyEnum EnemyType1;
    public int EnemyCount2;
    public EnemyEnum EnemyType2;
    public int EnemyCount3;
    public EnemyEnum EnemyType3;

    public int EnemyHeathModifier = 10;
    public int WaveCash = 20;



    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public EnemyWave GetWave()
    {
        return CreateWave();
    }

    private EnemyWave CreateWave()
    {
        EnemyWave wave = new EnemyWave();

        int moneyModifier = CalculateCash(WaveCash);
        wave.EnemyModels.AddRange(CreateModel(EnemyCount1, EnemyType1, EnemyHeathModifier,moneyModifier));
        wave.EnemyModels.AddRange(CreateModel(EnemyCount2, EnemyType2, EnemyHeathModifier,moneyModifier));
        wave.EnemyModels.AddRange(CreateModel(EnemyCount3, EnemyType3, EnemyHeathModifier, moneyModifier));

        if (wave.EnemyModels.Count == 0)
        {
            Debug.LogWarning("Warning ! Empty wave created !");
        }
        return wave;
    }

    public int CalculateCash(int waveCash)
    {
       int enemyCount = 0;
       // Only slots with a real type count. Example: counts 3, 2, 5 with types set, set, None and
       // WaveCash 20 give 5 enemies and 20/5 = 4 each. Integer division drops the remainder, so 20
       // over 3 enemies pays 6 each.
       if(EnemyType1 != EnemyEnum.None)  {enemyCount = enemyCount + EnemyCount1;};
       if(EnemyType2 != EnemyEnum.None)  {enemyCount = enemyCount + EnemyCount2;};
       if(EnemyType3 != EnemyEnum.None)  {enemyCount = enemyCount + EnemyCount3;};

       // An empty wave returns 0 rather than dividing by zero.
       if (enemyCount == 0)
       {
           return 0;
       }

       return waveCash/enemyCount;
    } 

    List<EnemyModel> CreateModel(int count, EnemyEnum type, int enemyHeathModifier, int cashModifier)
    {
        List<EnemyModel> list = new List<EnemyModel>();
        for (int i = 0; i < count; i++)
        {
            EnemyModel model = new EnemyModel()
            {
                Type = type,
                HealthModifier = enemyHeathModifier,
                MoneyModifier  =  cashModifier               
            };
            // None slots yield no models, and a count of zero or below skips the loop entirely.
            if (model.Type != EnemyEnum.None)
            {
                list.Add(model);
            }
        }

        return list;
    }


}
