/*
 * Deprecated handler that asks the selected tower builder to upgrade to a wood or a stone tower.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

[Obsolete]
class GuiTowerBuy : MonoBehaviour
{
    /// <summary>
    /// True until the first build request; after either handler fires once, both handlers ignore
    /// any further calls.
    /// </summary>
    private bool _clickLock = true;

    void Start()
    {
    }

    private void GuiBuyMenu_WoodTowerBuildClick()
    {
        if (_clickLock)
        {
            ReferenceManager.Tower.SelectedTowerBuilder.Upgrade(BuyItemEnum.WoodTower);
            _clickLock = false;
        }
    }

    private void GuiBuyMenu_StoneTowerBuildClick()
    {
        if (_clickLock)
        {
            ReferenceManager.Tower.SelectedTowerBuilder.Upgrade(BuyItemEnum.StoneTower);
            _clickLock = false;
        }
    }

    void Update()
    {
    }
}
