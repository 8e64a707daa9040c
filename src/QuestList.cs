/*
 * Holds the fixed quest table that QuestManager inherits: 84 rows, four per monster, in area order
 * Dyurak rows 0 to 39, Salisbury 40 to 51, Beuloselliang 52 to 83. R_Int turns numeric cells back
 * into integers.
 */
using UnityEngine;

/// <summary>
/// Being a MonoBehaviour, the table reaches QuestManager through inheritance, and each component
/// instance builds its own copy of the array.
/// </summary>
public class QuestList : MonoBehaviour {

	/// <summary>
	/// Columns: 0 row id as text, equal to its row index; 1 monster name, used as a localize key,
	/// sprite selector and PlayerStats.quest_MonsterName; 2 area key; 3 kill goal; 4 dialog key for
	/// the quest text; 5 reward type; 6 reward amount. Two rewards share a cell pair split on '/',
	/// matched by position, so 'Exp/Item' with '100/Powder' means 100 Exp and a Powder item.
	/// Inserting or reordering rows shifts ids, which QuestManager saves in PlayerPrefs and
	/// SlotShuffle bounds by row index.
	/// </summary>
	public string[,] questList = new string[,]
	{
		{"0","Mushroom","Dyurak","12","Quest_Mushroom_1","Gold","100"},
		{"1","Mushroom","Dyurak","15","Quest_Mushroom_2","Gold","150"},
		{"2","Mushroom","Dyurak","18","Quest_Mushroom_3","Gold","200"},
		{"3","Mushroom","Dyurak","20","Quest_Mushroom_4","Exp","100"},

		{"4","Slime","Dyurak","12","Quest_Slime_1","Gold","150"},
		{"5","Slime","Dyurak","16","Quest_Slime_2","Gold","200"},
		{"6","Slime","Dyurak","16","Quest_Slime_3","Exp","150"},
		{"7","Slime","Dyurak","20","Quest_Slime_4","Exp/Item","100/Powder"},

		{"8","Snail","Dyurak","4","Quest_Snail_1","Gold","150"},
		{"9","Snail","Dyurak","10","Quest_Snail_2","Gold","180"},
		{"10","Snail","Dyurak","10","Quest_Snail_3","Exp","150"},
		{"11","Snail","Dyurak","18","Quest_Snail_4","Exp/Item","100/HolywaterIron"},

		{"12","Frog","Dyurak","14","Quest_Frog_1","Gold","180"},
		{"13","Frog","Dyurak","20","Quest_Frog_2","Gold","200"},
		{"14","Frog","Dyurak","20","Quest_Frog_3","Exp","200"},
		{"15","Frog","Dyurak","26","Quest_Frog_4","Gold/Exp","180/150"},

		{"16","Murloc","Dyurak","14","Quest_Murloc_1","Gold","200"},
		{"17","Murloc","Dyurak","18","Quest_Murloc_2","Exp","240"},
		{"18","Murloc","Dyurak","22","Quest_Murloc_3","Gold","250"},
		{"19","Murloc","Dyurak","26","Quest_Murloc_4","Exp","300"},

		{"20","Turtle","Dyurak","14","Quest_Turtle_1","Exp","300"},
		{"21","Turtle","Dyurak","18","Quest_Turtle_2","Gold","400"},
		{"22","Turtle","Dyurak","14","Quest_Turtle_3","Exp","300"},
		{"23","Turtle","Dyurak","18","Quest_Turtle_4","Gold","400"},

		{"24","Lizardmen","Dyurak","10","Quest_Lizardmen_1","Exp","400"},
		{"25","Lizardmen","Dyurak","15","Quest_Lizardmen_2","Gold","500"},
		{"26","Lizardmen","Dyurak","20","Quest_Lizardmen_3","Gold","500"},
		{"27","Lizardmen","Dyurak","45","Quest_Lizardmen_4","Diamond","1"},

		{"28","StarFish","Dyurak","2","Quest_StarFish_1","Gold","300"},
		{"29","StarFish","Dyurak","2","Quest_StarFish_2","Exp","300"},
		{"30","StarFish","Dyurak","4","Quest_StarFish_3","Gold","400"},
		{"31","StarFish","Dyurak","4","Quest_StarFish_4","Exp","400"},

		{"32","AcidRoot","Dyurak","2","Quest_AcidRoot_1","Gold","300"},
		{"33","AcidRoot","Dyurak","2","Quest_AcidRoot_2","Exp","200"},
		{"34","AcidRoot","Dyurak","4","Quest_AcidRoot_3","Gold/Item","120/HolywaterSilver"},
		{"35","AcidRoot","Dyurak","4","Quest_AcidRoot_4","Exp/Item","120/HolywaterSilver"},

		{"36","Cannon","Dyurak","4","Quest_Cannon_1","Gold","150"},
		{"37","Cannon","Dyurak","6","Quest_Cannon_2","Gold","190"},
		{"38","Cannon","Dyurak","8","Quest_Cannon_3","Gold","220"},
		{"39","Cannon","Dyurak","10","Quest_Cannon_4","Exp","190"},

		//-----Salisbury------//
		{"40","GiantWorm","Salisbury","8","Quest_GiantWorm_1","Gold","350"},
		{"41","GiantWorm","Salisbury","12","Quest_GiantWorm_2","Gold","400"},
		{"42","GiantWorm","Salisbury","12","Quest_GiantWorm_3","Exp","400"},
		{"43","GiantWorm","Salisbury","16","Quest_GiantWorm_4","Gold/Exp","400/400"},

		{"44","WildBoar","Salisbury","10","Quest_WildBoar_1","Gold","500"},
		{"45","WildBoar","Salisbury","16","Quest_WildBoar_2","Gold","550"},
		{"46","WildBoar","Salisbury","16","Quest_WildBoar_3","Exp","400"},
		{"47","WildBoar","Salisbury","24","Quest_WildBoar_4","Gold/Exp","300/300"},

		{"48","Ogre","Salisbury","10","Quest_Ogre_1","Gold","600"},
		{"49","Ogre","Salisbury","16","Quest_Ogre_2","Gold","700"},
		{"50","Ogre","Salisbury","16","Quest_Ogre_3","Gold/Exp","600/500"},
		{"51","Ogre","Salisbury","24","Quest_Ogre_4","Diamond","1"},
		//-----Salisbury------//

		//-----Beuloselliang------//
		{"52","Goblin_Knife","Beuloselliang","14","Quest_Goblin_Knife_1","Gold","800"},
		{"53","Goblin_Knife","Beuloselliang","18","Quest_Goblin_Knife_2","Gold","850"},
		{"54","Goblin_Knife","Beuloselliang","22","Quest_Goblin_Knife_3","Gold","900"},
		{"55","Goblin_Knife","Beuloselliang","26","Quest_Goblin_Knife_4","Gold/Exp","800/500"},

		{"56","Goblin_Spear","Beuloselliang","14","Quest_Goblin_Spear_1","Gold","800"},
		{"57","Goblin_Spear","Beuloselliang","18","Quest_Goblin_Spear_2","Gold","850"},
		{"58","Goblin_Spear","Beuloselliang","22","Quest_Goblin_Spear_3","Gold","900"},
		{"59","Goblin_Spear","Beuloselliang","26","Quest_Goblin_Spear_4","Gold/Exp","800/500"},

		{"60","Goblin_Bow","Beuloselliang","14","Quest_Goblin_Bow_1","Gold","800"},
		{"61","Goblin_Bow","Beuloselliang","18","Quest_Goblin_Bow_2","Gold","850"},
		{"62","Goblin_Bow","Beuloselliang","22","Quest_Goblin_Bow_3","Gold","900"},
		{"63","Goblin_Bow","Beuloselliang","26","Quest_Goblin_Bow_4","Gold/Exp","800/500"},

		{"64","OwlBear","Beuloselliang","12","Quest_OwlBear_1","Gold","850"},
		{"65","OwlBear","Beuloselliang","15","Quest_OwlBear_2","Exp","600"},
		{"66","OwlBear","Beuloselliang","18","Quest_OwlBear_3","Gold","900"},
		{"67","OwlBear","Beuloselliang","21","Quest_OwlBear_4","Exp","600"},

		{"68","Ent","Beuloselliang","12","Quest_Ent_1","Gold","850"},
		{"69","Ent","Beuloselliang","15","Quest_Ent_2","Gold","900"},
		{"70","Ent","Beuloselliang","18","Quest_Ent_3","Gold","950"},
		{"71","Ent","Beuloselliang","30","Quest_Ent_4","Diamond","1"},

		{"72","Bee","Beuloselliang","8","Quest_Bee_1","Gold","600"},
		{"73","Bee","Beuloselliang","10","Quest_Bee_2","Gold","650"},
		{"74","Bee","Beuloselliang","12","Quest_Bee_3","Gold","700"},
		{"75","Bee","Beuloselliang","14","Quest_Bee_4","Exp","500"},

		{"76","Flower","Beuloselliang","1","Quest_Flower_1","Gold","600"},
		{"77","Flower","Beuloselliang","2","Quest_Flower_2","Gold","650"},
		{"78","Flower","Beuloselliang","3","Quest_Flower_3","Gold","700"},
		{"79","Flower","Beuloselliang","4","Quest_Flower_4","Gold","750"},


		{"80","Vine","Beuloselliang","8","Quest_Vine_1","Gold","400"},
		{"81","Vine","Beuloselliang","14","Quest_Vine_2","Gold","450"},
		{"82","Vine","Beuloselliang","20","Quest_Vine_3","Gold","500"},
		{"83","Vine","Beuloselliang","26","Quest_Vine_4","Exp","400"}
		//-----Beuloselliang------//
	};

	/// <summary>
	/// Parses a numeric cell: column 3 of row 27, '45', gives 45. Convert.ToInt32 returns 0 for
	/// null and throws FormatException on non-numeric text or OverflowException beyond the int
	/// range.
	/// </summary>
	public int R_Int(string value)
	{
		return (System.Convert.ToInt32(value));
	}
}
