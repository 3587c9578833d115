/*
 * Maps enemy types to prefabs assigned in the inspector. Start stores the instance in the static
 * Manager, which the static SelectPrefab reads, so lookups work only after that Start has run.
 * Each listed EnemyEnum case returns its matching field. Any other type logs a warning and returns
 * null, which EnemySpawn checks before instantiating.
 */
using Assets.Scripts.Enums;
using UnityEngine;
namespace Assets.Scripts.Enemy
{
    public class EnemyManager : MonoBehaviour
    {

        public Transform MockPrefab;
        public Transform BatBlue;
        public Transform BatGreen;
        public Transform BatRed;
        public Transform BugBlue;
        public Transform BugGreen;
        public Transform BugPurple;
        public Transform BugRed;


        public static EnemyManager Manager;


        void Start()
        {
            Manager = this;
        }

        public static Transform SelectPrefab(EnemyModel model)
        {
            switch (model.Type)
            {
                case EnemyEnum.Mock:
                    return Manager.MockPrefab;

                case EnemyEnum.BatBlue:
                    return Manager.BatBlue;

                case EnemyEnum.BatGreen:
                    return Manager.BatGreen;

                case EnemyEnum.BatRed:
                    return Manager.BatRed;

                case EnemyEnum.BugBlue:
                    return Manager.BugBlue;

                case EnemyEnum.BugGreen:
                    return Manager.BugGreen;

                case EnemyEnum.BugPurple:
                    return Manager.BugPurple;

                case EnemyEnum.BugRed:
                    return Manager.BugRed;
            }
            // Reached for any type without a case, for example EnemyEnum.None.
            Logger.LogWarning("WARNING ! No prefab for selected model");
            return null;
        }
    }
}
