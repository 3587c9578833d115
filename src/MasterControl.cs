/*
 * Initialises the level manager and loads the saved game state. Only the first instance to reach
 * Start claims the static slot, so any later copy does nothing.
 */
using UnityEngine;

public class MasterControl : MonoBehaviour {
    private static MasterControl Current;

    // Use this for initialization
    void Start() {
        if (!Current) {
            Current = this;
            InitClasses();
            InitGame();
        }
    }

    private void InitGame() {
        GameStats.LoadGameState();
    }

    private void InitClasses() {
        LevelManager.Init();
    }
}
