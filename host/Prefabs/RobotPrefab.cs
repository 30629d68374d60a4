// The robot (Memo) prefab (stand-in for the prefab file): MemoNode with its path finder and agent,
// actions, sound and door user on the root; FloatRoot with MemoFloat, the click collider and
// MemoSelectable; the body's animator, display, holo plan and hand; the talk bubble. Also the
// robot's menu (MemoMenu) in the in-game UI prefab.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

static class RobotPrefab
{
	/// <summary>A robot instance under the parent (or a root of the scene being built).</summary>
	public static MemoNode Build(Transform parent)
	{
		MemoNode node = Wire.Make<MemoNode>("Memo", parent);
		NavMeshAgent agent = node.gameObject.AddComponent<NavMeshAgent>();
		agent.stoppingDistance = 0.1f;
		Wire.Set(node.gameObject.AddComponent<MemoPathFinder>(), "navMeshAgent", agent);
		node.gameObject.AddComponent<MemoEnvironmentInteraction>();
		Wire.Set(node.gameObject.AddComponent<MemoSound>(), "source", node.gameObject.AddComponent<AudioSource>());
		node.gameObject.AddComponent<CharacterDoorUser>();

		MemoFloat memoFloat = Wire.Make<MemoFloat>("FloatRoot", node.transform);
		memoFloat.transform.localPosition = new Vector3(0f, 1.2f, 0f);
		memoFloat.gameObject.AddComponent<SphereCollider>().radius = 0.5f;
		memoFloat.gameObject.AddComponent<MemoSelectable>();

		Animator animator = Wire.Make<Animator>("Body", memoFloat.transform);
		animator.gameObject.AddComponent<MemoAnimationEventReceiver>();
		MeshRenderer display = Wire.Make<MeshRenderer>("Display", animator.transform);
		display.sharedMaterial = new Material(Shader.Find("Standard"));
		display.gameObject.AddComponent<MemoDisplayAnimator>();
		Wire.Make<SpriteRenderer>("HoloPlanRenderer", animator.transform);
		Wire.Go("HandAttachPointRight", animator.transform);

		Wire.Make<CharacterTalkBubble>("TalkBubble", memoFloat.transform);
		Wire.BlankAll(node.gameObject);
		return node;
	}

	/// <summary>The robot's menu (MemoMenu) in the in-game UI prefab: the On and Repair buttons in its button root.</summary>
	public static void AddMenu(InGameUI ui)
	{
		MemoMenu menu = Wire.Make<MemoMenu>("MemoMenu", ui.transform);
		RectTransform buttonRoot = Wire.Make<RectTransform>("ButtonRoot", menu.transform);
		Wire.Set(menu, "buttonRoot", buttonRoot);
		menu.buttonOn = PopupCanvasPrefab.TextButton("ButtonOn", buttonRoot);
		menu.buttonRepair = PopupCanvasPrefab.TextButton("ButtonRepair", buttonRoot);
	}
}
