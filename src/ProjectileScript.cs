using Assets.Scripts.Enums;
using Assets.Scripts.Utils;
using UnityEngine;

public class ProjectileScript : MonoBehaviour 
{
    /// <summary>
    /// type of projectile damage
    /// </summary>
    public ElementalsEnum ProjectileDamageType = ElementalsEnum.Physical;
    /// <summary>
    /// Projectile speed
    /// </summary>
    public float Speed = 5f;
    /// <summary>
    /// Explosion range ( if projectile doesn`t explodes - radius of targetem effect)
    /// </summary>
    public float ExplosionRange = 2f;
    /// <summary>
    /// true, if projectile exploding after reaching target Position
    /// </summary>
    public bool IsExploding = true;
    /// <summary>
    /// true, if projectile dealing damage for each ms
    /// </summary>
    public bool ConstantDamage = false;
    /// <summary>
    /// Constant damage apply interval (ms)
    /// </summary>
    public int ConstantDmgInterval = 100;
    public float ExposionDamage = 10;
    /// <summary>
    /// Destination for Projectile
    /// </summary>
    public Vector3 ProjectileDestination;
    /// <summary>
    /// Destination for projectile is set
    /// </summary>
    private bool _desinationSet = false;
    /// <summary>
    /// True, after projectile destroyed
    /// </summary>
    private bool _destroyed = false;
    /// <summary>
    /// Interval checker for constant damage
    /// </summary>
    IntervalChecker constantDamageChecker;



	// Use this for initialization
	void Start ()
	{
	    // The interval is read once here, so changing ConstantDmgInterval after Start has no
	    // effect.
	    constantDamageChecker = new IntervalChecker(System.TimeSpan.FromMilliseconds(ConstantDmgInterval));
	}
	
	// Update is called once per frame
	void Update () 
    {
        if ( _destroyed )
        {
            return;
        }

        // Without SetDestination the projectile never moves or destroys itself, but constant
        // damage still applies.
        if (_desinationSet)
        {
            // MoveTowards never overshoots the destination, so the arrival check below is always
            // eventually met.
            transform.position = Vector3.MoveTowards(transform.position, ProjectileDestination, Speed * Time.deltaTime);
            CheckOnPlace();
        }
        if (ConstantDamage)
        {
            if (constantDamageChecker.CheckElapsed(true))
            {
                ApplyAreaDamage();
            }
        }
        
	}


    /// <summary>
    /// This one value is used for both the explosion and every constant-damage tick.
    /// </summary>
    public void SetDamage(float damage)
    {
        ExposionDamage = damage;
    }

    /// <summary>
    /// Set projectile destination
    /// </summary>
    /// <remarks>If turret target does not exists</remarks>
    /// <param name="projectileDestination"></param>
    public void SetDestination(Vector3 projectileDestination)
    {
        _desinationSet = true;
        ProjectileDestination = projectileDestination;
    }

    /// <summary>
    /// Checks, if projectile reached his destination
    /// </summary>
    void CheckOnPlace()
    {
        float distance = Vector3.Distance(transform.position, ProjectileDestination);
        // Anything within 1 unit counts as arrival. At Speed 5 and 60 frames per second, a step is
        // about 0.08 units.
        if (distance < 1f)
        {
            if (IsExploding)
            {
                ApplyAreaDamage();
            }
            // Destroy is deferred to the end of the frame, and _destroyed makes any later Update
            // return early.
            Destroy(gameObject);
            _destroyed = true;
        }
    }

    private void ApplyAreaDamage()
    {
        // Each collider with an EnemyScript is hit separately, so an enemy with several colliders
        // takes the damage once per collider.
        foreach (var col in Physics.OverlapSphere(transform.position, ExplosionRange))
        {
            var enemyAI = col.GetComponent<EnemyScript>();
            if (enemyAI)
            {
                enemyAI.TakeDamage(ProjectileDamageType, ExposionDamage);
            }
        }
    }
}
