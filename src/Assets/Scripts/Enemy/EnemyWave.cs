/*
 * Holds one wave's enemies. EnemyModels is the list the level manager splits and empties; Enemys
 * is a plain type list.
 */
using Assets.Scripts.Enums;
using System.Collections.Generic;

namespace Assets.Scripts.Enemy
{

    public class EnemyWave
    {
        public List<EnemyEnum> Enemys = new List<EnemyEnum>();
        public List<EnemyModel> EnemyModels = new List<EnemyModel>();

        public static class Factory
        {
            /// <summary>
            /// Fills only Enemys, so EnemyModels stays empty and dispatching this wave sends
            /// nobody.
            /// </summary>
            public static EnemyWave CreateExample()
            {
                return new EnemyWave()
                {
                    Enemys = new List<EnemyEnum>() { EnemyEnum.Mock, EnemyEnum.Mock }
                };
            }
        }
    }
}
