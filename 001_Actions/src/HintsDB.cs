/*
 * Builds fixed lookup tables from hard-coded literals: numbered named entries, level codes, and
 * the layout of 32 levels. LoadItems keys each entry by an integer and gives it a name such as
 * L05S3_Jack plus either null or an array of other entry names. Those names begin with codes of
 * the same form as the L01 to L32 keys that LoadLevelList maps to level names. LoadLevelMap and
 * LevelMapMatrix describe the same 31 links between levels: the first as one-based
 * parent-to-children lists, the second as a zero-based symmetric grid. Nothing is stored between
 * calls, so the methods can run in any order, but each Load method adds into the dictionary it is
 * given and cannot fill the same one twice.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// A static class with no fields. Every method writes only into its argument or into an array it
/// has just built, so each table belongs to the caller and one call cannot change what another
/// produces.
/// </summary>
public static class HintsDB
{
	/// <summary>
	/// Adds every entry to the caller's dictionary without clearing it first. Dictionary.Add throws
	/// ArgumentException when a key is already present, so a second call on one dictionary, or a
	/// call on one already holding any of these keys, stops at the first clash and leaves the
	/// entries added before it in place. A null dictionary throws NullReferenceException on the
	/// first Add. Keys are not added in ascending order and have gaps, so code that needs them
	/// sorted or contiguous must arrange that itself.
	/// </summary>
	public static void LoadItems (Dictionary<int, HintsInfo> itemsList)
	{
		// Each entry pairs a key with a name built from a code such as L01, then S and a digit, an
		// underscore and a suffix; null is passed where the entry lists no other names.
		itemsList.Add (100, new HintsInfo ("L01S0_CaneS0", null));
		itemsList.Add (101, new HintsInfo ("L01S0_BlueprintTube", null));
		itemsList.Add (102, new HintsInfo ("L01S1_PaperKnife", null));
		itemsList.Add (103, new HintsInfo ("L01S1_Screws", null));
		// The array refers to another entry by its name, not its key: L01S1_PaperKnife is the name
		// given to key 102 two calls above, so links between entries are made through name strings
		// rather than integers.
		itemsList.Add (104, new HintsInfo ("L01S1_ConvertActivator", new string[] {"L01S1_PaperKnife"}));
		itemsList.Add (105, new HintsInfo ("L01S1_Letter", null));
		// One name may appear in several arrays; L01S1_PaperKnife is listed both here and for key
		// 104.
		itemsList.Add (106, new HintsInfo ("L01S2_BoxActivator", new string[] {"L01S1_PaperKnife"}));
		itemsList.Add (107, new HintsInfo ("L01S2_Cryptex", null));
		itemsList.Add (108, new HintsInfo ("L01S2_Map", null));
		itemsList.Add (109, new HintsInfo ("L01S2_Ticket", null));
		itemsList.Add (110, new HintsInfo ("L01S2_Film", null));
		itemsList.Add (111, new HintsInfo ("L01S4_EmptyReel", null));
		itemsList.Add (112, new HintsInfo ("L01S4_Lens", null));
		itemsList.Add (113, new HintsInfo ("L01S3_HooksActvators", new string[] {"L01S1_Screws"}));
		itemsList.Add (114, new HintsInfo ("L01S0_Cloth", null));
		itemsList.Add (115, new HintsInfo ("L01S3_ClothActivator", new string[] {"L01S0_Cloth"}));
		// An array can hold several names; these three are the names of keys 110, 111 and 112, all
		// added earlier in this group.
		itemsList.Add (116, new HintsInfo ("L01S1_ProjectorActivator", new string[] {"L01S2_Film", "L01S4_EmptyReel", "L01S4_Lens"}));
		
		// A new group starts here with L02 names; blank lines separate groups, and the keys jump
		// from 116 to 120 instead of running on one by one.
		itemsList.Add (120, new HintsInfo ("L02S1_DoorFake", null));
		itemsList.Add (121, new HintsInfo ("L02S0_Oil", null));
		itemsList.Add (122, new HintsInfo ("L02S1_OilActivator", new string[] {"L02S0_Oil"}));
		itemsList.Add (123, new HintsInfo ("L02S1_DoorFake2", null));
		itemsList.Add (124, new HintsInfo ("L02S1_LeverActivator", new string[] {"L01S0_Cane"}));
		itemsList.Add (125, new HintsInfo ("L02S0_Pismo", null));
		itemsList.Add (126, new HintsInfo ("L02S0_StraightenedPaperClip", null));
		itemsList.Add (127, new HintsInfo ("L02S2_KeyActivator", new string[] {"L02S0_StraightenedPaperClip"}));
		itemsList.Add (128, new HintsInfo ("L02S0_Atlant", null));
		itemsList.Add (129, new HintsInfo ("L02S1_AtlantActivator", new string[] {"L02S0_Atlant"}));
		itemsList.Add (130, new HintsInfo ("L02S1_SilverBox", null));
		
		// Key 142 is added before 135 and names L05S1_HardHat, which is only added further down
		// under key 141, so an array may refer to an entry added later in this method; insertion
		// order does not put referenced entries first.
		itemsList.Add (142, new HintsInfo ("L02S3_HatActvator", new string[] {"L05S1_HardHat"}));
		// Key 135 opens the L03 names although key 142 above it carries an L02 name, so integer
		// ranges do not split cleanly by level code.
		itemsList.Add (135, new HintsInfo ("L03S0_Shovel", null));
		itemsList.Add (136, new HintsInfo ("L03S0_SandBoxKeyActivator", new string[] {"L02S0_SandboxKey"}));
		itemsList.Add (137, new HintsInfo ("L03S0_SandBoxActivator", new string[] {"L03S0_Shovel"}));
		itemsList.Add (138, new HintsInfo ("L03S0_RopeLadder", null));
		itemsList.Add (143, new HintsInfo ("L03S1_HatActivator", new string[] {"L02S0_HelmetWithWater"}));
		itemsList.Add (144, new HintsInfo ("L02S0_SilverFork", null));
		itemsList.Add (145, new HintsInfo ("L03S1_ForkActivator", new string[] {"L02S0_SilverFork"}));
		
		itemsList.Add (150, new HintsInfo ("L04S3_DoorHandle", null));
		itemsList.Add (151, new HintsInfo ("L04S3_ZipperLock", null));
		
		itemsList.Add (155, new HintsInfo ("L04S2_PickActivator", new string[] {"L05S3_PickLock"}));
		itemsList.Add (156, new HintsInfo ("L04S2_Fake", null));
		itemsList.Add (157, new HintsInfo ("L04S0_Crowbar", null));
		itemsList.Add (158, new HintsInfo ("L04S0_Sledgehammer", null));
		// Some names ending in Activator, like this one, also get a null array, so the suffix
		// alone does not show whether an entry lists other names.
		itemsList.Add (159, new HintsInfo ("L04S0_CarpetActivator", null));
		itemsList.Add (160, new HintsInfo ("L04S1_HiddenActivator", new string[] {"L04S0_Crowbar"}));
		itemsList.Add (161, new HintsInfo ("L04S0_TrashActivator", null));
		itemsList.Add (162, new HintsInfo ("L04S0_PhotoScraps", null));
		itemsList.Add (163, new HintsInfo ("L04S0_HiddenCode", null));
		itemsList.Add (164, new HintsInfo ("L04S1_Fake", null));
		itemsList.Add (165, new HintsInfo ("L04S1_BlackCrystal", null));
		itemsList.Add (166, new HintsInfo ("L04S1_Fuze", null));
		itemsList.Add (167, new HintsInfo ("L04S1_Wrench", null));
		
		// Keys 140 and 141 carry L05 names yet fall numerically among keys 135 to 145, which hold
		// L02 and L03 names; within a group the keys follow the group, not numeric order.
		itemsList.Add (140, new HintsInfo ("L05S1_CoalActivator", new string[] {"L03S0_Shovel"}));
		itemsList.Add (141, new HintsInfo ("L05S1_HardHat", null));
		itemsList.Add (152, new HintsInfo ("L05S3_HandleActivator", new string[] {"L04S3_DoorHandle"}));
		itemsList.Add (153, new HintsInfo ("L05S3_HandleActivator2", null));
		itemsList.Add (154, new HintsInfo ("L05S3_PickLock", null));
		itemsList.Add (172, new HintsInfo ("L05S3_BricksActivator", null));
		
		itemsList.Add (173, new HintsInfo ("L05S3_JackHandleActivator", new string[] {"L06S0_Handle"}));
		itemsList.Add (174, new HintsInfo ("L05S3_JackActivator", null));
		itemsList.Add (175, new HintsInfo ("L05S3_Jack", null));
		
		itemsList.Add (190, new HintsInfo ("L05S2_Rail", null));
		itemsList.Add (191, new HintsInfo ("L05S2_KostilActivator", new string[] {"L07S0_RailroadSpike"}));
		itemsList.Add (192, new HintsInfo ("L05S2_HammerActivator", new string[] {"L04S0_Sledgehammer"}));
		
		itemsList.Add (193, new HintsInfo ("L05S0_LeverActivator", null));
		
		itemsList.Add (170, new HintsInfo ("L06S0_RailcarActivator", null));
		itemsList.Add (171, new HintsInfo ("L06S0_Handle", null));
		
		itemsList.Add (176, new HintsInfo ("L06S2_JackActivator", new string[] {"L05S3_Jack"}));
		itemsList.Add (177, new HintsInfo ("L06S2_Koleso", null));
		
		itemsList.Add (181, new HintsInfo ("L06S2_ScrewNutActivator", new string[] {"L07S0_ScrewNut"}));
		itemsList.Add (182, new HintsInfo ("L06S2_WrenchActivator", new string[] {"L04S1_Wrench"}));
		itemsList.Add (183, new HintsInfo ("L06S0_HamerActivator", new string[] {"L04S0_Sledgehammer"}));
		
		itemsList.Add (184, new HintsInfo ("L06S1_ZipperActvator", new string[] {"L04S3_ZipperLock"}));
		itemsList.Add (185, new HintsInfo ("L06S1_EngineBelt", null));
		
		itemsList.Add (180, new HintsInfo ("L07S0_ScrewNutActivator", new string[] {"L04S1_Wrench"}));
		itemsList.Add (186, new HintsInfo ("L07S0_KostilActivator", new string[] {"L04S0_Crowbar"}));
		itemsList.Add (187, new HintsInfo ("L07S1_BeltActivator", new string[] {"L06S1_EngineBelt"}));
		
		itemsList.Add (195, new HintsInfo ("L07S2_Fake", null));
		
		itemsList.Add (196, new HintsInfo ("L07S0_StairsActivator", new string[] {"L03S0_RopeLadder"}));
		
		itemsList.Add (200, new HintsInfo ("L08S0_RockActivator", new string[] {"L01S0_Cane"}));
		itemsList.Add (201, new HintsInfo ("L08S1_EmptyLighter", null));
		
		// Key 212 names L09S1_Nippers, which is added later under the lower key 206, another case
		// of a reference to an entry further down.
		itemsList.Add (212, new HintsInfo ("L08S2_HedgeActivator", new string[] {"L09S1_Nippers"}));
		itemsList.Add (213, new HintsInfo ("L08S2_DynamiteWithoutFuse", null));
		itemsList.Add (214, new HintsInfo ("L08S2_EmptyCan", null));
		
		itemsList.Add (227, new HintsInfo ("L08S1_BoxActivator", new string[] {"L10S0_BoxKey"}));
		itemsList.Add (228, new HintsInfo ("L08S1_PickaxeHandle", null));
		itemsList.Add (229, new HintsInfo ("L08S0_Pickaxe", new string[] {"L10S1_PickaxeBlade"}));
		
		itemsList.Add (205, new HintsInfo ("L09S2_ChestKey", null));
		itemsList.Add (206, new HintsInfo ("L09S1_Nippers", null));
		itemsList.Add (210, new HintsInfo ("L09S2_HeldleActivator", new string[] {"L11S1_GeneratorHandle"}));
		itemsList.Add (211, new HintsInfo ("L09S2_HeldleActivator2", null));
		itemsList.Add (215, new HintsInfo ("L09S2_GazolineActivator", new string[] {"L08S2_EmptyCan"}));
		itemsList.Add (216, new HintsInfo ("L09S0_Lighter", new string[] {"L09S2_GasolineCan"}));
		
		itemsList.Add (217, new HintsInfo ("L08S0_DynamiteWithFuse", new string[] {"L04S1_Fuze"}));
		
		// Names form chains: key 218 lists L08S0_DynamiteWithFuse, added just above as key 217,
		// and that entry lists L04S1_Fuze, the name of key 166. Following names from 218 therefore
		// reaches back through two entries into the L04 group.
		itemsList.Add (218, new HintsInfo ("L09S1_DinamitActivator", new string[] {"L08S0_DynamiteWithFuse"}));
		itemsList.Add (219, new HintsInfo ("L09S1_LighterActivator", new string[] {"L09S0_Lighter"}));
		
		itemsList.Add (230, new HintsInfo ("L09S0_KirkActivator", new string[] {"L08S0_Pickaxe"}));
		itemsList.Add (231, new HintsInfo ("L09S0_IdolEye", null));
		
		itemsList.Add (220, new HintsInfo ("L10S0_BoxKey", null));
		itemsList.Add (221, new HintsInfo ("L10S0_BoxFirst", null));
		itemsList.Add (222, new HintsInfo ("L10S0_BoxSecond", null));
		itemsList.Add (223, new HintsInfo ("L10S0_LampOff", null));
		// Key 224 names L09S0_Lighter, which is key 216, and key 225 on the next line names this
		// entry's own name, giving a chain from 225 to 224 to 216.
		itemsList.Add (224, new HintsInfo ("L10S0_Lamp", new string[] {"L09S0_Lighter"}));
		itemsList.Add (225, new HintsInfo ("L10S0_LampActivator2", new string[] {"L10S0_Lamp"}));
		itemsList.Add (226, new HintsInfo ("L10S1_PickaxeBlade", null));
		
		itemsList.Add (207, new HintsInfo ("L11S1_ToolBoxActivator", new string[] {"L09S2_ChestKey"}));
		itemsList.Add (208, new HintsInfo ("L11S1_BlackCrystal2", null));
		itemsList.Add (209, new HintsInfo ("L11S1_GeneratorHandle", null));
		
		itemsList.Add (232, new HintsInfo ("L11S3_EyeActivator", new string[] {"L09S0_IdolEye"}));
		itemsList.Add (233, new HintsInfo ("L11S3_Fake", null));
		
		itemsList.Add (267, new HintsInfo ("L11S2_AmuletActivator", new string[] {"L14S0_Dagger"}));
		
		// Key 240 is followed by 243, and keys 241 and 242 appear later with L13 names, so a gap
		// inside one group can be filled from another group.
		itemsList.Add (240, new HintsInfo ("L12S0_StoneLeaf1", null));
		
		itemsList.Add (243, new HintsInfo ("L12S1_AriesMark", null));
		itemsList.Add (244, new HintsInfo ("L12S1_NeedleAndThread", null));
		itemsList.Add (245, new HintsInfo ("L12S2_Vetka1", null));
		itemsList.Add (246, new HintsInfo ("L12S2_Vetka2", null));
		// Eight entries with suffixes BR1 to BR8 take the consecutive keys 247 to 254, each with a
		// null array.
		itemsList.Add (247, new HintsInfo ("L12S2_BR1", null));
		itemsList.Add (248, new HintsInfo ("L12S2_BR2", null));
		itemsList.Add (249, new HintsInfo ("L12S2_BR3", null));
		itemsList.Add (250, new HintsInfo ("L12S2_BR4", null));
		itemsList.Add (251, new HintsInfo ("L12S2_BR5", null));
		itemsList.Add (252, new HintsInfo ("L12S2_BR6", null));
		itemsList.Add (253, new HintsInfo ("L12S2_BR7", null));
		itemsList.Add (254, new HintsInfo ("L12S2_BR8", null));
		
		itemsList.Add (255, new HintsInfo ("L12S3_PestikActivator", new string[] {"L01S0_Cane"}));
		
		itemsList.Add (268, new HintsInfo ("L12S0_CottonActvator", new string[] {"L14S0_Dagger"}));
		itemsList.Add (269, new HintsInfo ("L12S1_RopeActvator", new string[] {"L14S0_Dagger"}));
		itemsList.Add (270, new HintsInfo ("L12S1_Glove", null));
		
		itemsList.Add (273, new HintsInfo ("L12S3_FruitActivator", new string[] {"L14S2_MountainFruit"}));
		itemsList.Add (274, new HintsInfo ("L14S0_LilyCup", new string[] {"L12S1_NeedleAndThread"}));
		itemsList.Add (275, new HintsInfo ("L12S3_CupActivator", new string[] {"L14S0_LilyCup"}));
		itemsList.Add (276, new HintsInfo ("L12S3_HandleActivator", null));
		
		itemsList.Add (241, new HintsInfo ("L13S0_Tongs", null));
		itemsList.Add (242, new HintsInfo ("L13S1_BronzeIngot1", null));
		
		itemsList.Add (280, new HintsInfo ("L13S1_BerriesActivator", new string[] {"L12S0_RedBerries"}));
		itemsList.Add (281, new HintsInfo ("L13S1_BerriesActivator2", new string[] {"L12S0_Pestle"}));
		itemsList.Add (282, new HintsInfo ("L13S1_GratedBerries", null));
		
		itemsList.Add (283, new HintsInfo ("L13S2_Element1Activator", new string[] {"L13S1_GratedBerries"}));
		itemsList.Add (284, new HintsInfo ("L13S2_Element2Activator", new string[] {"L12S0_JuiceCup"}));
		itemsList.Add (285, new HintsInfo ("L13S2_Element3Activator", new string[] {"L14S1_PoisonCotton"}));
		itemsList.Add (286, new HintsInfo ("L13S2_Fake", null));
		
		itemsList.Add (287, new HintsInfo ("L13S2_Antidote", null));
		
		itemsList.Add (288, new HintsInfo ("L13S0_PotionActivator", new string[] {"L13S2_Antidote"}));
		itemsList.Add (289, new HintsInfo ("L13S0_SkyAmulet", null));
		
		itemsList.Add (260, new HintsInfo ("L14S0_Dagger", null));
		
		itemsList.Add (261, new HintsInfo ("L14S1_GeminiMark", null));
		
		itemsList.Add (262, new HintsInfo ("L14S1_LilyActivator", new string[] {"L01S0_Cane"}));
		itemsList.Add (263, new HintsInfo ("L14S1_LilyPad", null));
		
		itemsList.Add (264, new HintsInfo ("L14S2_AmuletActivator", new string[] {"L13S0_Tongs"}));
		itemsList.Add (265, new HintsInfo ("L14S3_LibraMark", null));
		itemsList.Add (266, new HintsInfo ("L14S3_MarkActivator", new string[] {"L14S0_Dagger"}));
		
		// Key 271 lists L12S1_Glove, key 270 added above, and key 273 lists this entry's name
		// L14S2_MountainFruit, so an entry can both list a name and be listed by another.
		itemsList.Add (271, new HintsInfo ("L14S2_MountainFruit", new string[] {"L12S1_Glove"}));
		itemsList.Add (272, new HintsInfo ("L14S1_FrogActivator", new string[] {"L12S0_Cotton"}));
		
		itemsList.Add (290, new HintsInfo ("L14S4_SkyAmuletActivator", new string[] {"L13S0_SkyAmulet"}));
		itemsList.Add (291, new HintsInfo ("L14S4_SagittariusMark", null));
		
		itemsList.Add (292, new HintsInfo ("L14S0_AmuletSolid", new string[] {"L14S2_AmuletPart2"}));
		
		// The longest array in the L14 names, with six entries; L12S1_AriesMark is key 243 and
		// L14S0_AmuletSolid is key 292, which itself lists a name.
		itemsList.Add (293, new HintsInfo ("L14S5_StartActivator", new string[] {"L12S1_AriesMark", "L14S3_PiscesMark", "L14S3_LibraMark", "L14S1_GeminiMark", "L14S4_SagittariusMark", "L14S0_AmuletSolid"}));
		itemsList.Add (294, new HintsInfo ("L14S5_Fake", null));
		
		itemsList.Add (300, new HintsInfo ("L15S0_StoneBlock1", null));
		itemsList.Add (301, new HintsInfo ("L15S1_ShieldShard", null));
		itemsList.Add (302, new HintsInfo ("L15S0_Shield", null));
		itemsList.Add (312, new HintsInfo ("L15S2_Gem", null));
		
		itemsList.Add (337, new HintsInfo ("L15S2_SpearActivator1", new string[] {"L17S2_Spearhead"}));
		itemsList.Add (338, new HintsInfo ("L15S2_SpearActivator2", new string[] {"L16S0_Rope"}));
		itemsList.Add (339, new HintsInfo ("L15S2_Spear", null));
		// L15S2_Spear, key 339, is listed here and also by keys 341 and 358, which carry L17 and
		// L21 names.
		itemsList.Add (340, new HintsInfo ("L15S1_SpearActivator", new string[] {"L15S2_Spear"}));
		itemsList.Add (354, new HintsInfo ("L15S0_ValveActivator", new string[] {"L18S1_Valve"}));
		itemsList.Add (371, new HintsInfo ("L15S0_MaceActivator", new string[] {"L22S0_BronzeMace"}));
		
		itemsList.Add (303, new HintsInfo ("L16S0_Aqueduct1", null));
		itemsList.Add (304, new HintsInfo ("L16S0_Rope", null));
		
		itemsList.Add (305, new HintsInfo ("L16S2_BronzeIngot2", new string[] {"L01S0_Cane"}));
		
		itemsList.Add (318, new HintsInfo ("L16S3_StatueActivator", new string[] {"L20S0_StoneFigure"}));
		itemsList.Add (319, new HintsInfo ("L16S3_BlackCrystal3", null));
		itemsList.Add (320, new HintsInfo ("L16S3_BronzeIngot3", null));
		
		itemsList.Add (342, new HintsInfo ("L16S1_FurActivator", new string[] {"L17S0_Skin"}));
		itemsList.Add (343, new HintsInfo ("L16S1_FurActivator2", new string[] {"L20S2_Scraper"}));
		itemsList.Add (344, new HintsInfo ("L16S1_Leather", null));
		
		itemsList.Add (333, new HintsInfo ("L17S0_KeyPiece", null));
		itemsList.Add (334, new HintsInfo ("L17S1_AshActivator", new string[] {"L01S0_Cane"}));
		itemsList.Add (335, new HintsInfo ("L17S1_Arrowhead", null));
		itemsList.Add (336, new HintsInfo ("L17S2_Spearhead", null));
		itemsList.Add (341, new HintsInfo ("L17S0_LeatherActivator", new string[] {"L15S2_Spear"}));
		
		itemsList.Add (351, new HintsInfo ("L17S2_KeyActivator", new string[] {"L20S0_StorageKey"}));
		
		itemsList.Add (384, new HintsInfo ("L17S0_JasmerActivator1", new string[] {"L18S0_NectarJug"}));
		itemsList.Add (385, new HintsInfo ("L17S0_DzhasmerTalisman", null));
		
		itemsList.Add (352, new HintsInfo ("L18S0_JarActivator", null));
		itemsList.Add (353, new HintsInfo ("L18S1_Valve", null));
		
		itemsList.Add (381, new HintsInfo ("L18S2_MGActivator", new string[] {"L21S0_Button1", "L22S1_Button2", "L22S1_HintPlate"}));
		itemsList.Add (382, new HintsInfo ("L18S2_LeverActivator", null));
		itemsList.Add (383, new HintsInfo ("L18S0_EmptyJarActivator", new string[] {"L21S0_EmptyJar"}));
		
		itemsList.Add (306, new HintsInfo ("L19S0_StoneBlock2", null));
		itemsList.Add (307, new HintsInfo ("L19S0_Aqueduct2", null));
		itemsList.Add (308, new HintsInfo ("L19S0_BlockActivator1", new string[] {"L19S0_StoneBlock2"}));
		itemsList.Add (309, new HintsInfo ("L19S0_BlockActivator2", new string[] {"L15S0_StoneBlock1"}));
		itemsList.Add (310, new HintsInfo ("L19S0_ShieldActivator", new string[] {"L15S0_Shield"}));
		itemsList.Add (311, new HintsInfo ("L19S1_Fake", null));
		itemsList.Add (332, new HintsInfo ("L19S0_EagleActivator", new string[] {"L22S0_EagleHead"}));
		// Key 372 lists three names with three prefixes, L16, L19 and L15, so one entry can gather
		// names from several groups.
		itemsList.Add (372, new HintsInfo ("L19S2_FragmentsStart", new string[] {"L16S0_Aqueduct1", "L19S0_Aqueduct2", "L15S1_Aqueduct3"}));
		itemsList.Add (373, new HintsInfo ("L19S2_StoneLeaf2", null));
		
		itemsList.Add (315, new HintsInfo ("L20S0_StoneFigure", null));
		itemsList.Add (316, new HintsInfo ("L20S1_BlacksmithTongs", null));
		itemsList.Add (317, new HintsInfo ("L20S2_Scraper", null));
		// Key 325 lists L16S3_BronzeIngot3, key 320, and L15S2_Gem, key 312, both added in earlier
		// groups.
		itemsList.Add (325, new HintsInfo ("L20S0_BrasletActivator", new string[] {"L16S3_BronzeIngot3", "L15S2_Gem"}));
		itemsList.Add (326, new HintsInfo ("L20S0_Bracelet", null));
		
		itemsList.Add (327, new HintsInfo ("L20S3_BlacksmithHammer", null));
		
		itemsList.Add (345, new HintsInfo ("L20S2_LeatherActivator", new string[] {"L16S1_Leather"}));
		itemsList.Add (346, new HintsInfo ("L20S1_KeyActivator", new string[] {"L17S0_KeyPiece"}));
		itemsList.Add (347, new HintsInfo ("L20S1_KeyActivator2", new string[] {"L20S1_BlacksmithTongs"}));
		itemsList.Add (348, new HintsInfo ("L20S3_HotPartsActivator", new string[] {"L20S0_HotKeyPiece"}));
		itemsList.Add (349, new HintsInfo ("L20S3_HotPartsActivator2", new string[] {"L20S3_BlacksmithHammer"}));
		itemsList.Add (350, new HintsInfo ("L20S0_KeyActivator", new string[] {"L20S0_HotKey"}));
		itemsList.Add (363, new HintsInfo ("L20S1_ScoopActivator", new string[] {"L21S0_Scoop"}));
		
		itemsList.Add (355, new HintsInfo ("L21S0_WheelActivator", null));
		itemsList.Add (356, new HintsInfo ("L21S0_Scoop", null));
		itemsList.Add (357, new HintsInfo ("L21S2_SpearWheelActivator", new string[] {"L17S1_Arrowhead"}));
		itemsList.Add (358, new HintsInfo ("L21S0_SpearActivator", new string[] {"L15S2_Spear"}));
		itemsList.Add (359, new HintsInfo ("L21S0_Button1", null));
		itemsList.Add (360, new HintsInfo ("L21S0_DryClay", null));
		itemsList.Add (361, new HintsInfo ("L21S3_PitcherActivator", new string[] {"L21S0_DryClay"}));
		itemsList.Add (362, new HintsInfo ("L21S3_Fake", null));
		itemsList.Add (364, new HintsInfo ("L21S1_CoalActivator", new string[] {"L20S1_CoalScoop"}));
		itemsList.Add (365, new HintsInfo ("L21S1_ZagotovkaActivator", new string[] {"L21S0_JarBlank"}));
		
		itemsList.Add (330, new HintsInfo ("L22S0_PriestActivator", new string[] {"L20S0_Bracelet"}));
		itemsList.Add (331, new HintsInfo ("L22S0_EagleHead", null));
		itemsList.Add (370, new HintsInfo ("L22S0_BronzeMace", null));
		itemsList.Add (374, new HintsInfo ("L22S0_RoseActivator", new string[] {"L15S0_StoneRose"}));
		itemsList.Add (375, new HintsInfo ("L22S2_LeftCupActivator", new string[] {"L12S0_StoneLeaf1"}));
		itemsList.Add (376, new HintsInfo ("L22S2_RightCupActivator", new string[] {"L19S2_StoneLeaf2"}));
		itemsList.Add (377, new HintsInfo ("L22S2_Fake", null));
		itemsList.Add (378, new HintsInfo ("L22S1_BlackCrystal4", null));
		itemsList.Add (379, new HintsInfo ("L22S1_Button2", null));
		itemsList.Add (380, new HintsInfo ("L22S1_HintPlate", null));
		
		itemsList.Add (386, new HintsInfo ("L22S0_PriestActivator2", new string[] {"L17S0_DzhasmerTalisman"}));
		
		itemsList.Add (390, new HintsInfo ("L23S3_PilgrimStatuette", null));
		itemsList.Add (391, new HintsInfo ("L23S1_StatueActivator", new string[] {"L23S3_PilgrimStatuette"}));
		itemsList.Add (392, new HintsInfo ("L23S1_PilgrimCup2", null));
		itemsList.Add (393, new HintsInfo ("L23S1_PilgrimCup", null));
		itemsList.Add (394, new HintsInfo ("L23S1_AncientKey", null));
		itemsList.Add (395, new HintsInfo ("L23S4_MGActivator", new string[] {"L23S1_AncientKey"}));
		// Key 432 sits among keys 390 to 395 because it carries an L23 name, again keying by group
		// rather than by number.
		itemsList.Add (432, new HintsInfo ("L23S0_MineKey", null));
		itemsList.Add (433, new HintsInfo ("L23S2_KeyActivator", new string[] {"L23S0_MineKey"}));
		
		itemsList.Add (400, new HintsInfo ("L24S0_Lever", null));
		itemsList.Add (401, new HintsInfo ("L24S2_ShovelActivator", new string[] {"L01S0_Cane"}));
		itemsList.Add (402, new HintsInfo ("L24S1_SacrificeKnife", null));
		itemsList.Add (403, new HintsInfo ("L24S1_GoldenRod", null));
		itemsList.Add (405, new HintsInfo ("L24S0_FireActivator", new string[] {"L25S0_WaterCup"}));
		itemsList.Add (406, new HintsInfo ("L24S0_GoldenScroll", null));
		itemsList.Add (424, new HintsInfo ("L24S3_OvalCrystalActivator", new string[] {"L26S0_OvalCrystal"}));
		itemsList.Add (425, new HintsInfo ("L24S3_TellurHead", null));
		itemsList.Add (428, new HintsInfo ("L24S4_HeartActivator", new string[] {"L26S0_StoneHeart"}));
		itemsList.Add (429, new HintsInfo ("L24S4_TellurHeart", null));
		
		itemsList.Add (404, new HintsInfo ("L25S0_PlateActivator", new string[] {"L23S1_PilgrimCup"}));
		itemsList.Add (407, new HintsInfo ("L25S1_RootActivator", new string[] {"L24S1_SacrificeKnife"}));
		itemsList.Add (408, new HintsInfo ("L25S1_GoldenSword", null));
		itemsList.Add (409, new HintsInfo ("L25S0_SwordActivator", new string[] {"L25S1_GoldenSword"}));
		itemsList.Add (410, new HintsInfo ("L25S0_ScrollActivator", new string[] {"L24S0_GoldenScroll"}));
		itemsList.Add (411, new HintsInfo ("L25S0_RodActivator", new string[] {"L24S1_GoldenRod"}));
		itemsList.Add (412, new HintsInfo ("L25S0_ShovelActivator", new string[] {"L24S0_GoldenShovel"}));
		itemsList.Add (413, new HintsInfo ("L25S0_MechanismActivator", new string[] {"L24S0_Lever"}));
		itemsList.Add (414, new HintsInfo ("L25S0_MechanismActivator2", null));
		
		itemsList.Add (420, new HintsInfo ("L26S0_TellurLeftHand", null));
		itemsList.Add (421, new HintsInfo ("L26S0_TellurLeg", null));
		itemsList.Add (422, new HintsInfo ("L26S0_TellurRightFist", null));
		itemsList.Add (423, new HintsInfo ("L26S0_TellurRightPalm", null));
		// Of the four names here, three carry the L26 prefix and were added just above; the
		// fourth, L24S3_TellurHead, is key 425.
		itemsList.Add (426, new HintsInfo ("L26S0_TellurActivator", new string[] {"L26S0_TellurLeftHand", "L26S0_TellurLeg", "L26S0_TellurRightPalm", "L24S3_TellurHead"}));
		itemsList.Add (427, new HintsInfo ("L26S0_StoneHeart", null));
		itemsList.Add (430, new HintsInfo ("L26S0_TellurActivator2", new string[] {"L24S4_TellurHeart"}));
		itemsList.Add (431, new HintsInfo ("L26S0_TellurAmulet", null));
		
		itemsList.Add (440, new HintsInfo ("L27S3_BronzeBracelet", null));
		itemsList.Add (441, new HintsInfo ("L27S3_MoldHalf1", null));
		itemsList.Add (442, new HintsInfo ("L27S3_StoneCup", null));
		itemsList.Add (443, new HintsInfo ("L27S1_BronzeFeather1", null));
		itemsList.Add (448, new HintsInfo ("L27S3_ChestActivator", new string[] {"L28S1_ChestKey"}));
		itemsList.Add (449, new HintsInfo ("L27S3_Rope", null));
		itemsList.Add (450, new HintsInfo ("L27S2_Activator", new string[] {"L28S1_WinchPress"}));
		itemsList.Add (451, new HintsInfo ("L27S2_RightStoneCylinder", null));
		itemsList.Add (459, new HintsInfo ("L27S1_BbookActivator", new string[] {"L29S1_BronzeBook"}));
		itemsList.Add (460, new HintsInfo ("L27S1_BronzeFeather2", null));
		itemsList.Add (464, new HintsInfo ("L27S1_AmuletActivator", new string[] {"L29S1_BirdAmulet"}));
		itemsList.Add (465, new HintsInfo ("L27S1_BigCrystal", null));
		itemsList.Add (482, new HintsInfo ("L27S0_HammerActivator", new string[] {"L31S2_BronzeHammer"}));
		itemsList.Add (483, new HintsInfo ("L27S0_RopesActivator", null));
		// Key 500 lists L27S3_MoldHalf1, key 441, and key 501 on the next line lists this entry's
		// name, making a chain from 501 to 500 to 441.
		itemsList.Add (500, new HintsInfo ("L28S0_Mold", new string[] {"L27S3_MoldHalf1"}));
		itemsList.Add (501, new HintsInfo ("L27S3_FormActivator", new string[] {"L28S0_Mold"}));
		itemsList.Add (502, new HintsInfo ("L27S3_CanActivator", new string[] {"L32S1_FireCan"}));
		itemsList.Add (503, new HintsInfo ("L28S0_FireStone", new string[] {"L29S1_FireFlint"}));
		itemsList.Add (504, new HintsInfo ("L27S3_FlintActivator", new string[] {"L28S0_FireStone"}));
		itemsList.Add (505, new HintsInfo ("L27S3_BowlActivator", new string[] {"L27S3_StoneCup"}));
		itemsList.Add (506, new HintsInfo ("L27S3_IngotActivator", new string[] {"L32S1_LeadIngot"}));
		itemsList.Add (507, new HintsInfo ("L27S3_LastActivator", null));
		itemsList.Add (508, new HintsInfo ("L27S3_LeadChisel", null));
		itemsList.Add (509, new HintsInfo ("L27S2_Activator2", new string[] {"L31S0_CrystalStone"}));
		itemsList.Add (510, new HintsInfo ("L27S2_LeverActivator", new string[] {"L32S1_LeverPress"}));
		itemsList.Add (511, new HintsInfo ("L27S2_LeverActivator2", null));
		itemsList.Add (512, new HintsInfo ("L27S2_DiamondCrystal", null));
		
		itemsList.Add (444, new HintsInfo ("L28S0_MoldHalf2", null));
		itemsList.Add (445, new HintsInfo ("L28S1_CaneActivator", new string[] {"L01S0_Cane"}));
		itemsList.Add (446, new HintsInfo ("L28S1_WinchPress", null));
		itemsList.Add (447, new HintsInfo ("L28S1_ChestKey", null));
		itemsList.Add (466, new HintsInfo ("L28S0_CrystalActivator", new string[] {"L27S1_BigCrystal"}));
		itemsList.Add (467, new HintsInfo ("L28S0_CrystalController", null));
		itemsList.Add (468, new HintsInfo ("L28S0_RopeActivator", new string[] {"L27S3_Rope"}));
		itemsList.Add (480, new HintsInfo ("L28S1_HammerActivator", new string[] {"L31S2_BronzeHammer"}));
		itemsList.Add (481, new HintsInfo ("L28S1_Flint", null));
		itemsList.Add (485, new HintsInfo ("L28S0_SymbolPlate", null));
		
		itemsList.Add (452, new HintsInfo ("L29S0_LeftCylinderActivator", null));
		itemsList.Add (453, new HintsInfo ("L29S0_LCActivator", null));
		itemsList.Add (454, new HintsInfo ("L29S0_RCActivator", new string[] {"L27S2_RightStoneCylinder"}));
		itemsList.Add (455, new HintsInfo ("L29S0_RCActivator2", null));
		itemsList.Add (456, new HintsInfo ("L29S0_LeftPlateFragment", null));
		itemsList.Add (457, new HintsInfo ("L29S1_FireFlint", null));
		itemsList.Add (458, new HintsInfo ("L29S1_BronzeBook", null));
		itemsList.Add (461, new HintsInfo ("L29S1_Feather1Activator", new string[] {"L27S1_BronzeFeather1"}));
		itemsList.Add (462, new HintsInfo ("L29S1_Feather2Activator", new string[] {"L27S1_BronzeFeather2"}));
		itemsList.Add (463, new HintsInfo ("L29S1_BirdAmulet", null));
		itemsList.Add (499, new HintsInfo ("L29S2_FlaskActivator", new string[] {"L32S1_Flask"}));
		itemsList.Add (522, new HintsInfo ("L29S2_FlaskActivator2", new string[] {"L32S3_TermitesFlask"}));
		itemsList.Add (523, new HintsInfo ("L29S2_HalberdBlade", null));
		// Key 524 lists L29S2_HalberdBlade from key 523 on the line above, and key 525 lists
		// L29S0_Halberd in turn.
		itemsList.Add (524, new HintsInfo ("L29S0_Halberd", new string[] {"L29S2_HalberdBlade"}));
		itemsList.Add (525, new HintsInfo ("L29S0_RopeActivator", new string[] {"L29S0_Halberd"}));
		itemsList.Add (547, new HintsInfo ("L29S2_FigureActivator", new string[] {"L32S0_TotemFigure"}));
		itemsList.Add (548, new HintsInfo ("L29S2_TellurCrystalStatuette", null));
		
		itemsList.Add (530, new HintsInfo ("L30S1_Staff1", null));
		itemsList.Add (531, new HintsInfo ("L30S4_Activator", new string[] {"L01S0_Cane"}));
		itemsList.Add (532, new HintsInfo ("L30S2_StoneEye", null));
		itemsList.Add (533, new HintsInfo ("L30S2_CupActivator", new string[] {"L30S0_Scalepan"}));
		itemsList.Add (536, new HintsInfo ("L30S0_LeftSlab", new string[] {"L29S0_LeftPlateFragment"}));
		itemsList.Add (537, new HintsInfo ("L30S0_RightSlab", new string[] {"L32S2_RightPlateFragment"}));
		itemsList.Add (538, new HintsInfo ("L30S3_CaneActivator", new string[] {"L01S0_Cane"}));
		itemsList.Add (539, new HintsInfo ("L30S3_BronzePiston", null));
		
		itemsList.Add (470, new HintsInfo ("L31S0_CrystalStone", null));
		itemsList.Add (471, new HintsInfo ("L31S2_BrasletActivator", new string[] {"L27S3_BronzeBracelet"}));
		itemsList.Add (472, new HintsInfo ("L31S2_BronzeHammer", null));
		itemsList.Add (473, new HintsInfo ("L31S1_HalberdsShaft", null));
		itemsList.Add (486, new HintsInfo ("L31S0_DoorActivator", new string[] {"L28S0_SymbolPlate"}));
		itemsList.Add (515, new HintsInfo ("L31S2_CrystallActivator", new string[] {"L27S2_DiamondCrystal"}));
		itemsList.Add (516, new HintsInfo ("L31S2_BronzeCrown", null));
		itemsList.Add (543, new HintsInfo ("L31S0_AmuletActivator", new string[] {"L26S0_TellurAmulet"}));
		// Key 544 lists L32S4_Staff2, added later as key 542, and key 545 lists L32S0_Staff, so
		// this L32-prefixed entry is added among the L31 names.
		itemsList.Add (544, new HintsInfo ("L32S0_Staff", new string[] {"L32S4_Staff2"}));
		itemsList.Add (545, new HintsInfo ("L31S0_StaffActivator", new string[] {"L32S0_Staff"}));
		itemsList.Add (549, new HintsInfo ("L31S3_TelurStatueActivator", new string[] {"L29S2_TellurCrystalStatuette"}));
		itemsList.Add (550, new HintsInfo ("L31S3_CrystalStar", null));
		itemsList.Add (551, new HintsInfo ("L31S3_StarActivator", new string[] {"L31S3_CrystalStar"}));
		// Six names spanning prefixes from L04 to L32; L32S1_BlackCrystal6 is added after this
		// entry, as key 490.
		itemsList.Add (552, new HintsInfo ("L32S0_Cryptex", new string[] {"L04S1_BlackCrystal", "L11S1_BlackCrystal2", "L16S3_BlackCrystal3", "L22S1_BlackCrystal4", "L26S0_BlackCrystal5", "L32S1_BlackCrystal6"}));
		itemsList.Add (553, new HintsInfo ("L31S3_KriptexActivator", new string[] {"L32S0_Cryptex"}));
		itemsList.Add (554, new HintsInfo ("L31S4_Fake", null));
		
		itemsList.Add (490, new HintsInfo ("L32S1_BlackCrystal6", null));
		itemsList.Add (491, new HintsInfo ("L32S1_FireCan", null));
		itemsList.Add (492, new HintsInfo ("L32S1_LeadIngot", null));
		itemsList.Add (493, new HintsInfo ("L32S1_RingActivator", null));
		itemsList.Add (494, new HintsInfo ("L32S1_LeverPress", null));
		itemsList.Add (495, new HintsInfo ("L32S1_Flask", null));
		itemsList.Add (520, new HintsInfo ("L32S3_TermitaryActivator", new string[] {"L27S3_LeadChisel"}));
		itemsList.Add (521, new HintsInfo ("L32S3_TermitaryActivator2", new string[] {"L29S2_TermitesTrap"}));
		itemsList.Add (534, new HintsInfo ("L32S2_StoneEyeActivator", new string[] {"L30S2_StoneEye"}));
		itemsList.Add (535, new HintsInfo ("L32S2_RightPlateFragment", null));
		itemsList.Add (540, new HintsInfo ("L32S4_CoronaActivator", new string[] {"L31S2_BronzeCrown"}));
		itemsList.Add (541, new HintsInfo ("L32S4_PistonActivator", new string[] {"L30S3_BronzePiston"}));
		itemsList.Add (542, new HintsInfo ("L32S4_Staff2", null));
		itemsList.Add (546, new HintsInfo ("L32S0_TotemFigure", null));
		// Key 560 is the largest key. The method returns nothing, so after this last Add the
		// results reach the caller only through the dictionary it passed in.
		itemsList.Add (560, new HintsInfo ("L32S0_TheEnd", null));
	}
	
	/// <summary>
	/// Fills the caller's dictionary with 32 pairs, from codes L01 to L32 to level names. Like
	/// LoadItems it does not clear first, and Add throws ArgumentException on a repeated code, so
	/// it runs once per dictionary. Codes are zero-padded to two digits, the same form as the first
	/// three characters of LoadItems names: L05 from L05S3_Jack looks up Fork.
	/// </summary>
	public static void LoadLevelList (Dictionary<string, string> levelList)
	{
		// The dictionary's default string comparer is case-sensitive, so l01 would not find this
		// entry.
		levelList.Add ("L01", "HenrysCabinet");
		levelList.Add ("L02", "Train2");
		levelList.Add ("L03", "TrainStop");
		levelList.Add ("L04", "EngineerHouse");
		levelList.Add ("L05", "Fork");
		levelList.Add ("L06", "BridgeEdge");
		levelList.Add ("L07", "Funicular");
		levelList.Add ("L08", "ConstructionSite");
		levelList.Add ("L09", "CollapsePlace");
		levelList.Add ("L10", "Tunnel");
		levelList.Add ("L11", "MountainTrail");
		levelList.Add ("L12", "HutFront");
		levelList.Add ("L13", "Hut");
		levelList.Add ("L14", "Crossing");
		levelList.Add ("L15", "Square");
		levelList.Add ("L16", "Arbour");
		levelList.Add ("L17", "Hall");
		levelList.Add ("L18", "Storage");
		levelList.Add ("L19", "Quarter");
		levelList.Add ("L20", "Forge");
		levelList.Add ("L21", "Pottery");
		levelList.Add ("L22", "InTemple");
		levelList.Add ("L23", "Temple");
		levelList.Add ("L24", "Cave1");
		levelList.Add ("L25", "Cave2");
		levelList.Add ("L26", "Tellur");
		levelList.Add ("L27", "MineDown");
		levelList.Add ("L28", "Mine");
		levelList.Add ("L29", "CrystallCave");
		levelList.Add ("L30", "Grotto");
		levelList.Add ("L31", "CaveUp");
		// LoadLevelMap and LevelMapMatrix cover the same 32 levels; writing level 7 as L07 gives
		// Funicular here, and level 32 as L32 gives Mountain.
		levelList.Add ("L32", "Mountain");
	}
	

	/// <summary>
	/// Adds one entry per level from 1 to 32, giving the levels listed beneath it, or null where
	/// there are none. Every level from 2 to 32 appears in exactly one array and level 1 in none,
	/// so the entries form a tree rooted at 1 with 31 links. The route from 1 to 32 passes 1, 2, 3,
	/// 5, 7, 8, 11, 12, 14, 15, 19, 22, 23, 27, 28, 31, 32. It throws ArgumentException if any of
	/// these keys is already present.
	/// </summary>
	public static void LoadLevelMap (Dictionary<int, int[]> levelMap)
	{
		// Level 1 is the root and has a single child, level 2.
		levelMap.Add ( 1, new int[] {2});
		levelMap.Add ( 2, new int[] {3});
		levelMap.Add ( 3, new int[] {4, 5});
		// Null rather than an empty array marks a level with nothing below it, so code reading
		// values with foreach or Length must check for null first or it throws
		// NullReferenceException. Eleven levels get null: 4, 6, 10, 13, 16, 18, 20, 21, 26, 30 and
		// 32.
		levelMap.Add ( 4, null);
		levelMap.Add ( 5, new int[] {6, 7});
		levelMap.Add ( 6, null);
		levelMap.Add ( 7, new int[] {8});
		levelMap.Add ( 8, new int[] {9, 11});
		levelMap.Add ( 9, new int[] {10});
		levelMap.Add (10, null);
		levelMap.Add (11, new int[] {12});
		levelMap.Add (12, new int[] {13, 14});
		levelMap.Add (13, null);
		levelMap.Add (14, new int[] {15});
		// Levels 15 and 19 are the only levels here with three children.
		levelMap.Add (15, new int[] {16, 19, 21});
		levelMap.Add (16, null);
		// Level 17 is not a child of level 16 although it is added right after it. Its parent is
		// level 19, which lists 17 before 20 and 22; that is the only place a child number is
		// lower than its parent's.
		levelMap.Add (17, new int[] {18});
		levelMap.Add (18, null);
		levelMap.Add (19, new int[] {17, 20, 22});
		levelMap.Add (20, null);
		levelMap.Add (21, null);
		levelMap.Add (22, new int[] {23});
		// Level 23 splits into two branches, 24 to 26 and 27 to 32, which hold nine levels between
		// them.
		levelMap.Add (23, new int[] {24, 27});
		levelMap.Add (24, new int[] {25});
		levelMap.Add (25, new int[] {26});
		levelMap.Add (26, null);
		levelMap.Add (27, new int[] {28});
		levelMap.Add (28, new int[] {29, 31});
		levelMap.Add (29, new int[] {30});
		levelMap.Add (30, null);
		levelMap.Add (31, new int[] {32});
		levelMap.Add (32, null);
	}
	
	/// <summary>
	/// Builds a fresh 32-by-32 grid of the same links as LoadLevelMap, with level n at index n - 1
	/// and each link marked in both directions. The grid is therefore symmetric, and every other
	/// cell, including the diagonal, stays 0. The link from 15 to 19 in LoadLevelMap becomes cells
	/// [14, 18] and [18, 14]. Unlike the map, the grid has no direction, so parent and child cannot
	/// be told apart from it alone.
	/// </summary>
	public static int[,] LevelMapMatrix()
	{
		// A new int array starts with every cell at 0, so only the 62 cells set below hold 1;
		// valid indices run from 0 to 31, and index 32 throws IndexOutOfRangeException.
		int[,] levelMap = new int[32, 32];
		
		// Levels 1 and 2 are linked. Setting both [0, 1] and [1, 0] keeps the grid symmetric;
		// without either line, the link would show from only one side.
		levelMap[ 0, 1] = 1;
		levelMap[ 1, 0] = 1;
		
		levelMap[ 1, 2] = 1;
		levelMap[ 2, 1] = 1;
		
		levelMap[ 2, 3] = 1;
		// Level 3, at index 2, links to levels 4 and 5 at indices 3 and 4, the two children
		// LoadLevelMap gives level 3.
		levelMap[ 2, 4] = 1;
		levelMap[ 3, 2] = 1;
		levelMap[ 4, 2] = 1;
		
		levelMap[ 4, 5] = 1;
		levelMap[ 4, 6] = 1;
		levelMap[ 5, 4] = 1;
		levelMap[ 6, 4] = 1;
		
		levelMap[ 6, 7] = 1;
		levelMap[ 7, 6] = 1;
		
		levelMap[ 7, 8] = 1;
		// Level 8, at index 7, links to levels 9 and 11, which are indices 8 and 10.
		levelMap[ 7, 10] = 1;
		levelMap[ 8, 7] = 1;
		levelMap[ 8, 9] = 1;
		levelMap[ 9, 8] = 1;
		levelMap[10, 7] = 1;
		
		levelMap[10, 11] = 1;
		levelMap[11, 10] = 1;
		
		levelMap[11, 12] = 1;
		levelMap[11, 13] = 1;
		levelMap[12, 11] = 1;
		levelMap[13, 11] = 1;
		
		levelMap[13, 14] = 1;
		levelMap[14, 13] = 1;
		
		levelMap[14, 15] = 1;
		// Row 14 ends with four 1s, at columns 13, 15, 18 and 20, so level 15 links to 14, 16, 19
		// and 21: its parent plus its three children.
		levelMap[14, 18] = 1;
		levelMap[14, 20] = 1;
		levelMap[15, 14] = 1;
		
		// Index 16 is level 17, whose parent is level 19 at index 18. [16, 18] and its mirror [18,
		// 16] further down record that link, while [16, 17] links it to its child, level 18.
		levelMap[16, 17] = 1;
		levelMap[16, 18] = 1;
		levelMap[17, 16] = 1;
		levelMap[18, 14] = 1;
		levelMap[18, 16] = 1;
		// Row 18 gets four 1s, at columns 14, 16, 19 and 21, giving level 19 its parent 15 and its
		// children 17, 20 and 22.
		levelMap[18, 19] = 1;
		levelMap[18, 21] = 1;
		levelMap[19, 18] = 1;
		levelMap[20, 14] = 1;
		levelMap[21, 18] = 1;
		
		levelMap[21, 22] = 1;
		levelMap[22, 21] = 1;
		
		levelMap[22, 23] = 1;
		// Level 23, at index 22, links to level 27 at index 26; the mirror cell [26, 22] is set
		// separately below rather than next to it.
		levelMap[22, 26] = 1;
		levelMap[23, 22] = 1;
		
		levelMap[23, 24] = 1;
		levelMap[24, 23] = 1;
		
		levelMap[24, 25] = 1;
		levelMap[25, 24] = 1;
		
		// Mirror of [22, 26]; without it, row 26 would show level 27 linked only to level 28.
		levelMap[26, 22] = 1;
		
		levelMap[26, 27] = 1;
		levelMap[27, 26] = 1;
		
		levelMap[27, 28] = 1;
		levelMap[27, 30] = 1;
		levelMap[28, 27] = 1;
		
		levelMap[28, 29] = 1;
		levelMap[29, 28] = 1;
		
		// Mirror of [27, 30], so level 31 at index 30 links back to level 28 as well as on to
		// level 32.
		levelMap[30, 27] = 1;
		
		levelMap[30, 31] = 1;
		levelMap[31, 30] = 1;
		
		// Each call returns a newly allocated grid, so changing its cells does not affect what the
		// next call returns.
		return levelMap;
	}
}
