// The printer section scene (stand-in for the scene file): its switch handler and dependency
// finder, the Omnifacturer with its arm, print location and panels, the clickable printer, and
// the robot with two pieces of broken equipment and the picker that highlights them.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class SectionPrinterScene
{
	/// <summary>Where the printer room sits in the world, apart from the other sections loaded beside it.</summary>
	public static readonly Vector3 Origin = new Vector3(100, 0, 0);

	public static void Build(Scene scene)
	{
		SectionSwitchHandlerPrinter handler = Wire.Make<SectionSwitchHandlerPrinter>("SectionSwitchHandler");
		Wire.Set(handler, "cameraRoot", Point("CameraRoot", new Vector3(0, 3, -10), null));

		Omnifacturer omnifacturer = Wire.Make<Omnifacturer>("Omnifacturer");
		omnifacturer.transform.position = Origin + new Vector3(0, 0, 2);
		Transform arm = omnifacturer.transform;
		Wire.Set(omnifacturer, "printLocation", Point("PrintLocation", new Vector3(0, 0, 0), arm));
		Wire.Set(omnifacturer, "printerHeadStartPosition", Point("PrinterHeadStartPosition", new Vector3(0, 3, 1), arm));
		Wire.Set(omnifacturer, "printerIKTarget", Point("PrinterIKTarget", new Vector3(0, 3, 1), arm));
		MeshRenderer head = Wire.Make<MeshRenderer>("PrinterHead", arm);
		head.sharedMaterial = new Material(Shader.Find("Standard"));
		Wire.Set(omnifacturer, "printerHeadRenderer", head);
		Wire.Set(omnifacturer, "printShader", Shader.Find("Omnifacturer/Print"));
		Wire.Set(omnifacturer, "overlayTexture", new Texture2D(1, 1));

		Transform canvas = Wire.Make<Canvas>("PrinterCanvas", arm).transform;
		Wire.Set(omnifacturer, "idlePanel", Wire.Make<RectTransform>("IdlePanel", canvas));
		Wire.Set(omnifacturer, "connectedPanel", Wire.Make<RectTransform>("ConnectedPanel", canvas));
		RectTransform printing = Wire.Make<RectTransform>("PrintingPanel", canvas);
		Wire.Set(omnifacturer, "printingPanel", printing);
		Wire.Set(omnifacturer, "resourceGroupPrefab", Wire.Make<RectTransform>("ResourceGroup", Wire.Go("ResourceGroups", printing).transform));
		Wire.Set(omnifacturer, "borderBackgroundMask", Wire.Make<RectTransform>("BorderBackgroundMask", printing));
		Wire.Set(omnifacturer, "buildIcon", Wire.Make<Image>("BuildIcon", printing));
		Wire.Set(omnifacturer, "progressText", Wire.Make<Text>("ProgressText", printing));

		SelectablePrinter printer = Wire.Make<SelectablePrinter>("PrinterBody", arm);
		printer.transform.localPosition = new Vector3(0, 1, 0);
		printer.gameObject.AddComponent<BoxCollider>().size = new Vector3(3, 2, 2);
		Wire.Set(printer, "omnifacturer", omnifacturer);

		Wire.Set(Wire.Make<SceneDependencyFinderPrinter>("SceneDependencyFinderPrinter"), "omnifacturer", omnifacturer);

		Wire.Make<MemoInteractablePicker>("MemoInteractablePicker");
		RobotPrefab.Build(Point("Robot", new Vector3(-4, 0, 0), null));
		BrokenItem("CoolingFan", new Vector3(5, 1, 0), "repair_coolingfan", 4);
		BrokenItem("StorageTerminal", new Vector3(-7, 1, 4), "repair_storageterminal", 2);
	}

	/// <summary>Equipment that starts broken: the robot's repair target and its sidebar selectable, with a repair cost.</summary>
	static void BrokenItem(string name, Vector3 position, string key, int amount)
	{
		MemoRepairTargetAnimated target = Wire.Make<MemoRepairTargetAnimated>(name);
		target.transform.position = Origin + position;
		target.gameObject.AddComponent<Animator>();
		target.gameObject.AddComponent<BoxCollider>().size = new Vector3(1.5f, 2, 1.5f);
		MeshRenderer body = Wire.Make<MeshRenderer>("Body", target.transform);
		body.sharedMaterial = new Material(Shader.Find("Standard"));
		target.gameObject.AddComponent<SelectHighlighter>().affectedRenderers = new[] { body };
		target.headerKey = key + "_header";
		target.descriptionKey = key + "_description";
		Point("TravelPoint", new Vector3(-1.5f, -1, 0), target.transform);
		Wire.Set(target, "repairCost", new[]
		{
			new MaterialContent(Resources.Load<Resource>("GameResources/resource_iron"), amount),
			new MaterialContent(Resources.Load<Resource>("GameResources/resource_plastic"), 1),
		});
		target.gameObject.AddComponent<SelectableBrokenEquipment>().selectable = true;
	}

	/// <summary>A marker object at the position, in the room or local to the parent.</summary>
	static Transform Point(string name, Vector3 position, Transform parent)
	{
		Transform point = Wire.Go(name, parent).transform;
		if (parent == null)
			point.position = Origin + position;
		else
			point.localPosition = position;
		return point;
	}
}
