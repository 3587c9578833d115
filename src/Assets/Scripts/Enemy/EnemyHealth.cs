/*
 * Draws a health bar for one enemy on the main GUI canvas. Start binds to the EnemyScript on the
 * same object, creates the bar from a prefab, and has GuiFixPosition keep it over the enemy. Each
 * HpChanged calls Refresh, which sizes the bar by Hp/MaxHp against the prefab's full width. Pause
 * and resume events hide and show the bar. The enemy's death event destroys the bar and stops any
 * further resizing. OnDestroy removes the static pause handlers and, if the enemy still exists,
 * the death handler.
 */
using Assets.Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Enemy
{
    [RequireComponent(typeof(GuiFixPosition))]
    public class EnemyHealth : MonoBehaviour
    {
        public float Health;
        public Image HealthBarPrefab;
        public Image HealthBar;

        private EnemyScript _enemyScript;
        /// <summary>
        /// Width of the freshly created bar, taken as the full-health width.
        /// </summary>
        private float _maxBarWidth;
        /// <summary>
        /// Cleared on death so Refresh no longer touches the destroyed bar.
        /// </summary>
        private bool _alive = true;

        void Start()
        {
            AssingEnemy(GetComponent<EnemyScript>());
            ShowHealthBar();
            this._enemyScript.EnemyDiedInsta += _enemyScript_EnemyDiedInsta;
            MapGovernor.GamePaused += MapGovernor_GamePaused;
            MapGovernor.GameResume += MapGovernor_GameResume;
            this.Health = _enemyScript.Hp;
        }

        void OnDestroy()
        {
            MapGovernor.GamePaused -= MapGovernor_GamePaused;
            MapGovernor.GameResume -= MapGovernor_GameResume;

            // Unity's bool check is false once the EnemyScript has been destroyed.
            if (_enemyScript)
            {

                _enemyScript.EnemyDiedInsta -= _enemyScript_EnemyDiedInsta;
            }
        }


        private void MapGovernor_GameResume()
        {
            HealthBar.gameObject.SetActive(true);
        }

        private void MapGovernor_GamePaused()
        {
            HealthBar.gameObject.SetActive(false);
        }

        private void _enemyScript_EnemyDiedInsta()
        {
            // Cleared before the Destroy call so later HpChanged events skip the resize.
            _alive = false;
            Destroy(HealthBar.gameObject);
        }

        public void AssingEnemy(EnemyScript script)
        {
            _enemyScript = script;
            _enemyScript.HpChanged += _enemyScript_HpChanged;

        }

        void _enemyScript_HpChanged()
        {
            Refresh();
        }

        public void ShowHealthBar()
        {
            HealthBar = Instantiate(HealthBarPrefab);
            // Read straight after Instantiate, before reparenting, as the 100% width.
            _maxBarWidth = HealthBar.rectTransform.sizeDelta.x;

            HealthBar.transform.SetParentAndReset(GuiMasterControl.CurrentGuiMasterControl.MainCanvas);
            GuiFixPosition fixer = HealthBar.GetComponent<GuiFixPosition>();

            fixer.Target = transform;
            // GuiFixPosition raises the bar by OffSet percent of its screen y, so 10 lifts a bar
            // at y=300 to y=330.
            fixer.OffSet = 10.0f;
        }

        public void HideHeathBar()
        {

        }

        public void Refresh()
        {
            this.Health = _enemyScript.Hp;
            if (_alive)
            {
                // Example: Hp 30, MaxHp 120, full width 200 gives 30/120*200 = 50, keeping the
                // bar's height.
                float barWidth = (_enemyScript.Hp / _enemyScript.MaxHp) * _maxBarWidth;
                HealthBar.rectTransform.sizeDelta = new Vector2(barWidth, HealthBar.rectTransform.sizeDelta.y);
            }
        }
    }
}
