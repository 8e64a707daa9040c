// The villages Bellpunteu, Swindon and Beuleutanyu: map event, gates and spawn points, shop doors and NPCs, Bellpunteu's clouds.
using UnityEngine;
using UnityEngine.Audio;

public static partial class Scenes
{
	static partial void RegisterVillages()
	{
		Engine.Scene("Bellpunteu", Bellpunteu);
		Engine.Scene("Valonia", Bellpunteu);
		Engine.Scene("Swindon", Swindon);
		Engine.Scene("Beuleutanyu", Beuleutanyu);
	}

	static void Bellpunteu()
	{
		MapManager map = Map("Bellpunteu", true);
		BellpunteuEvent e = MapEvent<BellpunteuEvent>(map);
		Gate valonia = Gate("Valonia", 0, 0);
		valonia.GetComponent<BoxCollider2D>().enabled = false;
		Gate dyurak = Gate("Dyurak", 40, 0);
		Locked(dyurak);
		e.gateDyurak = dyurak.gameObject;
		e.gateLock = Gate("Gate_Dyurak", 38, 0, "Gate", dyurak).gameObject;
		Village(2);
		DungeonEntrance(-20);
		Clouds();

		GameObject story = Obj("EventObject");
		VivianFirst vivian = Obj<VivianFirst>("Vivian", story.transform, 4, 0);
		vivian.gameObject.AddComponent<AudioSource>();
		vivian.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		vivian.dialogKey = new[] { "Vivian_1", "Vivian_2", "Vivian_3" };
		vivian.shot1 = new AudioMixerSnapshot { name = "Vivian" };
		vivian.shot2 = new AudioMixerSnapshot { name = "Village" };
		BellpunteuEventGuard guard = Obj<BellpunteuEventGuard>("Event_NPC_Guard", story.transform, 36, 0);
		guard.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		guard.gameObject.AddComponent<Animator>();
		guard.dialogKey = new[] { "NPC_Guard_1", "NPC_Guard_2" };
		EventMessage tip = Obj<EventMessage>("EventMessage_Jump", null, 2, 0);
		tip.key = "Event_Tip_1";
		tip.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
	}

	static void Swindon()
	{
		MapManager map = Map("Swindon", true);
		SwindonEvent e = MapEvent<SwindonEvent>(map);
		Gate leviathan = Gate("Leviathan", -40, 0), salisbury = Gate("Salisbury", 40, 0);
		e.gateLeviathan = leviathan.gameObject;
		e.gateSalisbury = salisbury.gameObject;
		e.gateLockLeviathan = Gate("Gate_Leveathan", -38, 0, "Gate", leviathan).gameObject;
		e.gateLockSalisbury = Gate("Gate_Salisbury", 38, 0, "Gate", salisbury).gameObject;
		Locked(leviathan, salisbury);
		Village(0);
	}

	static void Beuleutanyu()
	{
		MapManager map = Map("Beuleutanyu", true);
		BeuleutanyuMapEvent e = MapEvent<BeuleutanyuMapEvent>(map);
		Gate amaimon = Gate("Amaimon", -40, 0), beuloselliang = Gate("Beuloselliang", 40, 0);
		e.gateAmaimon = amaimon.gameObject;
		e.gateBeuloselliang = beuloselliang.gameObject;
		e.gateLockAmaimon = Gate("Gate_Amaimon", -38, 0, "Gate", amaimon).gameObject;
		e.gateLockBeuloselliang = Gate("Gate_Beuloselliang", 38, 0, "Gate", beuloselliang).gameObject;
		Locked(amaimon, beuloselliang);
		Village(0);
	}

	/// Gates behind a lock can't be used until the lock opens them (the map event for the day, or
	/// the ad) and enables their colliders.
	static void Locked(params Gate[] gates)
	{
		foreach (Gate g in gates) g.GetComponent<BoxCollider2D>().enabled = false;
	}

	/// The floor, and the shop doors, the quest board, the quest giver, a villager and the
	/// gatekeeper, from x onwards. The gatekeeper's talk ends in the ad offer (showAD) that opens the village's gates.
	static void Village(float x)
	{
		Floor();
		string[] shops = { "ToolShop", "ItemShop", "Bank", "Inn", "Augur", "Cathedral" };
		for (int i = 0; i < shops.Length; i++) Gate(shops[i], x + 6 + 3 * i, 0, "Shop");
		Npc("QuestBoard", x + 26, "QuestBoard");
		Npc("QuestNPC", x + 28, "QuestNPC");
		Npc("Villager", x + 30, "NPC_Villager_1", "NPC_Villager_2", "NPC_Villager_3");
		Npc("Gatekeeper", x + 33, "NPC_Gatekeeper_1", "NPC_Gatekeeper_2").showAD = true;
	}

	/// Clouds over the village: one drifts west from where it is, one drifts in from the east.
	static void Clouds()
	{
		CloudMovement drift = Obj<CloudMovement>("Cloud_Drift", null, 30, 9);
		drift.gameObject.AddComponent<SpriteRenderer>().sprite = Art("Cloud_1");
		drift.endPos = -20;
		CloudMoveForm come = Obj<CloudMoveForm>("Cloud_Come", null, -10, 7);
		come.gameObject.AddComponent<SpriteRenderer>().sprite = Art("Cloud_2");
		come.startPoint = 45;
	}

	static NPC Npc(string name, float x, params string[] dialogKey)
	{
		NPC npc = Obj<NPC>(name, null, x, 0);
		npc.gameObject.AddComponent<Animator>();
		npc.gameObject.AddComponent<BoxCollider2D>().isTrigger = true;
		npc.dialogKey = dialogKey;
		npc.dontMove = true;
		return npc;
	}
}
