/*
 * Chooses Animator state names by enemy type and plays them on request. Awake reads EnemyType from
 * the sibling EnemyScript. Values 10–19 get the bug names and 20–29 the bat names; any other type
 * leaves every name null. Because binding runs in Awake, EnemyType has to be set on the prefab
 * rather than after instantiation.
 */
using UnityEngine;
public class EnemyAnimator : MonoBehaviour {
	Animator _animator;
	string idle;
	string die;
	string takeDamage;
	string walk;
	string run;
	string attack;
	void Awake()
	{
		_animator = GetComponent<Animator>();
		EnemyScript script = GetComponent<EnemyScript>();
		BindAnimations(script.EnemyType);
	}
	void Start () {
	
	}



	private void BindAnimations(Assets.Scripts.Enums.EnemyEnum type)
	{
		if(IsBug(type))
		{
			idle ="idle";
			die = "die01";
			walk = "walk";
			run = "run";
			attack = "attack01";
			takeDamage = "TakeDamage";
		}

		else if( IsBat(type))
		{
			idle ="idle";
			die = "die";
			walk = "flyforward";
			run = "flyforward";
			attack = "attacksoundwave";
			takeDamage = "takedamage";
		}
		
	}

	private bool IsBug(Assets.Scripts.Enums.EnemyEnum type)
	{
		
		int m = (int)type;
		// Bug types occupy the numeric range 10 to 19 inclusive.
		if(m < 20 && m >= 10)
		{
			return true;
		}

		return false;
	}

	private bool IsBat(Assets.Scripts.Enums.EnemyEnum type)
	{
		
		int m = (int)type;
		// Bat types occupy 20 to 29 inclusive; bats use flyforward for both walk and run.
		if(m < 30 && m >= 20)
		{
			return true;
		}

		return false;
	}
	void Update () {
	}

	public void Die ()
	{
		_animator.Play(die);
	}

	public void Walk ()
	{
		_animator.Play(walk);
	}

	public void Run ()
	{
		_animator.Play(run);
	}

	public void Idle ()
	{
		_animator.Play(idle);
	}

	public void Attack ()
	{
		_animator.Play(attack);
	}

}
