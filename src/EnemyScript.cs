/*
 * Core enemy: hit points, damage, death and movement. EnemySpawn calls SetModifications right
 * after Instantiate, before Start, which writes _hp directly. Start then takes that value as
 * MaxHp, checks the element lists, sets the agent speed, raises EnemyCreated and a first
 * HpChanged, and plays the run animation. Update moves toward the navigator's target while alive.
 * TakeDamage lowers Hp, whose setter raises HpChanged, and calls Die at zero or below. Die raises
 * the per-instance, then the static death event and destroys the object. Banish takes the same
 * path.
 */
using Assets.Scripts.Enums;
using Assets.Scripts.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(UnityEngine.NavMeshAgent))]
[RequireComponent(typeof(EnemyNavigator))]
[RequireComponent(typeof(EnemyAnimator))]
public class EnemyScript : MonoBehaviour, IClickable
{
    public int Armor;
    public Transform Model;
    public Assets.Scripts.Enums.EnemyEnum EnemyType;

    UnityEngine.NavMeshAgent agent;
    EnemyAnimator _enemyAnimator;
    EnemyNavigator navigator;

    public static event Action<EnemyScript> EnemyDied;
    public static event Action<EnemyScript> EnemyCreated;
    /// <summary>
    /// Per-instance death event, raised before the static EnemyDied.
    /// </summary>
    public event Action EnemyDiedInsta;

    public event Action HpChanged;
    public float Hp
    {
        get
        {
            return _hp;
        }

        set
        {
            // HpChanged fires on every assignment, even when the value is unchanged.
            _hp = value;
            if (HpChanged != null)
                HpChanged();
        }
    }

    public float MaxHp
    {
        get;
        private set;
    }


    /// <summary>
    /// Default health, used as MaxHp when SetModifications is never called.
    /// </summary>
    private float _hp = 100.0f;
    public float Speed = 1.0f;
    public int BanishCost = 100;
    public int KillMoney = 10;
    public List<Assets.Scripts.Enums.ElementalsEnum> Weakness = new List<ElementalsEnum>();
    public List<Assets.Scripts.Enums.ElementalsEnum> Invulnerability = new List<ElementalsEnum>();

    bool _alive = true;
    // Use this for initialization
    void Start()
    {

        // Must come first in Start, so MaxHp matches the health set by SetModifications.
        MaxHp = Hp;
        // Validate only logs; the enemy runs whatever the result.
        Validate();
        navigator = GetComponent<EnemyNavigator>();
        agent = GetComponent<UnityEngine.NavMeshAgent>();
        agent.speed = Speed;
        _enemyAnimator = GetComponent<EnemyAnimator>();
        if (EnemyCreated != null)
            EnemyCreated(this);

        // The first HpChanged lets listeners such as the health bar draw the starting value.
        if (HpChanged != null)
            HpChanged();
        _enemyAnimator.Run();
    }


    void Update()
    {
        // After Die, movement stops even before the object is actually destroyed.
        if (!_alive)
        {
            return;
        }
        Move();
    }

    public void Move()
    {
        if (navigator.CurrentTarget)
        {
            agent.SetDestination(navigator.CurrentTarget.position);
        }
    }

    /// <summary>
    /// True if enemy has no invalid attribues
    /// </summary>
    public bool Validate()
    {
        bool isValid = true;
        // Each element in both Weakness and Invulnerability logs its own warning; a single overlap
        // is enough to make the result false.
        this.Invulnerability.ForEach(x =>
        {
            if (this.Weakness.Contains(x))
            {
                Logger.LogWarning(string.Format("Warning ! Enemy contains {0} in weakness and invuleabilities.", x.ToString()));

                isValid = false;

            }
        });

        if (!isValid)
        {
            Logger.LogWarning("Warning ! Enemy is invalid");
            return false;
        }
        return true;
    }

    /// <summary>
    /// This one tell us an enemy that we took damage
    /// </summary>
    /// <param name="amount"></param>
    public void TakeDamage(ElementalsEnum type, float amount)
    {
        // A dead enemy ignores further hits, so death events fire once.
        if (!_alive)
            return;
        // Example: Hp 10 and amount 15 give -5; HpChanged fires with -5, then Die runs.
        Hp -= amount;
        if (Hp <= 0)
        {
            Die();
        }
    }

    private void Die()
    {
        // Cleared before raising events, so handlers that deal damage cannot re-enter Die.
        this._alive = false;
        // An exception thrown by a handler is logged and the object is still destroyed.
        try
        {
            if (EnemyDiedInsta != null)
                EnemyDiedInsta();

            if (EnemyDied != null)
                EnemyDied(this);
        }
        catch (Exception ex)
        {
            Logger.LogError(ex.ToString());
        }
        Destroy(this.gameObject);
    }

    public void Banish()
    {
        Die();
    }

    public void Click()
    {

    }

    public void SetModifications(EnemyModel model)
    {
        SetHealtModification(model.HealthModifier);

        KillMoney = model.MoneyModifier;
        // Kill money is at least 1; a MoneyModifier of 0 from an integer-divided wave cash becomes
        // 1.
        if (KillMoney < 1)
        {
            KillMoney = 1;

        }
    }

    private void SetHealtModification(int value)
    {
        // Writes the field directly, so no HpChanged is raised here; health is at least 1.
        _hp = value;
        if (_hp < 1f)
        {
            _hp = 1f;
        }
    }
}
