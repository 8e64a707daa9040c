// The fields Dyurak, Salisbury and Beuloselliang: map event, gates and spawn points, the boss door
// lock, key box, crystal and chests, ground, ladder and hazards, water, and their monsters; Dyurak's
// moving platform, culled ledge and mace; and the projectiles the shooters fire (MissileManager's prefabs).
using UnityEngine;

public static partial class Scenes
{
	/// The top of the fields' ground: monsters stand with their feet here, gates and spawn points sit above it.
	const float Feet = -0.5f;

	static partial void RegisterFields()
	{
		Engine.Scene("Dyurak", Dyurak);
		Engine.Scene("Salisbury", Salisbury);
		Engine.Scene("Beuloselliang", Beuloselliang);
	}

	static void Dyurak()
	{
		MapManager map = Map("Dyurak", false);
		DyurakMapEvent e = MapEvent<DyurakMapEvent>(map);
		Field("Bellpunteu", "Leviathan");
		e.bellpunteuGata = GameObject.Find("Bellpunteu");
		e.leviathanGate = GameObject.Find("Leviathan");
		e.leviathanDoorLock = GameObject.Find("LeviathanLock");
		e.keybox = GameObject.Find("KeyBox");
		e.crystal = GameObject.Find("Crystal");
		GameObject tip = Obj("TipMsg", null, 3, 0);
		tip.AddComponent<BoxCollider2D>().isTrigger = true;
		tip.AddComponent<RemoveTip>();
		e.TipMsg = tip;
		// Water from x 26 to 30, where the starfish swims.
		WaterManager water = Obj<WaterManager>("WaterManager");
		water.waterTop_1 = Art("WaterTop_1");
		water.waterTop_2 = Art("WaterTop_2");
		water.waterMid_1 = Art("WaterMid_1");
		water.waterMid_2 = Art("WaterMid_2");
		for (int i = 0; i < 3; i++)
		{
			WaterTile(26 + 2 * i, Feet + 2.5f, water.waterTop_1);
			WaterTile(26 + 2 * i, Feet + 1.5f, water.waterMid_1);
		}
		MonsterBehavior snail = Walker<Snail>("Snail", 8, 12, 4, 0, 2, 3, 4, -2.5f);
		snail.GetComponent<Snail>().point = Obj("Point", snail.transform, -0.4f, 0.4f).transform;
		Walker<Frog>("Frog", 12, 10, 5, 0, 2, 3, 2, -1);
		Walker<Turtle>("Turtle", 16, 20, 6, 3, 3, 5, 5, -0.8f);
		Thorn(20);
		StarFishAt(28, Feet + 2);
		Shooter<AcidRoot>("AcidRoot", 32, 15, 0, 1, 3, 4);
		Shooter<Cannon>("Cannon", 35, 20, 0, 2, 4, 5);
		Heights(50);
	}

	static void Salisbury()
	{
		MapManager map = Map("Salisbury", false);
		SalisburyMapEvent e = MapEvent<SalisburyMapEvent>(map);
		Field("Swindon", "Amaimon");
		e.SwindonGata = GameObject.Find("Swindon");
		e.amaimonGate = GameObject.Find("Amaimon");
		e.amaimonDoorLock = GameObject.Find("AmaimonLock");
		e.keybox = GameObject.Find("KeyBox");
		e.crystal = GameObject.Find("Crystal");
		GiantWorm worm = FieldMonster<GiantWorm>("GiantWorm", 8, Feet, "NoAniMonster", 60, 12, 4, 10, 15, 1.5f, -1);
		worm.playerChecker = Obj("PlayerChecker", worm.transform, -4, 0.2f).transform;
		Boar(14);
		Thorn(20);
	}

	static void Beuloselliang()
	{
		MapManager map = Map("Beuloselliang", false);
		BeuloselliangMapEvent e = MapEvent<BeuloselliangMapEvent>(map);
		Field("Beuleutanyu", "Beljebubeu");
		e.BeuloselliangGata = GameObject.Find("Beuleutanyu");
		e.beljebubeuGate = GameObject.Find("Beljebubeu");
		e.beljebubeuDoorLock = GameObject.Find("BeljebubeuLock");
		e.keybox = GameObject.Find("KeyBox");
		e.crystal = GameObject.Find("Crystal");
		Walker<Goblin>("Goblin_Knife", 6, 90, 20, 8, 14, 20, 3, -0.8f);
		MonsterBehavior bow = Walker<Goblin_Bow>("Goblin_Bow", 10, 70, 18, 6, 14, 20, 3, -4);
		bow.GetComponent<Goblin_Bow>().arrowPoint = Obj("ArrowPoint", bow.transform, -0.5f, 0.4f).transform;
		Walker<Ent>("Ent", 14, 150, 26, 10, 20, 30, 5, -1);
		FieldMonster<Bee>("Bee", 18, Feet, "NoAniMonster", 60, 18, 5, 12, 15, 2, -0.8f);
		FlowerStem(22);
		FieldMonster<Vine>("Vine", 26, Feet, "NoAniMonster", 100, 22, 10, 15, 20);
	}

	/// What every field holds, left to right: the ground, the gate back (x 0, the spawn point coming
	/// from there) with a ladder and a one-way platform, two chests, the key box, the crystal, the
	/// door lock and the boss gate (x 46, 48), and the map's lower bound.
	/// Monsters stand between x 5 and 37. The ground runs on to x 80: x 55 to 75 is kept clear for
	/// a dungeon entrance.
	static void Field(string back, string boss)
	{
		Ground("Ground", -10, 80, Feet);
		Gate(back, 0, 0).GetComponent<BoxCollider2D>().enabled = false;
		GameObject ladder = Obj("Ladder", null, 4, 1.5f);
		ladder.tag = "Ladder";
		BoxCollider2D rungs = ladder.AddComponent<BoxCollider2D>();
		rungs.isTrigger = true;
		rungs.size = new Vector2(0.5f, 4);
		ladder.AddComponent<Ladder>();
		Ground("Platform", 3, 6, 3.5f).AddComponent<PlatformEffector2D>();
		for (int i = 0; i < 2; i++) Chest("Chest", 38 + 2 * i, true);
		GameObject key = Prefab("YellowKey", "Event", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer));
		key.layer = LayerMask.NameToLayer("Item");
		Chest("KeyBox", 42, false).makeItem = key;
		GameObject crystal = Obj("Crystal", null, 44, 0);
		crystal.tag = "Event";
		crystal.layer = LayerMask.NameToLayer("Item");
		crystal.AddComponent<SpriteRenderer>();
		crystal.AddComponent<BoxCollider2D>();
		crystal.AddComponent<Rigidbody2D>();
		Gate(boss + "Lock", 46, 0).gameObject.AddComponent<LeviathanLock>();
		Gate(boss, 48, 0).GetComponent<BoxCollider2D>().enabled = false;
		GameObject fall = Obj("MapOut", null, 35, -12);
		fall.tag = "Map_Out";
		fall.AddComponent<BoxCollider2D>().size = new Vector2(100, 1);
	}

	/// Past the boss gate, from x to x + 5: a platform that lifts the player to a ledge, which shows
	/// while the culling area touches it, and a mace that swings over the ledge once woken.
	static void Heights(float x)
	{
		GameObject lift = Ground("MovePlatform", x, x + 2, Feet);
		lift.AddComponent<SpriteRenderer>();
		MovePlatform move = lift.AddComponent<MovePlatform>();
		move.target = Obj("MovePlatform_Target", null, x + 1, lift.transform.position.y + 5.5f).transform;
		move.moveSpeed = 4;
		MapCulling culling = Obj<MapCulling>("MapCulling", null, x + 2.5f, 4);
		culling.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		BoxCollider2D area = culling.gameObject.AddComponent<BoxCollider2D>();
		area.isTrigger = true;
		area.size = new Vector2(5, 6);
		culling.map = Obj("HighMap");
		Ground("Ledge", x + 2, x + 5, Feet + 5.5f).transform.SetParent(culling.map.transform);
		MaceCenter center = Obj<MaceCenter>("MaceCenter", null, x + 4, 9);
		center.gameObject.AddComponent<SpriteRenderer>().enabled = false;
		center.atk = 12;
		Obj<CircleCollider2D>("Mace", center.transform, 0, -3).gameObject.AddComponent<Mace>().center = center;
	}

	/// A platform on the OnPlatform layer from x0 to x1, its top at y.
	static GameObject Ground(string name, float x0, float x1, float y)
	{
		GameObject go = Obj(name, null, (x0 + x1) / 2, y - 0.25f);
		go.tag = "OnPlatform";
		go.layer = LayerMask.NameToLayer("OnPlatform");
		go.AddComponent<BoxCollider2D>().size = new Vector2(x1 - x0, 0.5f);
		return go;
	}

	static void WaterTile(float x, float y, Sprite frame)
	{
		SpriteRenderer tile = Obj<SpriteRenderer>("Water", null, x, y);
		tile.sprite = frame;
		tile.gameObject.AddComponent<Water>();
	}

	static void Thorn(float x)
	{
		GameObject go = Obj("Thorn", null, x, Feet + 0.2f);
		go.tag = "Thorn";
		go.layer = LayerMask.NameToLayer("OnPlatform");
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>().size = new Vector2(1, 0.4f);
	}

	/// A chest (a random one may vanish at start); the key box is not random and holds its key.
	static Chest Chest(string name, float x, bool random)
	{
		GameObject go = Obj(name, null, x, Feet + 0.4f);
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
		Chest chest = go.AddComponent<Chest>();
		chest.openBoxImage = Art("ChestOpen");
		chest.isRandom = random;
		return chest;
	}

	/// A monster at (x, y): sprite, Animator and a collider over its body on the Monster layer, and
	/// its stats (hp, atk, def, exp, coin, then moveSpeed and attackReach when it walks or looks).
	static T FieldMonster<T>(string name, float x, float y, string tag, params float[] s) where T : MonsterStats
	{
		GameObject go = Obj(name, null, x, y);
		go.tag = tag;
		go.layer = LayerMask.NameToLayer("Monster");
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Animator>();
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(0.8f, 0.8f);
		box.offset = new Vector2(0, 0.4f);
		T m = go.AddComponent<T>();
		m.monsterName = name;
		m.hp = (int)s[0];
		m.atk = (int)s[1];
		m.def = (int)s[2];
		m.exp = (int)s[3];
		m.coin = (int)s[4];
		if (s.Length > 5) { m.moveSpeed = s[5]; m.attackReach = s[6]; }
		return m;
	}

	/// A walker on the ground driven by MonsterBehavior, with its kind's script (H) on the same object.
	static MonsterBehavior Walker<H>(string name, float x, params float[] s) where H : MonoBehaviour
	{
		MonsterBehavior m = FieldMonster<MonsterBehavior>(name, x, Feet, "Monster", s);
		m.gameObject.AddComponent<H>();
		return m;
	}

	static void StarFishAt(float x, float y)
	{
		StarFish star = FieldMonster<StarFish>("StarFish", x, y, "NoAniMonster", 15, 6, 1, 3, 4);
		Transform t = star.transform;
		star.gameObject.AddComponent<AudioSource>();
		star.star = Obj<SpriteRenderer>("Star", t).gameObject;
		star.point = Obj("Point", t).transform;
		star.left = Obj("Left", t, -0.6f, 0.4f).transform;
		star.right = Obj("Right", t, 0.6f, 0.4f).transform;
		star.up = Obj("Up", t, 0, 1).transform;
		star.down = Obj("Down", t, 0, -0.2f).transform;
		star.looK_left = Obj("Look_Left", t, -0.7f, 0.4f).transform;
		star.looK_right = Obj("Look_Right", t, 0.7f, 0.4f).transform;
		star.looK_up = Obj("Look_Up", t, 0, 1.1f).transform;
		star.looK_down = Obj("Look_Down", t, 0, -0.3f).transform;
	}

	/// AcidRoot or Cannon: fires from its point while the culling area is on it.
	static void Shooter<T>(string name, float x, params float[] s) where T : MonsterStats
	{
		T m = FieldMonster<T>(name, x, Feet, "NoAniMonster", s);
		m.gameObject.AddComponent<AudioSource>();
		Transform point = Obj("Point", m.transform, -0.5f, 0.5f).transform;
		if (m is AcidRoot root) root.point = point;
		if (m is Cannon cannon) cannon.point = point;
	}

	static void Boar(float x)
	{
		WildBoar boar = FieldMonster<WildBoar>("WildBoar", x, Feet, "NoAniMonster", 50, 14, 5, 9, 12, 0.5f, 0);
		boar.gameObject.AddComponent<Rigidbody2D>();
		Transform t = boar.transform;
		boar.center = Obj("Center", t, 0, 0.3f).transform;
		boar.groundCheck = Obj("GroundCheck", t, -0.5f, -0.1f).transform;
		boar.attackLength = Obj("AttackLength", t, -3, 0.3f).transform;
		boar.StopLength = Obj("StopLength", t, -0.6f, 0.3f).transform;
		boar.backCheck = Obj("BackCheck", t, 3, 0.3f).transform;
	}

	/// The flower's head moves up and down its stem (the Flower_Bottom root), between the
	/// ground and the ledge above; its top (shown when it dies) and stem are its children.
	static void FlowerStem(float x)
	{
		Transform bottom = Obj("Flower_Bottom", null, x, Feet).transform;
		Ground("FlowerLedge", x - 1, x + 1, 3);
		Flower flower = FieldMonster<Flower>("Flower", 0, 1.5f, "NoAniMonster", 80, 20, 8, 14, 18, 2, 0);
		flower.transform.SetParent(bottom, false);
		Transform t = flower.transform;
		flower.check_Up = Obj("Check_Up", t, 0, 0.9f).transform;
		flower.check_Down = Obj("Check_Down", t, 0, -0.1f).transform;
		flower.mid = Obj<SpriteRenderer>("Flower_Mid", t).gameObject;
		flower.top = Obj<SpriteRenderer>("Flower_Top", t).gameObject;
		flower.top.SetActive(false);
		flower.bottom = bottom.gameObject;
	}

	// ---- MissileManager's prefabs ----
	/// The cannon's and starfish's missile, moved by its point; a layer of its own keeps its wall
	/// check (platforms and Default) off its own collider.
	static GameObject MissilePrefab()
	{
		GameObject go = Obj("Missile");
		go.layer = LayerMask.NameToLayer("Missile");
		go.AddComponent<Animator>();
		go.AddComponent<CircleCollider2D>().radius = 0.2f;
		go.AddComponent<Missile>().point = Obj("Point", go.transform).transform;
		return Engine.Prefab(go);
	}

	/// The acid shot of AcidRoot and Snail: a ball that hits, then a pool (the box trigger) that burns.
	static GameObject AcidMissilePrefab()
	{
		GameObject go = Obj("AcidMissile");
		go.layer = LayerMask.NameToLayer("Missile");
		go.AddComponent<Animator>();
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<CircleCollider2D>().radius = 0.2f;
		BoxCollider2D pool = go.AddComponent<BoxCollider2D>();
		pool.isTrigger = true;
		pool.enabled = false;
		go.AddComponent<AcidMissile>();
		return Engine.Prefab(go);
	}

	static GameObject ArrowPrefab()
	{
		GameObject go = Obj("Arrow");
		go.layer = LayerMask.NameToLayer("Missile");
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<ConstantForce2D>();
		go.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.1f);
		go.AddComponent<SpriteRenderer>();
		Arrow arrow = go.AddComponent<Arrow>();
		arrow.ps = Obj<ParticleSystem>("ArrowTrail", go.transform);
		arrow.arrowImg = Art("Arrow");
		arrow.arrowPower = new Vector2(300, 0);
		return Engine.Prefab(go);
	}
}
