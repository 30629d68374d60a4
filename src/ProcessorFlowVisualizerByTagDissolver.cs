/*
 * Sorts the current level's resources into three icon grids for a dissolver. Dissolvable resources
 * get one icon in the dissolved grid and one in the undissolved grid; others get one in the
 * undissolvable grid. Icons come from a pool that Clear deactivates, and Build reparents reused
 * icons into whichever grid they now belong to. UpdateTexts fills the grid headings and solvent
 * count separately.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ProcessorFlowVisualizerByTagDissolver : MonoBehaviour
{
    [SerializeField] private GridLayoutGroup undissolvableResourceGrid = null;
    [SerializeField] private GridLayoutGroup undissolvedResourceGrid = null;
    [SerializeField] private GridLayoutGroup dissolvedResourceGrid = null;
    [SerializeField] private Image resourceIconPrefab = null;
    
    [SerializeField] private TextMeshProUGUI undissolvableResourcesText = null;
    [SerializeField] private TextMeshProUGUI undissolvedResourcesText = null;
    [SerializeField] private TextMeshProUGUI dissolvedResourcesText = null;
    [SerializeField] private TextMeshProUGUI solventText = null;

    private List<Image> iconPool = new List<Image>();
    
    private void Start()
    {
        // The template is hidden so only pooled clones appear in the grids.
        resourceIconPrefab.gameObject.SetActive(false);
    }

    public void Clear()
    {
        HideAllRelevantTagDisplays();
    }
    
    /// <summary>
    /// Returns the first inactive pooled icon or clones the hidden template under its parent; the
    /// pool only grows.
    /// </summary>
    private Image GetIconFromPool()
    {
        foreach (var poolItem in iconPool)
        {
            if (!poolItem.gameObject.activeSelf)
            {
                poolItem.gameObject.SetActive(true);
                return poolItem;
            }
        }

        Image newElement = Instantiate(resourceIconPrefab);
        newElement.transform.SetParent(resourceIconPrefab.transform.parent);
        newElement.name = "ResourceIcon" + iconPool.Count;
        newElement.gameObject.SetActive(true);
        iconPool.Add(newElement);
        return newElement;
    }

    private void HideAllRelevantTagDisplays()
    {
        foreach (var poolItem in iconPool)
        {
            poolItem.gameObject.SetActive(false);
        }
    }

    public void Build(SidebarPlaceableData data)
    {
        resourceIconPrefab.gameObject.SetActive(false);
        
        Clear();
        // With no solution item, every icon stays hidden after Clear.
        if (data.solutionItem == null)
        {
            return;
        }

        // display all included resources that have a relevant tag
        var currentContainer = SolutionRunner.GetCurrentLevel();
        var tagIDs = data.solutionItem.GetRelevantTags();

        foreach (var resource in currentContainer.AllIncludedResources)
        {
            // For example, three dissolvable and two other resources take eight icons: three in
            // each dissolvable grid and two in the undissolvable one.
            if (resource.HasTag("dissolvable"))
            {
                Image icon = GetIconFromPool();
                icon.sprite = resource.icon;
                icon.transform.SetParent(dissolvedResourceGrid.transform);
                
                Image icon2 = GetIconFromPool();
                icon2.sprite = resource.icon;
                icon2.transform.SetParent(undissolvedResourceGrid.transform);
            }
            else
            {
                Image icon = GetIconFromPool();
                icon.sprite = resource.icon;
                icon.transform.SetParent(undissolvableResourceGrid.transform);
            }
        }
    }

    public void UpdateTexts(int solventCount)
    {
       undissolvableResourcesText.text = UITextUtil.ParseUIText("dissolver_flowvisualizer_undissolvable");
       undissolvedResourcesText.text = UITextUtil.ParseUIText("dissolver_flowvisualizer_undissolved");
       // Only the dissolved heading takes the solvent count as a variable; solventText shows the
       // bare number.
       dissolvedResourcesText.text = UITextUtil.ParseUIText("dissolver_flowvisualizer_dissolved", solventCount.ToString());
       solventText.text = solventCount.ToString();
    }
}
