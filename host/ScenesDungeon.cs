// The dungeons Dungeon1..Dungeon5 (DungeonMapEvent, MonsterSetup with spawn points and monster
// prefabs, chests, the exit and the further dungeon gate), the boss dungeons Dungeon_Leviathan and
// Dungeon_Amaimon (MapEvent_DungeonBoss, StartPoint, BossEvent with isDungeon), and the dungeon
// entrance a map holds (DungeonEnterManager, its points, the key box, the locks and the gates).
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterDungeons()
	{
		for (int i = 1; i <= 5; i++)
		{
			int n = i;
			Engine.Scene("Dungeon" + n, () => Dungeon(n));
		}
		Engine.Scene("Dungeon_Leviathan", () => BossDungeon(true));
		Engine.Scene("Dungeon_Amaimon", () => BossDungeon(false));
	}

	static void Dungeon(int n)
	{
		MapManager map = Map("Dungeon", false);
		DungeonMapEvent e = MapEvent<DungeonMapEvent>(map);
		Floor();
		e.BackGroundImageList = Art("Back_Dungeon", 3);
		e.BackGroundMusic = new[] { Clip("BGM_Dungeon_0"), Clip("BGM_Dungeon_1") };
		e.startPoint = Obj("StartPoint", null, -10, 0).transform;
		e.dungeonExit = Gate("DungeonExit", -12, 0).gameObject;
		e.dungeonGate = Gate("DungeonGate", 12, 0).gameObject;
		e.dungeonGate.AddComponent<RandomGateEvent>();
		e.gatePoint = new Transform[3];
		for (int i = 0; i < 3; i++) e.gatePoint[i] = Obj("GatePoint_" + i, null, 8 + 6 * i, 0).transform;
		e.redKeyBox = Engine.Prefab(Box("RedKeyBox", 0, Engine.Prefab(Item("RedKey", "Event"))).gameObject);

		MonsterSetup setup = Obj<MonsterSetup>("MonsterSetup");
		setup.monsterPoint = Points("MonsterPoint", 2 + n % 2, 0);
		setup.monsterPoint_Top = Points("MonsterPoint_Top", 2, 4);
		setup.monsterPoint_Fly = Points("MonsterPoint_Fly", 2, 2);
		setup.monsterList_Normal = new[] { DungeonWalker<Goblin>("Goblin", 200, 8) };
		setup.monsterList_Top = new[] { DungeonWalker<Ent>("Ent", 200, 10) };
		setup.monsterList_Fly = new[] { Monster<Bee>("Bee", "NoAniMonster", 20, 6) };
		for (int i = 0; i < 3; i++) Box("Chest", -6 + 10 * i, null).isRandom = true;
	}

	/// A boss dungeon: the boss fight with isDungeon; its win shows the exit and the reward box.
	static void BossDungeon(bool leviathan)
	{
		MapManager map = Map("Dungeon", false);
		MapEvent_DungeonBoss e = MapEvent<MapEvent_DungeonBoss>(map);
		Floor();
		Obj("StartPoint", null, -6, 0);
		e.gate = Gate("DungeonExit", -10, 0).gameObject;
		e.box = Box("RewardBox", -8, null).gameObject;
		if (leviathan) LeviathanBoss(e.gameObject, true);
		else AmaimonBoss(true);
	}

	/// The dungeon entrance: the manager places the blue-key box and the green and red gates (each a
	/// lock in front of a gate that opens once unlocked) on three of its points. GreenGate is also
	/// where the player comes back from a dungeon.
	public static void DungeonEntrance(float x)
	{
		DungeonEnterManager manager = Obj<DungeonEnterManager>("DungeonEnterManager");
		manager.point = Obj("DungeonPoints");
		for (int i = 0; i < 3; i++) Obj("DungeonPoint_" + i, manager.point.transform, x + 4 * i, 0);
		manager.blueKeyBox = Box("BlueKeyBox", x, Engine.Prefab(Item("BlueKey", "Event"))).transform;
		manager.gate_Green = Entrance("GreenGate", x + 4, "DungeonLock_Green", "DungeonGate");
		manager.gate_Red = Entrance("RedGate", x + 8, "DungeonLock_Red", "DungeonBossGate");
	}

	static Transform Entrance(string name, float x, string lockName, string gateName)
	{
		Transform t = Obj(name, null, x, 0).transform;
		Gate(lockName, 0, 0).transform.SetParent(t, false);
		Gate gate = Gate(gateName, 0, 0);
		gate.transform.SetParent(t, false);
		gate.GetComponent<BoxCollider2D>().enabled = false;
		return t;
	}

	/// The floor a map stands on: a platform whose top is just under the gates' and points' feet.
	static void Floor()
	{
		GameObject go = Obj("Ground", null, 0, -0.55f);
		go.tag = "OnPlatform";
		go.layer = LayerMask.NameToLayer("OnPlatform");
		go.AddComponent<BoxCollider2D>().size = new Vector2(80, 1);
	}

	/// A chest that drops item (a random one when null) and always stays, unless made random.
	static Chest Box(string name, float x, GameObject item)
	{
		GameObject go = Obj(name, null, x, 0);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>();
		Chest chest = go.AddComponent<Chest>();
		chest.isRandom = false;
		chest.makeItem = item;
		chest.openBoxImage = Art("ChestOpen");
		return chest;
	}

	/// A pick-up item named after the item, as ItemManager.SetItem takes it.
	static GameObject Item(string name, string tag)
	{
		GameObject go = Obj(name);
		go.tag = tag;
		go.layer = LayerMask.NameToLayer("Item");
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<BoxCollider2D>();
		go.AddComponent<SpriteRenderer>();
		return go;
	}

	/// A group of spawn points (children away from the origin) at height y.
	static Transform Points(string name, int count, float y)
	{
		Transform t = Obj(name).transform;
		for (int i = 0; i < count; i++) Obj(name + "_" + i, t, -4 + 8 * i, y);
		return t;
	}

	/// A small monster prefab built as the fields build theirs (FieldMonster), asleep until the
	/// culling area wakes it.
	static GameObject Monster<T>(string name, string tag, int hp, int atk) where T : MonsterStats
	{
		return Engine.Prefab(FieldMonster<T>(name, 0, 0, tag, hp, atk, 1, 10, 10, 1, -1).gameObject);
	}

	/// A walker prefab: the fields' Walker, MonsterBehavior with its kind's script (H), which takes
	/// its animation events (Attack, Sound_Hit, Sound_Dead).
	static GameObject DungeonWalker<H>(string name, int hp, int atk) where H : MonoBehaviour
	{
		return Engine.Prefab(Walker<H>(name, 0, hp, atk, 1, 10, 10, 1, -1).gameObject);
	}
}
