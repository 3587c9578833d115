using System;
using UnityEngine;

public class HomeTower : MonoBehaviour
{
    private int _towerHp;
    /// <summary>
    /// Event raised when main tower destroyed
    /// </summary>
    public static event Action<HomeTower> MainTowerDied;

    public static event Action<HomeTower> TowerHpChanged;


    /// <summary>
    /// This holds the last tower to run Awake. The static properties read from it.
    /// </summary>
    private static HomeTower Current;

    private bool _alive = true;

    public int TowerMaxHp { get; private set; }

    public int TowerHp
    {
        get { return _towerHp; }
        set
        {
            _towerHp = value;
            if (TowerHpChanged != null) TowerHpChanged(this);
        }
    }

    // Use this for initialization
    void Awake()
    {
        Current = this;
        // The value is set through the property so TowerHpChanged fires. TowerMaxHp then copies
        // this starting value.
        TowerHp = 1000;
        TowerMaxHp = TowerHp;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        var scr = other.GetComponent<EnemyScript>();
        if (scr)
        {
            // The cost is read before the enemy's Banish runs, so damage uses the value at
            // contact.
            var bancost = scr.BanishCost;
            scr.Banish();
            Banish(bancost);
        }
    }

    public void Banish(int banish)
    {
        // Once dead, hits are ignored, so HP stops dropping and MainTowerDied fires only once.
        if (!_alive)
        {
            return;
        }
        TowerHp -= banish;
        CheckDied();
    }

    private void CheckDied()
    {
        if (!_alive)
        {
            return;
        }

        if (TowerHp <= 0)
        {
            _alive = false;
            if (MainTowerDied != null) MainTowerDied(this);
        }
    }

    /// <summary>
    /// Static property to access to current tower hp
    /// </summary>
    public static float CurrentHp
    {
        get
        {
            // With no tower, fixed fallback values are returned.
            if (Current == null) return 100;
            return Current.TowerHp;
        }
    }

    /// <summary>
    /// Static property to access to current tower hp percentage
    /// </summary>
    public static float CurrentHpPercentage
    {
        get
        {
            if (Current == null) return 1;

            // The 1.0f factor avoids integer division. For example, 700 of 1000 HP gives 70.
            return Current.TowerHp * 1.0f/Current.TowerMaxHp*100;
        }
    }
}
