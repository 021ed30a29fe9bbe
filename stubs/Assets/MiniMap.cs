// Stand-in for the minimap asset's item component: it only keeps whether its icon is shown.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public bool hasIcon;

    void OnEnable()
    {
        hasIcon = true;
    }

    /// <summary>Removes the item's icon from the minimap.</summary>
    public void DestroyItem(bool immediate)
    {
        hasIcon = false;
    }
}
