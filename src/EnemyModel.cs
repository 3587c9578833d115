/*
 * Plain data for one enemy to spawn: its type, health value and kill money.
 */
using Assets.Scripts.Enums;
using UnityEngine;

public class EnemyModel
{
    public Assets.Scripts.Enums.EnemyEnum Type { get; set; }
    public int HealthModifier { get; set; }
    public int MoneyModifier { get; set; }
}
