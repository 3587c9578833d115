/*
 * Ties the TowerBuilder, TurretBuilder and TurretScript components on one object together and
 * republishes their changes as one static TowerStateChanged event carrying this component. A click
 * raises the static TowerSelected. A missing builder component is logged in Start, but the
 * subscriptions that follow still run.
 */
using System;
using Assets.Scripts.Interfaces;
using UnityEngine;

public class TowerScript : MonoBehaviour, IClickable {
    public TowerBuilder TowerBuilder;
    public TurretBuilder TurretBuilder;
    public TurretScript TurretScript;

    public static event Action<TowerScript> TowerStateChanged;
    public static event Action<TowerScript> TowerSelected;

    // Use this for initialization
    private void Start() {
        TowerBuilder = GetComponent<TowerBuilder>();
        TurretBuilder = GetComponent<TurretBuilder>();
        TurretScript = GetComponent<TurretScript>();
        if (!TowerBuilder) {
            Debug.LogError("Tower don't have TowerBuilder component");
        }
        if (!TurretBuilder) {
            Debug.LogError("Tower don't have TurretBuilder component");
        }
        TowerBuilder.StateChanged += TowerBuilder_StateChanged;
        TurretBuilder.StateChanged += TurretBuilder_StateChanged;
    }

    /// <summary>
    /// Removing the handler from TurretBuilder's static event keeps destroyed towers from being
    /// held and called by it.
    /// </summary>
    private void OnDestroy() {
        TurretBuilder.StateChanged -= TurretBuilder_StateChanged;
    }


    // Update is called once per frame
    private void Update() {}

    public void Click() {
        if (TowerSelected != null)
            TowerSelected(this);
    }

    /// <summary>
    /// TurretBuilder.StateChanged is static, so every tower receives every turret build. The
    /// comparison keeps only events from this tower's own builder.
    /// </summary>
    private void TurretBuilder_StateChanged(TurretBuilder obj) {
        if (obj == TurretBuilder)
            OnStateChanged();
    }

    private void TowerBuilder_StateChanged(TowerBuilder obj) {
        OnStateChanged();
    }

    private void OnStateChanged() {
        if (TowerStateChanged != null)
            TowerStateChanged(this);
    }
}
