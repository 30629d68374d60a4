using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds highlight drawers; highlightPrefab is assigned in the scene.
/// </summary>
public class AttentionDrawerManager : SyrotiaSingletonExisting<AttentionDrawerManager>
{
    private List<AttentionDrawer> attentionDrawers = new List<AttentionDrawer>();
    [SerializeField]
    private AttentionDrawer highlightPrefab;

    public override void InitializeSingleton()
    {
        base.InitializeSingleton();
    }

    public void DrawAttentionTo(Rect screenRect)
    {
        highlightPrefab.InstantiateUnderSameParent();
    }
}
