/*
 * Base class for Memo parts. Node looks up the owning MemoNode in the parent hierarchy on first
 * access and caches it.
 */
using UnityEngine;

public abstract class MemoComponent : MonoBehaviour
{
	private MemoNode node;

	public MemoNode Node
	{
		get
		{
			// A null result is not cached, so the search repeats on each access until a node is
			// found.
			if (node == null)
			{
				node = ComponentFindExtensions.FindComponentInParent<MemoNode>(((Component)this).gameObject, false, "");
			}
			return node;
		}
	}
}
