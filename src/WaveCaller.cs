/*
 * UI button that raises the static WaveCalled with itself on each click. EnemyLevelManager listens
 * to start the level or send the next wave.
 */
using System;
using Assets.Scripts.Enemy;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WaveCaller : MonoBehaviour
{
    private Button BtnCall;

    public static event Action<WaveCaller> WaveCalled;

    void Start()
    {
        // Requires a Button on the same object.
        BtnCall = GetComponent<Button>();
        this.BtnCall.onClick.AddListener(OnClick);
    }

    void Update()
    {

    }

    public void OnClick()
    {

        // With no subscribers a click does nothing.
        if (WaveCalled == null)
            return;


        WaveCalled(this);

    }
}
