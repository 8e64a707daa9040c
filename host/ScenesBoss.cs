// The story boss rooms Leviathan, Amaimon and Beljebubeu: map event, both gates (named after the
// scene they lead to, also the spawn points), the BossEvent with its Animator, the boss camera, the
// boss with its parts and its magic, and Leviathan's water. Also the player's three magic prefabs
// (ItemDatabase.magicObject).
using UnityEngine;

public static partial class Scenes
{
	static partial void RegisterBosses()
	{
		Engine.Scene("Leviathan", Leviathan);
		Engine.Scene("Amaimon", Amaimon);
		Engine.Scene("Beljebubeu", Beljebubeu);
	}

	static void Leviathan()
	{
		MapManager map = Map("Leviathan", false);
		LeviathanMapEvent e = MapEvent<LeviathanMapEvent>(map);
		Floor();
		// The gates go at x -12 and 12, either side of the boss object at x 4; the event's fields
		// hold their GameObjects, not the Gate components.
		e.gate_Dyurak = Gate("Dyurak", -12, 0).gameObject;
		e.gate_Swindon = Gate("Swindon", 12, 0).gameObject;
		// Passing the map event's object lets the boss event report to it; with dungeon false,
		// Stats gives this Leviathan 500 hp instead of 2000.
		LeviathanBoss(e.gameObject, false);
		// Water under the boss: the player who falls in jumps out.
		GameObject water = Obj("BossWater", null, 0, -0.3f);
		water.AddComponent<SpriteRenderer>().sprite = Art("BossWater");
		// Centred at (0, -0.3), the 4 by 0.5 box spans x -2 to 2 and y -0.55 to -0.05, so its top
		// lines up with the floor's top at -0.05.
		water.AddComponent<BoxCollider2D>().size = new Vector2(4, 0.5f);
		water.AddComponent<BossWater>();
	}

	static void Amaimon()
	{
		MapManager map = Map("Amaimon", false);
		AmaimonMapEvent e = MapEvent<AmaimonMapEvent>(map);
		Floor();
		e.gate_Salisbury = Gate("Salisbury", -12, 0).gameObject;
		e.gate_Beuleutanyu = Gate("Beuleutanyu", 12, 0).gameObject;
		// Unlike Leviathan, no map event is handed over, and with dungeon false Stats gives this
		// Amaimon 700 hp.
		AmaimonBoss(false);
	}

	static void Beljebubeu()
	{
		MapManager map = Map("Beljebubeu", false);
		BeljebubeuMapEvent e = MapEvent<BeljebubeuMapEvent>(map);
		Floor();
		e.gate_Beuloselliang = Gate("Beuloselliang", -12, 0).gameObject;
		e.gate_Cornwall = Gate("Cornwall", 12, 0).gameObject;

		// Unlike the other two bosses, this event is built inline with no dungeon flag, and only
		// this story scene builds it.
		BossEvent_Beljebubeu ev = BossEvent<BossEvent_Beljebubeu>();
		// The camera sits at (4, 2), two units above the boss object at (4, 0), as in the other
		// boss builders.
		ev.bossCamera = Obj<Camera>("Boss_Camera", null, 4, 2).gameObject;
		ev.audioBeep = Audio("BossBeep", ev.transform);
		ev.comingParticle = Obj<ParticleSystem>("ComingParticle", ev.transform);
		ev.sound_Cry1 = Clip("Beljebubeu_Cry1");
		ev.sound_Cry2 = Clip("Beljebubeu_Cry2");
		ev.sound_Cry3 = Clip("Beljebubeu_Cry3");
		ev.sound_Cry4 = Clip("Beljebubeu_Cry4");
		ev.sound_coming = Clip("Beljebubeu_Coming");
		ev.hpUp = Clip("BossHpUp");
		ev.battleBGM = Clip("BGM_BossBattle");
		ev.boj = Obj("Beljebubeu_Object", null, 4, 0);
		// At local x -1 under the boss object, the magic point lands at world (3, 0), on the side
		// facing the gate at -12.
		ev.magicPoint = Obj("MagicPoint", ev.boj.transform, -1, 0).transform;
		ev.bossMagic = BossJebulCutter();

		// Parenting the body and every part to boj means moving boj carries the whole boss with
		// it.
		Beljebubeu boss = BossBody<Beljebubeu>("Boss_Beljebubeu", ev.boj.transform);
		// Stats fills its fields in argument order: hp 900, atk 40, def 8, exp 3000, coin 2000.
		Stats(boss, "Beljebubeu", 900, 40, 8, 3000, 2000);
		boss.bossEvent = ev;
		boss.bossParticle_1 = Obj<ParticleSystem>("BossParticle_1", ev.boj.transform);
		boss.bossParticle_2 = Obj<ParticleSystem>("BossParticle_2", ev.boj.transform);
		boss.wing_Left = Obj<Animator>("Wing_Left", ev.boj.transform);
		boss.wing_Right = Obj<Animator>("Wing_Right", ev.boj.transform);
		boss.part_Left = new GameObject[3];
		boss.part_Right = new GameObject[3];
		boss.part_Body = new GameObject[2];
		// Only index 0 of each side gets attack true; all three parts of a side share local (-1,
		// 0) or (1, 0), so they overlap.
		for (int i = 0; i < 3; i++)
		{
			boss.part_Left[i] = BeljebubeuPart("Beljebubeu_Left_" + i, ev.boj.transform, -1, boss, i == 0);
			boss.part_Right[i] = BeljebubeuPart("Beljebubeu_Right_" + i, ev.boj.transform, 1, boss, i == 0);
		}
		// The two body parts sit at local x 0 and never get the attack flag.
		for (int i = 0; i < 2; i++) boss.part_Body[i] = BeljebubeuPart("Beljebubeu_Body_" + i, ev.boj.transform, 0, boss, false);
		// The boss is linked back into the event only once its parts exist, completing the two-way
		// link begun by boss.bossEvent.
		ev.boss = boss;
	}

	/// The Leviathan boss event and body; in a dungeon it reports "Done" to the map event.
	static void LeviathanBoss(GameObject mapEvent, bool dungeon)
	{
		BossEvent_Leviathan ev = BossEvent<BossEvent_Leviathan>();
		ev.isDungeon = dungeon;
		ev.mapEvent = mapEvent;
		ev.beepsound = Audio("BossBeep", ev.transform);
		ev.bossCamera = Obj<Camera>("Boss_Camera", null, 4, 2).gameObject;
		ev.cry = new[] { Clip("Leviathan_Cry1"), Clip("Leviathan_Cry2") };
		ev.hpUp = Clip("BossHpUp");
		ev.battleBGM = Clip("BGM_BossBattle");
		ev.bossObject = Obj("Leviathan_Object", null, 4, 0);
		ev.magicPoint = Obj("MagicPoint", ev.bossObject.transform, -1, 0).transform;
		ev.magic = LeviathanWater();

		Leviathan boss = BossBody<Leviathan>("Boss_Leviathan", ev.bossObject.transform);
		// The dungeon flag picks the hp: a boss dungeon gets 2000, the story room 500; atk, def,
		// exp and coin stay the same.
		Stats(boss, "Leviathan", dungeon ? 2000 : 500, 20, 5, 300, 500);
		boss.bossEvent = ev;
		ev.boss = boss;
	}

	/// The Amaimon boss event, its body with two hands, the scene's boss magic and Boss_Camera.
	static void AmaimonBoss(bool dungeon)
	{
		BossEvent_Amaimon ev = BossEvent<BossEvent_Amaimon>();
		ev.isDungeon = dungeon;
		// Here the event's field points at its own object, where Leviathan's builder stores the
		// map event's object.
		ev.bossEvent = ev.gameObject;
		ev.audioBeep = Audio("BossBeep", ev.transform);
		ev.amaimonComingParticle = Obj<ParticleSystem>("AmaimonComingParticle", ev.transform);
		ev.sound_Cry1 = Clip("Amaimon_Cry1");
		ev.sound_Cry2 = Clip("Amaimon_Cry2");
		ev.sound_Cry3 = Clip("Amaimon_Cry3");
		ev.sound_AmaimonComing = Clip("Amaimon_Coming");
		ev.hpUp = Clip("BossHpUp");
		ev.battleBGM = Clip("BGM_BossBattle");
		// Placed at (4, 2) like the other boss cameras, but not assigned to any field of the event
		// here.
		Obj<Camera>("Boss_Camera", null, 4, 2);
		GameObject body = Obj("Amaimon_Object", null, 4, 0);
		// At local (0, -1) under the body at (4, 0), the magic comes from world (4, -1), below the
		// boss.
		ev.MagicPoint = Obj("MagicPoint", body.transform, 0, -1).transform;
		// The boss's copy stays a scene object, while AmaimonMagicPrefab wraps the same build in
		// Engine.Prefab.
		ev.bossMagic = AmaimonMagic<BossMagic_Amaimon>("Amaimon_BossMagic");

		Amaimon boss = BossBody<Amaimon>("Boss_Amaimon", body.transform);
		// A boss dungeon gets 3000 hp, the story room 700.
		Stats(boss, "Amaimon", dungeon ? 3000 : 700, 30, 6, 1000, 1000);
		boss.bossEvent = ev;
		boss.bossParticle_1 = Obj<ParticleSystem>("BossParticle_1", body.transform);
		boss.bossParticle_2 = Obj<ParticleSystem>("BossParticle_2", body.transform);
		boss.part_Left = new GameObject[3];
		boss.part_Right = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Index 0 is the hittable hand at x -2 with collider and AmaimonHand; indices 1 and 2
			// carry only a SpriteRenderer, at local (-1, 1) and (-1, 2).
			boss.part_Left[i] = i == 0 ? AmaimonHand("Amaimon_Hand_Left", body.transform, -2, boss) : Obj<SpriteRenderer>("Amaimon_Left_" + i, body.transform, -1, i).gameObject;
			boss.part_Right[i] = i == 0 ? AmaimonHand("Amaimon_Hand_Right", body.transform, 2, boss) : Obj<SpriteRenderer>("Amaimon_Right_" + i, body.transform, 1, i).gameObject;
		}
		ev.boss = boss;
	}

	// ---- parts ----
	static T BossEvent<T>() where T : MonoBehaviour
	{
		GameObject go = Obj("BossEvent");
		// Animator and AudioSource go on before T, so every boss event object named BossEvent
		// carries both.
		go.AddComponent<Animator>();
		go.AddComponent<AudioSource>();
		return go.AddComponent<T>();
	}

	/// A boss body: hit by the player's attack line (layer Monster) through a GetDamage message.
	static T BossBody<T>(string name, Transform parent) where T : MonsterStats
	{
		GameObject go = Obj(name, parent);
		go.tag = "NoAniMonster";
		go.layer = LayerMask.NameToLayer("Monster");
		go.AddComponent<SpriteRenderer>();
		// A 2 by 3 box centred on the body's origin is the area the player's attack line can hit.
		go.AddComponent<BoxCollider2D>().size = new Vector2(2, 3);
		return go.AddComponent<T>();
	}

	static void Stats(MonsterStats m, string name, int hp, int atk, int def, int exp, int coin)
	{
		m.monsterName = name;
		m.hp = hp;
		m.atk = atk;
		m.def = def;
		m.exp = exp;
		m.coin = coin;
	}

	static GameObject AmaimonHand(string name, Transform parent, float x, Amaimon boss)
	{
		GameObject go = Obj(name, parent, x, 0);
		go.tag = "NoAniMonster";
		go.layer = LayerMask.NameToLayer("Monster");
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>();
		// Kinematic, so the body is moved by the hand's script rather than by forces.
		go.AddComponent<Rigidbody2D>().isKinematic = true;
		go.AddComponent<AmaimonHand>().amaimon = boss;
		return go;
	}

	static GameObject BeljebubeuPart(string name, Transform parent, float x, Beljebubeu boss, bool attack)
	{
		GameObject go = Obj(name, parent, x, 0);
		go.tag = "NoAniMonster";
		go.layer = LayerMask.NameToLayer("Monster");
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<BoxCollider2D>();
		BeljebubeuPart part = go.AddComponent<BeljebubeuPart>();
		part.bel = boss;
		// Only parts built with attack true are marked as attacking parts.
		part.attackPart = attack;
		return go;
	}

	/// A moving spell half: sprite, animator, body, collider and the centre and front probes.
	static GameObject Spell(string name, bool circle, out Transform center, out Transform front)
	{
		GameObject go = Obj(name);
		go.tag = "Magic";
		go.AddComponent<SpriteRenderer>();
		go.AddComponent<Animator>();
		go.AddComponent<Rigidbody2D>();
		// Callers pass circle for the front half and a box for the back half.
		if (circle) go.AddComponent<CircleCollider2D>().radius = 0.5f;
		else go.AddComponent<BoxCollider2D>();
		center = Obj("CenterCheck", go.transform).transform;
		// CenterCheck sits at the spell's origin, FrontCheck 0.6 ahead along local x.
		front = Obj("FrontCheck", go.transform, 0.6f, 0).transform;
		return go;
	}

	// ---- magic prefabs ----
	/// The player's water magic (magicObject[0]): WaterMagicBack with its front half WaterMagic.
	public static GameObject WaterMagicPrefab()
	{
		// The front half is built first because the back half's waterFront needs the front's
		// prefab.
		WaterMagic front = Spell("WaterMagic", true, out Transform fc, out Transform ff).AddComponent<WaterMagic>();
		front.centercheck = fc;
		front.frontcheck = ff;
		GameObject go = Spell("WaterMagicBack", false, out Transform c, out Transform f);
		// Only the back half gets the distance joint.
		go.AddComponent<DistanceJoint2D>();
		WaterMagicBack back = go.AddComponent<WaterMagicBack>();
		back.centercheck = c;
		back.frontcheck = f;
		// FrontMakePoint sits one unit ahead of the back half's origin.
		back.frontMakePoint = Obj("FrontMakePoint", go.transform, 1, 0).transform;
		back.waterFront = Engine.Prefab(front.gameObject);
		return Engine.Prefab(go);
	}

	static GameObject LeviathanWater()
	{
		// Built step for step like WaterMagicPrefab, but with the Leviathan scripts; the result
		// becomes the boss event's magic.
		LeviathanWaterMagic front = Spell("LeviathanWaterMagic", true, out Transform fc, out Transform ff).AddComponent<LeviathanWaterMagic>();
		front.centercheck = fc;
		front.frontcheck = ff;
		GameObject go = Spell("LeviathanWaterMagicBack", false, out Transform c, out Transform f);
		go.AddComponent<DistanceJoint2D>();
		LeviathanWaterMagicBack back = go.AddComponent<LeviathanWaterMagicBack>();
		back.centercheck = c;
		back.frontcheck = f;
		back.frontMakePoint = Obj("FrontMakePoint", go.transform, 1, 0).transform;
		back.waterFront = Engine.Prefab(front.gameObject);
		return Engine.Prefab(go);
	}

	/// The player's Amaimon magic (magicObject[1], named Magic_AmaimonObject).
	public static GameObject AmaimonMagicPrefab()
	{
		return Engine.Prefab(AmaimonMagic<Amaimon_AniObject>("Magic_AmaimonObject"));
	}

	/// MagicAmaimon with three spell points each side; T deals the damage of a point's trigger.
	static GameObject AmaimonMagic<T>(string name) where T : MonoBehaviour
	{
		GameObject go = Obj(name);
		go.AddComponent<AudioSource>();
		MagicAmaimon magic = go.AddComponent<MagicAmaimon>();
		magic.pointChecker = Obj("PointChecker", go.transform).transform;
		magic.magicAni_Left = new GameObject[3];
		magic.magicAni_Right = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Left points go to local x -1, -2, -3 and right ones to 1, 2, 3, all at y -0.1.
			magic.magicAni_Left[i] = MagicPoint(name + "_Left_" + i, go.transform, -1 - i).gameObject;
			magic.magicAni_Right[i] = MagicPoint(name + "_Right_" + i, go.transform, 1 + i).gameObject;
		}
		return go;

		// The local function uses the outer T, so each point's trigger carries the damage script
		// the caller chose.
		T MagicPoint(string n, Transform parent, float x)
		{
			GameObject p = Obj(n, parent, x, -0.1f);
			p.AddComponent<Animator>();
			p.AddComponent<BoxCollider2D>().isTrigger = true;
			return p.AddComponent<T>();
		}
	}

	/// The player's Jebul cutter (magicObject[2], named JebulCutter): three images that hit.
	public static GameObject JebulCutterPrefab()
	{
		GameObject go = Obj("JebulCutter");
		go.AddComponent<AudioSource>();
		JebulCutter cutter = go.AddComponent<JebulCutter>();
		// Images are named after the parent, so here they are JebulCutter_Img1 to
		// JebulCutter_Img3.
		GameObject[] img = CutterImages<JebulCutterObjet>(go.transform);
		cutter.jebulImg1 = img[0];
		cutter.jebulImg2 = img[1];
		cutter.jebulImg3 = img[2];
		return Engine.Prefab(go);
	}

	static GameObject BossJebulCutter()
	{
		GameObject go = Obj("BossJebulCutter");
		go.AddComponent<AudioSource>();
		BossMagic_JebulCutter cutter = go.AddComponent<BossMagic_JebulCutter>();
		// Same layout as the player's cutter, named BossJebulCutter_Img1 to BossJebulCutter_Img3,
		// with the boss's hit script.
		GameObject[] img = CutterImages<BossMagicJebelCutterObj>(go.transform);
		cutter.jebulImg1 = img[0];
		cutter.jebulImg2 = img[1];
		cutter.jebulImg3 = img[2];
		return Engine.Prefab(go);
	}

	static GameObject[] CutterImages<T>(Transform parent) where T : MonoBehaviour
	{
		GameObject[] img = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// Image i sits at local x 0.5 * i, giving 0, 0.5 and 1.
			img[i] = Obj(parent.name + "_Img" + (i + 1), parent, 0.5f * i, 0);
			img[i].AddComponent<SpriteRenderer>();
			img[i].AddComponent<BoxCollider2D>().isTrigger = true;
			img[i].AddComponent<T>();
			// Each image is switched off only after its components are added, so the cutter starts
			// with none showing.
			img[i].SetActive(false);
		}
		return img;
	}
}
