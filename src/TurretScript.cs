/*
 * Drives one turret each frame. It drops a target that left Range, searches for a new one at most
 * every 100 ms, turns the Turret transform toward it, and fires when the reload timer allows.
 * Targets are tagged colliders found by a sphere overlap. When more than one is found,
 * EnemySelector chooses by ChooseEnumType. A shot deals instant damage through the target's
 * EnemyScript or spawns a projectile, then emits particles, plays sound and raises the static
 * GunFired event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Enums;
using Assets.Scripts.Turret;
using Assets.Scripts.Utils;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class TurretScript : MonoBehaviour {
    public TurretEnemyChooseEnum ChooseEnumType;
    public bool NonRotatingTurret;
    public float ShootAngle = 10f;
    public float Range = 10f;
    public float RotationSpeed = 1f;
    public float Damage = 60f;
    public int ReloadTimeMs = 1500;
    public TurretFireType FireType = TurretFireType.Instant;
    public Transform Projectile;
    public Transform ProjectileSpawn;
    private AudioSource _audioSource;
    public bool ConstantFireSound;
    /// <summary>
    /// Throttles target searches to one per 100 ms. Update resets it on paused frames.
    /// </summary>
    private readonly IntervalChecker _checker = new IntervalChecker(TimeSpan.FromMilliseconds(100));
    private EnemyScript _enemyScript;
    private List<ParticleSystem> emitters = new List<ParticleSystem>();
    public Transform Turret;
    /// <summary>
    /// Built in Init from ReloadTimeMs, so changing ReloadTimeMs after Start has no effect.
    /// </summary>
    private IntervalChecker _realoader;
    private Transform _enemy;

    #region Events

    public static event Action<TurretScript> GunFired;

    #endregion

    #region Props

    /// <summary>
    /// Caches the EnemyScript whenever the target changes, so instant shots need no lookup. Setting
    /// null clears both fields.
    /// </summary>
    private Transform Enemy {
        get { return _enemy; }
        set {
            _enemyScript = null;
            _enemy = value;
            if (_enemy) {
                _enemyScript = _enemy.GetComponent<EnemyScript>();
                if (!_enemyScript) {
                    Debug.LogError("ERROR ! Enemy dont have EnemyScript component");
                }
            }
        }
    }

    #endregion

    // Use this for initialization
    private void Start() {
        Init();
    }

    private void Init() {
        if (!Turret) {
            Turret = Helper.FindRecursive(transform, "Turret");
        }

        if (!Turret) {
            Debug.LogWarning("Warning ! Can't Find turret");
        }
        _realoader = new IntervalChecker(TimeSpan.FromMilliseconds(ReloadTimeMs));
        emitters = GetComponentsInChildren<ParticleSystem>().ToList();
        _audioSource = GetComponent<AudioSource>();
        _audioSource.volume = .6f;
    }

    /// <summary>
    /// The order matters: an out-of-range target is dropped first, so the search below can replace
    /// it in the same frame.
    /// </summary>
    private void Update() {
        // While paused, no targeting, turning or firing happens.
        if (MapGovernor.IsPaused) {
            _checker.Reset();
            return;
        }
        if (Enemy) {
            var isInRange = CheckInRange(Enemy.transform.position);
            if (!isInRange) {
                Enemy = null;
            }
        }


        if (_checker.CheckElapsed() && Enemy == null) {
            Enemy = ChooseEnemy();
        }
        if (!NonRotatingTurret) {
            LookAt(Enemy);
        }
        FireTest();
    }

    /// <summary>
    /// Collects colliders within Range whose tag is "ENEMY_TAG". A single match is returned
    /// directly; otherwise, including an empty list, the choice goes to EnemySelector.
    /// </summary>
    public Transform ChooseEnemy() {
        var enemies = Physics.OverlapSphere(transform.position, Range);
        var filtratedEnemies = enemies.Where(x => x.tag == "ENEMY_TAG").ToList();
        if (filtratedEnemies.Count == 1)
            return filtratedEnemies.First().transform;

        var selector = new EnemySelector(ChooseEnumType, filtratedEnemies, transform.position);

        return selector.SelectEnemy();
    }

    private bool CheckInRange(Vector3 position) {
        float distanceToTarget = Vector3.Distance(position, transform.position);
        return distanceToTarget <= Range;
    }

    private bool InShotLine() {
        float angleToTarget = AngleToTarget();
        // Vector3.Angle gives degrees from 0 to 180. With ShootAngle 10, the turret fires only
        // when the target is less than 10 degrees off its forward axis.
        return (Mathf.Abs(angleToTarget) < ShootAngle);
    }

    private float AngleToTarget() {
        float angleToTarget = Vector3.Angle(Turret.transform.forward, Enemy.position - Turret.position);
        return angleToTarget;
    }

    /// <summary>
    /// Slerp with t = deltaTime * RotationSpeed covers a fixed share of the remaining angle each
    /// frame. At 60 fps with speed 1, t is about 0.017, so the turret eases in and slows as it
    /// nears the target.
    /// </summary>
    public void LookAt(Transform target) {
        if (target != null) {
            Quaternion targetRotation = Quaternion.LookRotation(target.transform.position - Turret.transform.position);
            Turret.transform.rotation = Quaternion.Slerp(Turret.transform.rotation, targetRotation, 
                Time.deltaTime * RotationSpeed);
        }
    }

    public void FireTest() {
        if (!Enemy)  {
            return;
        }
        // Non-rotating turrets skip the aiming check and fire whenever a target is set and the
        // reload allows.
        if (!NonRotatingTurret) {
            if (!InShotLine()) {
                return;
            }
        }
        if (_realoader.CheckElapsed(false)) {
            Fire();
        }
    }

    /// <summary>
    /// Fire calls Reset on the reload timer at its start. The instant branch uses the EnemyScript
    /// cached by the Enemy setter.
    /// </summary>
    public void Fire() {
        _realoader.Reset();
        switch (FireType) {
            case TurretFireType.Instant:
                _enemyScript.TakeDamage(ElementalsEnum.Physical, Damage);
                break;
            case TurretFireType.Projectile:
                FireProjectile();
                break;
        }

        if (!NonRotatingTurret) {
            emitters.ForEach(x => x.Emit(1));
        }

        if (_audioSource) {
            // Without ConstantFireSound, each shot restarts the clip. With it, the clip is started
            // only when silent, so rapid fire keeps one continuous sound.
            if (!ConstantFireSound) {
                _audioSource.Play();
            }
            else {
                if (!_audioSource.isPlaying) {
                    _audioSource.Play();
                }
            }
        }

        if (GunFired != null)
            GunFired(this);
    }

    private void FireProjectile() {
        // The projectile spawns at ProjectileSpawn with no rotation. It is given the enemy's
        // position at the moment of firing, not the enemy itself.
        var proj = Instantiate(Projectile, ProjectileSpawn.position, Quaternion.identity);
        var script = proj.GetComponent<ProjectileScript>();

        script.SetDestination(_enemy.transform.position);
        script.SetDamage(Damage);
    }
}
