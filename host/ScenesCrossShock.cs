// The cross-promotion part of the shared prefab: csCrossShock, pointed at the ad server (setting
// AD_SERVER, by default the stand-in stubs/AdServer on http://127.0.0.1:5080), and the list's slot.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public static string AdServer = Environment.GetEnvironmentVariable("AD_SERVER") ?? "http://127.0.0.1:5080";

	/// csCrossShock under the canvas; returns MenuManager.crossSlot, the list's slot prefab.
	static GameObject CrossShock(Transform canvas)
	{
		csCrossShock cs = Obj<csCrossShock>("CrossShock", canvas);
		cs.AppKey = "com.example.rpg";
		cs.BaseUrl = AdServer + "/Client/";
		cs.BaseIconUrl = AdServer + "/Icon";
		CrossShockSlot slot = Obj<CrossShockSlot>("CrossShockSlot");
		slot.gameObject.AddComponent<Button>();
		slot.image_icon = Image("Image_Icon", slot.transform);
		slot.text_Name = Text("Text_Name", slot.transform);
		slot.text_Introduce = Text("Text_Introduce", slot.transform);
		return Engine.Prefab(slot.gameObject);
	}
}
