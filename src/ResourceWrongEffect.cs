/*
 * Lists each content of a particle whose resource differs from the expected one as a cloned icon
 * entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourceWrongEffect : MonoBehaviour
{
    public void SetData(ParticleData data, Resource correctResource)
    {
        Transform prefab = transform.FindChildRecursively("ResourceIconPrefab");
        // The template stays hidden so it never appears as an entry itself; each clone is switched
        // on.
        prefab.gameObject.SetActive(false);

        // Example: contents A×2 and B×1 with A correct give one entry showing B's icon and 1.
        // Entries from earlier calls are not removed.
        for (int i = 0; i < data.contents.Count; i++)
        {
            MaterialContent content = data.contents[i];
            if (content.resource == correctResource)
            {
                continue;
            }

            Transform spawnedIconParent = Instantiate(prefab);
            spawnedIconParent.gameObject.SetActive(true);
            spawnedIconParent.SetParent(prefab.parent, false);

            Image icon = spawnedIconParent.gameObject.GetComponentInChildren<Image>(true);
            // A content with no resource shows an empty icon.
            icon.sprite = content.resource != null ? content.resource.icon : null;

            Text amountText = spawnedIconParent.gameObject.GetComponentInChildren<Text>(true);
            amountText.text = content.amount.ToString();
        }
    }
}
