// What every game scene holds (MapManager first, the managers, the audio objects, the map size) and
// the shared prefab PlayerSet: the player, the camera, the scrolling background and the whole UI,
// found by name by the game's classes.
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The order of these names matters: Hud gives the first three to the magic quick buttons, with
	/// magicNumber set to the index (MagicQuick_Amaimon gets 1), and Menu makes one Magic_Slot per
	/// entry. Reordering this array renames the slots and renumbers the buttons together.
	/// </summary>
	public static readonly string[] Magics = { "Leviathan", "Amaimon", "Jebulcutter", "Asyumo", "Keloid", "LightCore", "Soneillon" };

	/// The scene-level objects of a map; the caller adds the map event (MapEvent<T>) and the map itself.
	public static MapManager Map(string stage, bool village)
	{
		MapManager map = Obj<MapManager>("MapManager");
		map.stageName = stage;
		map.isVillage = village;
		// Asset names are built from the stage name, so stage "Swindon" looks up "BGM_Swindon",
		// "Back_Swindon" and "Loading_Swindon"; each stage needs all three assets under exactly
		// these names.
		map.stageBGM = Clip("BGM_" + stage);
		map.backImage = Art("Back_" + stage);
		map.loadImage = Art("Loading_" + stage);
		map.loadMsg = "Loading_Map";
		// The Localization from Language() is handed to the GameManager a few lines below, so the
		// same instance serves that manager.
		Localization local = Language();
		Obj<GoogleDataManager>("GoogleDataManager").googleAnalytics = Obj<GoogleAnalyticsV4>("GoogleAnalytics");
		// The save manager's load message object is the MapManager's own GameObject, not a
		// separate UI object.
		Obj<SaveManager>("SaveManager").load_Massage = map.gameObject;
		GameManager game = Obj<GameManager>("GameManager");
		game.local = local;
		SoundManager sound = Obj<SoundManager>("SoundManager");
		// These snapshots are new objects that carry only a name; they are not taken from a mixer
		// asset here.
		sound.openShop = new AudioMixerSnapshot { name = "OpenShop" };
		sound.closeShop = new AudioMixerSnapshot { name = "CloseShop" };
		// Audio is called once for each of the seven names, in this order.
		foreach (string a in new[] { "BGM", "ShopBGM", "PlayerSound", "ButSound", "MapEffects", "MonsterSound", "TypingSound" }) Audio(a);
		Items();
		MonsterManager monsters = Obj<MonsterManager>("MonsterManager");
		// Every public field of MonsterManager whose type is AudioClip is filled with the clip
		// that has the field's own name. A new AudioClip field is therefore filled automatically,
		// but only if a clip with exactly that name exists; renaming the field changes which clip
		// it gets.
		foreach (System.Reflection.FieldInfo f in typeof(MonsterManager).GetFields()) if (f.FieldType == typeof(AudioClip)) f.SetValue(monsters, Clip(f.Name));
		monsters.dieParticle = Obj<ParticleSystem>("DieParticle");
		// The whole player, camera and UI tree is built once here and stored on the map as one
		// prefab.
		map.playerSet = PlayerSet();
		// The map's extent (its size is what the background scroll reads), out of every linecast.
		GameObject size = Obj("MapSize");
		size.layer = LayerMask.NameToLayer("Ignore Raycast");
		// The collider is a trigger, so the 100 by 30 box gives its extent without pushing or
		// stopping any physics body.
		BoxCollider2D bounds = size.AddComponent<BoxCollider2D>();
		bounds.isTrigger = true;
		bounds.size = new Vector2(100, 30);
		return map;
	}

	/// The map event object every map holds, named MapEvent.
	public static T MapEvent<T>(MapManager map) where T : MonoBehaviour
	{
		T e = Obj<T>("MapEvent");
		// The map keeps the event's GameObject rather than the component, so the caller must call
		// Map first and pass in its result.
		map.mapEvent = e.gameObject;
		return e;
	}

	/// A gate (or a shop door): a trigger with a Gate, tagged Gate or Shop; a locked gate opens onto target.
	public static Gate Gate(string name, float x, float y, string tag = "Gate", Gate target = null)
	{
		GameObject go = Obj(name, null, x, y);
		go.tag = tag;
		// Every gate, shop doors included, goes on the Gate layer; only the tag tells a shop door
		// ("Shop") from a gate ("Gate").
		go.layer = LayerMask.NameToLayer("Gate");
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		go.AddComponent<Animator>();
		Gate g = go.AddComponent<Gate>();
		// A lock points at the BoxCollider2D of a gate made by an earlier call, so the target gate
		// must be built before its lock. For example, Gate_Dyurak is made after Dyurak and
		// receives Dyurak's collider.
		if (target != null) { g.isLock = true; g.targetGate = target.GetComponent<BoxCollider2D>(); }
		return g;
	}

	/// A prefab: built out of the scene, copied by Instantiate.
	public static GameObject Prefab(string name, string tag, params System.Type[] components)
	{
		GameObject go = Obj(name);
		go.tag = tag;
		// Components are added in the order they are passed, after the tag is set, and the object
		// is only then handed to Engine.Prefab.
		foreach (System.Type t in components) go.AddComponent(t);
		return Engine.Prefab(go);
	}

	static void Items()
	{
		GameObject go = Obj("ItemManager");
		go.AddComponent<ItemManager>();
		ItemDatabase db = go.AddComponent<ItemDatabase>();
		db.weaponFirstImage = Art("Weapon1", 11);
		db.weaponSecondImage = Art("Weapon2", 11);
		db.shieldImage = Art("Shield", 11);
		db.inventoryWeaponsImage = Art("InvWeapon", 11);
		db.inventoryArmorImage = Art("InvArmor", 12);
		db.inventoryShieldImage = Art("InvShield", 11);
		db.inventorySuppliesImage = Art("InvSupplies", 12);
		db.inventoryArtifactImage = Art("InvArtifact", 9);
		db.inventoryEventImage = Art("InvEvent", 6);
		// Each row holds a prefab name and its tag, so { "RedPotion", "Supplies" } becomes an
		// object named RedPotion tagged Supplies.
		string[,] drops = { { "Powder", "Supplies" }, { "RedPotion", "Supplies" }, { "BluePotion", "Supplies" }, { "Short", "Weapon" },
			{ "Leather", "Armor" }, { "Wood", "Shield" }, { "Mithril", "Event" }, { "TownReturnScroll", "Supplies" },
			{ "HolywaterSilver", "Supplies" }, { "HolywaterIron", "Supplies" } };
		// The array has one slot per row (10 here), and fieldItemObject[i] is the prefab for row
		// i, so the row order fixes the item indexes.
		db.fieldItemObject = new GameObject[drops.GetLength(0)];
		for (int i = 0; i < drops.GetLength(0); i++)
		{
			GameObject item = Prefab(drops[i, 0], drops[i, 1], typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(SpriteRenderer));
			item.layer = LayerMask.NameToLayer("Item");
			db.fieldItemObject[i] = item;
		}
		// Exactly three magic prefabs are stored, matching the three magic quick buttons that Hud
		// builds.
		db.magicObject = new[] { WaterMagicPrefab(), AmaimonMagicPrefab(), JebulCutterPrefab() };
		db.townPortalEffect = Prefab("TownPortal", "Untagged", typeof(Animator), typeof(TownPortal));
		// The coin prefab is tagged Coin and carries both a collider and a Rigidbody2D.
		go.AddComponent<CoinManager>().coin = Prefab("Coin", "Coin", typeof(Coin), typeof(Animator), typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Rigidbody2D));
		MissileManager missiles = go.AddComponent<MissileManager>();
		missiles.missile = MissilePrefab();
		missiles.acidMissile = AcidMissilePrefab();
		missiles.arrow = ArrowPrefab();
	}

	// ---- the shared prefab ----
	static GameObject PlayerSet()
	{
		GameObject root = Obj("PlayerSet");
		PlayerStats stats = root.AddComponent<PlayerStats>();
		// The storage starts as an empty array, not null, so code that reads its length sees zero
		// slots.
		stats.itemStorage = new ItemSlot[0];
		Player(root.transform);
		Obj<Camera>("Main Camera", root.transform).gameObject.AddComponent<CameraController>();
		Obj<SpriteRenderer>("ScrollImage", root.transform).gameObject.AddComponent<BackGroundScroll>();

		GameObject canvas = Obj("Canvas", root.transform);
		UIManager ui = canvas.AddComponent<UIManager>();
		// The UI reads the same PlayerStats that sits on the PlayerSet root, not a separate copy.
		ui.ps = stats;
		ui.loadingImage = Art("LoadingImage", 7);
		ui.icon_Use = Art("IconUse", 4);
		ui.icon_Magic = Art("IconMagic", 7);
		ui.icon_Shield = Art("IconShield", 11);
		Hud(canvas.transform, ui);
		Menu(canvas.transform);
		Shop(canvas.transform);
		ui.panel_Quest = Quests(canvas.transform);
		canvas.AddComponent<JoystickManager>();
		EventPack(canvas);
		// The loading image is made after the HUD, menu, shop, quest and event objects. As the
		// canvas's last child it draws over all of them.
		Image loading = Image("LoadingImage", canvas.transform);
		ui.loadingImg = loading.gameObject;
		ui.loadingMsg = Label("LoadingMsg", loading.transform, "textNull");
		return Engine.Prefab(root);
	}

	static void Player(Transform root)
	{
		// Other classes find this object by the name "Player"; Leviathan.MakeCoin, for instance,
		// drops its coin at the position of the object with this name.
		GameObject player = Obj("Player", root);
		player.tag = "Player";
		player.layer = LayerMask.NameToLayer("Player");
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<Animator>();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<AudioSource>();
		player.AddComponent<PlayerManager>();
		Transform p = player.transform;
		// Each row holds x, y and radius for the body part with the same index in names. The leg
		// circle's bottom is at -0.4 - 0.2 = -0.6 and the head's top is at 0.5 + 0.2 = 0.7, so the
		// ground checks at -0.7 and HeadUpCheck at 0.8 sit 0.1 beyond the colliders.
		float[,] parts = { { 0, 0.5f, 0.2f }, { 0, 0, 0.3f }, { 0, -0.4f, 0.2f } };
		string[] names = { "Head", "Body", "Leg_Other" };
		for (int i = 0; i < 3; i++)
		{
			GameObject part = Obj(names[i], p, parts[i, 0], parts[i, 1]);
			part.tag = "Player";
			// The parts share the player's tag and layer, so a hit on any part counts as a hit on
			// the player.
			part.layer = player.layer;
			part.AddComponent<CircleCollider2D>().radius = parts[i, 2];
			part.AddComponent<ColliderPart>();
		}
		Obj("HeadUpCheck", p, 0, 0.8f);
		Obj("GroundCheck_Center", p, 0, -0.7f);
		// The three ground checks sit at x = -0.2, 0 and 0.2, across the width of the leg circle
		// (radius 0.2).
		Obj("GroundCheck_Left", p, -0.2f, -0.7f);
		Obj("GroundCheck_Right", p, 0.2f, -0.7f);
		Obj("AttackPoint", p, 0.6f, 0);
		Obj("CameraMovePoint", p);
		Obj<ParticleSystem>("Player_WarkParticle", p);
		Obj<ParticleSystem>("Player_LevelUpParticle", p);
		foreach (string s in new[] { "SwordImage1", "SwordImage2", "SwordImage1_Down", "SwordImage2_Down", "SwordImage2_Top" }) Obj<SpriteRenderer>(s, p);
		GameObject shield = Obj("Shield1", p, 0.3f, 0);
		shield.AddComponent<SpriteRenderer>();
		// The shield's box is not a trigger, unlike the culling area below, so it collides
		// physically.
		shield.AddComponent<BoxCollider2D>();
		shield.AddComponent<Shield>();
		GameObject culling = Obj("PlayerCullingArea", p);
		culling.tag = "Player_Culling";
		culling.layer = LayerMask.NameToLayer("Ignore Raycast");
		BoxCollider2D box = culling.AddComponent<BoxCollider2D>();
		box.isTrigger = true;
		// The culling area is a 15 by 12 trigger on Ignore Raycast, tagged Player_Culling, so it
		// does not block linecasts.
		box.size = new Vector2(15, 12);
	}

	static void Hud(Transform canvas, UIManager ui)
	{
		Transform controller = Obj("Controller", canvas).transform;
		foreach (string b in new[] { "But_Attack", "But_Jump", "But_Magic", "But_Shield" }) Obj<Button>(b, controller);
		foreach (string i in new[] { "Icon_Attack", "Icon_Magic", "Icon_Shield" }) Image(i, controller);
		foreach (string t in new[] { "Text_Attack", "Text_Magic", "Text_Shield" }) Text(t, controller);
		Image("JoyBack", controller);
		Image joyOn = Image("JoyOn", controller);
		for (int i = 1; i <= 4; i++) Image("JoyArrow_" + i, joyOn.transform);
		Obj<Button>("But_Menu", canvas);
		Transform money = Obj("Panel_Money", canvas).transform;
		Text("Text_Menu_Gold", money);
		Text("Text_Menu_Diamond", money);
		Image("Image_ShowMsg", canvas);
		Label("Text_ShowMsg", canvas, "textNull");
		Image("Image_Dialog", canvas);
		Label("Text_Dialog", canvas, "textNull", true).gameObject.AddComponent<DialogViewFontSize>();
		Text("Text_Level", canvas);
		Label("MainMsg", canvas, "textNull");
		// Only HealthGauge and ShieldGauge get a 255 by 20 rect; ExpGauge and BossHealthGauge keep
		// their defaults.
		foreach (string g in new[] { "HealthGauge", "ShieldGauge" }) Obj<Slider>(g, canvas).gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(255, 20);
		Obj<Slider>("ExpGauge", canvas);
		// Leviathan.SetupBoss looks this slider up with GameObject.Find("BossHealthGauge"), so the
		// name must stay as it is.
		Obj<Slider>("BossHealthGauge", canvas);
		GameObject ask = Obj("Message_Event_Window", canvas);
		foreach (string b in new[] { "But_Yes", "But_No" }) Obj<Button>(b, ask.transform);
		GameObject stop = Obj("GameStop_Panel", canvas);
		foreach (string b in new[] { "But_ResetGame", "But_GameEnd" }) Obj<Button>(b, stop.transform);

		ui.quick_List = Obj("Quick_List", canvas);
		// One quick button is made per row of suppliesItemInfo, using column 1 as the item name.
		// Row i becomes "Quick_" plus that name, with icon "InvSupplies_" + i, so the icon sprites
		// follow the row order.
		string[,] supplies = new ItemDatabase().suppliesItemInfo;
		ui.quickIconList = new GameObject[supplies.GetLength(0)];
		for (int i = 0; i < supplies.GetLength(0); i++)
		{
			QuickListBut but = Obj<QuickListBut>("Quick_" + supplies[i, 1], ui.quick_List.transform);
			but.gameObject.AddComponent<Image>();
			but.itemName = supplies[i, 1];
			but.icon = Art("InvSupplies_" + i);
			but.countText = Text("Count", but.transform);
			ui.quickIconList[i] = but.gameObject;
		}
		ui.quick_SelectIcon = Image("Quick_SelectIcon", canvas);
		ui.quick_SelectItemCount = Text("Quick_SelectItemCount", canvas);
		ui.magicQuick_List = Obj("MagicQuick_List", canvas);
		// The three magic quick buttons use Magics[0] to Magics[2]; the loop bound and this array
		// size must stay equal.
		ui.magicQuickIconList = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			MagicQuickBut but = Obj<MagicQuickBut>("MagicQuick_" + Magics[i], ui.magicQuick_List.transform);
			but.gameObject.AddComponent<Image>();
			but.magicNumber = i;
			but.textMagicCount = Text("Count", but.transform);
			ui.magicQuickIconList[i] = but.gameObject;
		}
	}

	static void Menu(Transform canvas)
	{
		GameObject panel = Obj("Panel_Menu", canvas);
		MenuManager menu = panel.AddComponent<MenuManager>();
		Transform p = panel.transform;
		Label("Back_Labal_Text", p, "textNull");
		// The menu and the shop each call SlotPrefab, so each gets its own separate slot prefab.
		menu.slotFrefab = SlotPrefab();
		menu.cradit = Obj("Cradit", p);

		Transform stats = Obj("Menu_Stats", p).transform;
		foreach (string t in new[] { "Stats_Text_Level", "Stats_Text_ExpValue", "Stats_Text_ExpNextExpValue", "Stats_Text_HealthValue", "Stats_Text_ATKValue", "Stats_Text_DefValue",
			"Stats_Text_Wapon_ATKValue", "Stats_Text_Wapon_UpgreadValue", "Stats_Text_Wapon_CoatingValue", "Stats_Text_Armor_DEFValue", "Stats_Text_Armor_UpgreadValue",
			"Stats_Text_Shield_DEFValue", "Stats_Text_Shield_UpgreadValue", "Stats_Text_Shield_ShieldGaugeValue", "Stats_Quest_Count_Value",
			"Stats_Magic_Text_CurrentValue", "Stats_Magic_Text_MaxValue" }) Text(t, stats);
		foreach (string i in new[] { "Stats_Use_Image_Weapon", "Stats_Use_Image_Armor", "Stats_Use_Image_Shield", "Stats_Magic_Img", "Stats_Crystal_Img" }) Image(i, stats);
		foreach (string l in new[] { "Stats_Text_Wapon_Name", "Stats_Text_Wapon_TypeValue", "Stats_Text_Armor_Name", "Stats_Text_Armor_TypeValue", "Stats_Text_Shield_Name",
			"Stats_Text_Shield_TypeValue", "Stats_Quest_Monster_Value", "Stats_Magic_Text_MagicName", "Stats_Magic_Text_CrystalValue" }) Label(l, stats, "textNull");

		Transform inventory = Obj("Menu_Inventory", p).transform;
		Image("Inventory_ImageBigSize_Image", inventory);
		Label("Inventory_Text_ToolTip", inventory, "textNull");
		Label("Inventory_ImageBigSize_TextName", inventory, "textNull");
		Obj("InventoryContant", inventory);

		Transform magic = Obj("Menu_Magic", p).transform;
		Transform magics = Obj("Magic_Contant", magic).transform;
		// One MagicSlot is made for each of the seven names in Magics, and all of them share the
		// "Tip_Magic" tooltip key.
		for (int i = 0; i < Magics.Length; i++)
		{
			MagicSlot slot = Obj<MagicSlot>("Magic_Slot_" + Magics[i], magics);
			slot.img = Image("Img", slot.transform).gameObject;
			slot.txt = Text("Txt", slot.transform).gameObject;
			slot.tipKey = "Tip_Magic";
		}
		Label("Magic_Text_ToolTip", magic, "textNull");

		Transform shop = Obj("Menu_Shop", p).transform;
		Obj<CashSlot>("CashSlot_CrossShock", shop).gameObject.AddComponent<Button>();
		Label("Shop_Text_ToolTip", shop, "textNull");
		// Fourteen cash slots are named "CashSlot_" plus each entry, in addition to
		// CashSlot_CrossShock made above; every one gets a Button.
		foreach (string c in new[] { "Diamond_10", "Diamond_62", "Diamond_140", "Diamond_320", "Diamond_700", "Diamond_1600", "Diamond_3500",
			"Gold_1000", "Gold_5000", "Gold_10000", "Gold_50000", "Mithril_10", "Mithril_30", "SagesPotion" }) Obj<CashSlot>("CashSlot_" + c, shop).gameObject.AddComponent<Button>();
		Transform cross = Obj("Menu_CrossShock", p).transform;
		menu.csText = Label("CrossShock_WaitingText", cross, "GetDataFromWeb");
		Obj("CrossShock_Contant", cross);
		menu.crossSlot = CrossShock(canvas);

		Transform artifact = Obj("Menu_Artifact", p).transform;
		Transform artifacts = Obj("Artifact_Contant", artifact).transform;
		// Nine artifact slots are made, and slotNumber 0 to 8 is stored as a byte matching the
		// loop index.
		for (int i = 0; i < 9; i++)
		{
			ArtifactSlot slot = Obj<ArtifactSlot>("Artifact_Slot_" + i, artifacts);
			slot.slotNumber = (byte)i;
			slot.img = Image("Img", slot.transform).gameObject;
			slot.txt = Text("Txt", slot.transform).gameObject;
		}
		Image("Artifact_ImageBigSize_Image", artifact);
		Label("Artifact_Info_Text", artifact, "textNull");
		Label("Artifact_Text_ToolTip", artifact, "textNull");

		Transform setting = Obj("Menu_Setting", p).transform;
		// The four setting sliders are created only by name; no values or ranges are set on them
		// here.
		foreach (string s in new[] { "Setting_Slider_BGM", "Setting_Slider_SE", "Setting_Slider_Ctrl_x", "Setting_Slider_Ctrl_y" }) Obj<Slider>(s, setting);
		Text("CodeText_Feild_Text", setting);
		Obj<Toggle>("DynamicJoyStick", setting);
	}

	/// An inventory or shop slot: ItemSlot and Button on the root, an ItemSlot_Image and a Text.
	static GameObject SlotPrefab()
	{
		GameObject slot = Obj("ItemSlot");
		slot.AddComponent<ItemSlot>();
		slot.AddComponent<Button>();
		Image("ItemSlot_Image", slot.transform);
		Text("ItemSlot_Text", slot.transform);
		return Engine.Prefab(slot);
	}

	static void Shop(Transform canvas)
	{
		GameObject panel = Obj("Panel_Shop", canvas);
		ShopManager shop = panel.AddComponent<ShopManager>();
		shop.shopImageSource = Art("Shop", 6);
		shop.slotPrefab = SlotPrefab();
		Transform p = panel.transform;
		Image("ShopImage", p);
		Label("Shop_DialogPanel_Text", p, "textNull", true).gameObject.AddComponent<DialogViewFontSize>();
		Label("Shop_Labal_Text", p, "textNull");
		foreach (string o in new[] { "ToolShop", "Shop_Event_Panel", "Shop_ToolShop_Menu", "Shop_ItemShop_Menu", "Shop_ToolShop_Equipment", "Shop_Augur", "Shop_Cathedral", "Shop_Inn" }) Obj(o, p);
		// Shop_Content is made as a child of Shop_ItemView, not of the shop panel itself.
		Obj("Shop_Content", Obj("Shop_ItemView", p).transform);
		Text("Shop_Paid_Price", p);
		Label("Shop_Event_But_Buy_Text", p, "textNull");
		Transform bank = Obj("Shop_Bank", p).transform;
		Obj("Shop_Bank_Menu", bank);
		Obj("Shop_BankView", bank);
		Text("Bank_Stats", bank);
		Obj<Slider>("Bank_Stats_Scrollbar", bank);
		Text("Bank_Money_Now", bank);
		Label("Bank_Event_But_Text", bank, "textNull");
	}

	static GameObject Quests(Transform canvas)
	{
		GameObject panel = Obj("Panel_Quest", canvas);
		QuestManager qm = panel.AddComponent<QuestManager>();
		qm.questSlot = new GameObject[8];
		// Each of the eight slots gets a back reference to the QuestManager and its own index, and
		// questSlot[i] holds the slot whose slotNumber is i.
		for (int i = 0; i < 8; i++)
		{
			QuestSlot slot = Obj<QuestSlot>("QuestSlot_" + i, panel.transform);
			slot.qm = qm;
			slot.slotNumber = i;
			slot.comInfo = Text("ComInfo", slot.transform);
			slot.quest_Name = Label("QuestName", slot.transform, "textNull");
			slot.quest_ComValue = Label("ComValue", slot.transform, "textNull");
			slot.cross = Image("Cross", slot.transform);
			qm.questSlot[i] = slot.gameObject;
		}
		qm.monsterImage = Art("Monster", 21);
		qm.select_MonsterImage = Image("Select_MonsterImage", panel.transform);
		qm.selectInfoText = Text("SelectInfoText", panel.transform);
		qm.select_info = Label("Select_Info", panel.transform, "textNull");
		qm.selectInfoDialog = Label("SelectInfoDialog", panel.transform, "textNull");
		qm.showQuestAskwindow = Obj("QuestAskWindow", panel.transform);
		// The ask window starts inactive and appears only when something later activates it.
		qm.showQuestAskwindow.SetActive(false);
		return panel;
	}

	static void EventPack(GameObject canvas)
	{
		EventPackManager pack = canvas.AddComponent<EventPackManager>();
		pack.eventButSet = Obj("EventButSet", canvas.transform);
		pack.eventTimer = Text("EventTimer", pack.eventButSet.transform);
		pack.eventPackWindow = Obj("EventPackWindow", canvas.transform);
		// Like the quest ask window, the event pack window starts hidden, while the event button
		// set and timer stay active.
		pack.eventPackWindow.SetActive(false);
	}
}
