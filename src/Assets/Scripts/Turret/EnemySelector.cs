using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Enums;
using UnityEngine;

namespace Assets.Scripts.Turret
{
    /// <summary>
    /// Select enemy type by selector type 
    /// </summary>
    /// <remarks>Making this class extendable creates too many parametres, so it s not so extendable</remarks>
    internal class EnemySelector
    {
        /// <summary>
        /// Create enemy selector for turret
        /// </summary>
        /// <param name="selector"></param>
        /// <param name="enemysInRange"></param>
        /// <param name="position">Turret position</param>
        public EnemySelector(TurretEnemyChooseEnum selector, List<Collider> enemysInRange, Vector3 position)
        {
            // The list is stored by reference, so later changes to it by the caller show up in
            // SelectEnemy.
            Selector = selector;
            EnemysInRange = enemysInRange;
            Position = position;
        }

        /// <summary>
        /// Turret filter type
        /// </summary>
        public TurretEnemyChooseEnum Selector { get; private set; }
        /// <summary>
        /// Enemys in turret range
        /// </summary>
        public List<Collider> EnemysInRange { get; private set; }
        /// <summary>
        /// Position for distance calc
        /// </summary>
        public Vector3 Position { get; private set; }

        /// <summary>
        /// Select enemy by specified criteria
        /// </summary>
        /// <returns></returns>
        public Transform SelectEnemy()
        {
            // An empty range yields null, and callers must handle having no target. First() below
            // would throw on an empty list.
            if (EnemysInRange.Count == 0) return null;

            Transform result;
            // Every selector value, including unknown ones, picks the collider nearest to
            // Position. OrderBy is stable, so ties keep list order.
            switch (Selector)
            {
                case TurretEnemyChooseEnum.Closest:
                    result = EnemysInRange.OrderBy(x => Vector3.Distance(Position, x.transform.position)).First().transform;
                    break;
                default:
                    result = EnemysInRange.OrderBy(x => Vector3.Distance(Position, x.transform.position)).First().transform;
                    break;
            }
            return result;

        }

    }
}
