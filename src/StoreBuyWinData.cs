/*
 * Carries a StoreBuyUI toggle-refresh data object for the store purchase window.
 */
using UnityEngine;

public class StoreBuyWinData
{
    public StoreBuyUI.ToggleRefreshData toggleRefreshData;
}
