// Block IDs of the pocket-edition game: { id or "id-damage", name }.
public static class BlockIds {
	// the game's blocks, ids below 256
	public static string[,] blocks = {
		{ "1", "Stone" }, { "1-1", "Granite" }, { "1-2", "Polished Granite" }, { "1-3", "Diorite" }, { "1-4", "Polished Diorite" }, { "1-5", "Andesite" }, { "1-6", "Polished Andesite" },
		{ "2", "Grass" }, { "3", "Dirt" }, { "3-1", "Coarse Dirt" }, { "4", "Cobblestone" },
		{ "5", "Oak Planks" }, { "5-1", "Spruce Planks" }, { "5-2", "Birch Planks" }, { "5-3", "Jungle Planks" }, { "5-4", "Acacia Planks" }, { "5-5", "Dark Oak Planks" },
		{ "6", "Oak Sapling" }, { "6-1", "Spruce Sapling" }, { "6-2", "Birch Sapling" }, { "6-3", "Jungle Sapling" }, { "6-4", "Acacia Sapling" }, { "6-5", "Dark Oak Sapling" },
		{ "7", "Bedrock" }, { "8", "Flowing Water" }, { "9", "Water" }, { "10", "Flowing Lava" }, { "11", "Lava" }, { "12", "Sand" }, { "12-1", "Red Sand" }, { "13", "Gravel" },
		{ "14", "Gold Ore" }, { "15", "Iron Ore" }, { "16", "Coal Ore" },
		{ "17", "Oak Wood" }, { "17-1", "Spruce Wood" }, { "17-2", "Birch Wood" }, { "17-3", "Jungle Wood" },
		{ "18", "Oak Leaves" }, { "18-1", "Spruce Leaves" }, { "18-2", "Birch Leaves" }, { "18-3", "Jungle Leaves" },
		{ "19", "Sponge" }, { "19-1", "Wet Sponge" }, { "20", "Glass" }, { "21", "Lapis Lazuli Ore" }, { "22", "Lapis Lazuli Block" }, { "23", "Dispenser" },
		{ "24", "Sandstone" }, { "24-1", "Chiseled Sandstone" }, { "24-2", "Smooth Sandstone" }, { "25", "Note Block" }, { "26", "Bed" },
		{ "27", "Powered Rail" }, { "28", "Detector Rail" }, { "29", "Sticky Piston" }, { "30", "Cobweb" }, { "31-1", "Tall Grass" }, { "31-2", "Fern" }, { "32", "Dead Bush" }, { "33", "Piston" },
		{ "35", "White Wool" }, { "35-1", "Orange Wool" }, { "35-2", "Magenta Wool" }, { "35-3", "Light Blue Wool" }, { "35-4", "Yellow Wool" }, { "35-5", "Lime Wool" },
		{ "35-6", "Pink Wool" }, { "35-7", "Gray Wool" }, { "35-8", "Light Gray Wool" }, { "35-9", "Cyan Wool" }, { "35-10", "Purple Wool" }, { "35-11", "Blue Wool" },
		{ "35-12", "Brown Wool" }, { "35-13", "Green Wool" }, { "35-14", "Red Wool" }, { "35-15", "Black Wool" },
		{ "37", "Dandelion" }, { "38", "Poppy" }, { "38-1", "Blue Orchid" }, { "38-2", "Allium" }, { "38-3", "Azure Bluet" }, { "38-4", "Red Tulip" }, { "38-5", "Orange Tulip" },
		{ "38-6", "White Tulip" }, { "38-7", "Pink Tulip" }, { "38-8", "Oxeye Daisy" }, { "39", "Brown Mushroom" }, { "40", "Red Mushroom" },
		{ "41", "Gold Block" }, { "42", "Iron Block" }, { "43", "Double Stone Slab" }, { "44", "Stone Slab" }, { "45", "Bricks" }, { "46", "TNT" }, { "47", "Bookshelf" },
		{ "48", "Moss Stone" }, { "49", "Obsidian" }, { "50", "Torch" }, { "51", "Fire" }, { "52", "Monster Spawner" }, { "53", "Oak Stairs" }, { "54", "Chest" },
		{ "55", "Redstone Wire" }, { "56", "Diamond Ore" }, { "57", "Diamond Block" }, { "58", "Crafting Table" }, { "59", "Wheat" }, { "60", "Farmland" }, { "61", "Furnace" },
		{ "63", "Sign" }, { "64", "Oak Door" }, { "65", "Ladder" }, { "66", "Rail" }, { "67", "Cobblestone Stairs" }, { "69", "Lever" }, { "70", "Stone Pressure Plate" },
		{ "71", "Iron Door" }, { "72", "Wooden Pressure Plate" }, { "73", "Redstone Ore" }, { "76", "Redstone Torch" }, { "77", "Stone Button" }, { "78", "Snow Layer" },
		{ "79", "Ice" }, { "80", "Snow" }, { "81", "Cactus" }, { "82", "Clay" }, { "83", "Sugar Cane" }, { "84", "Jukebox" }, { "85", "Oak Fence" }, { "86", "Pumpkin" },
		{ "87", "Netherrack" }, { "88", "Soul Sand" }, { "89", "Glowstone" }, { "90", "Nether Portal" }, { "91", "Jack o'Lantern" }, { "92", "Cake" }, { "93", "Redstone Repeater" },
		{ "95", "Invisible Bedrock" }, { "96", "Trapdoor" }, { "97", "Monster Egg" }, { "98", "Stone Bricks" }, { "98-1", "Mossy Stone Bricks" }, { "98-2", "Cracked Stone Bricks" },
		{ "98-3", "Chiseled Stone Bricks" }, { "99", "Brown Mushroom Block" }, { "100", "Red Mushroom Block" }, { "101", "Iron Bars" }, { "102", "Glass Pane" }, { "103", "Melon" },
		{ "104", "Pumpkin Stem" }, { "105", "Melon Stem" }, { "106", "Vines" }, { "107", "Oak Fence Gate" }, { "108", "Brick Stairs" }, { "109", "Stone Brick Stairs" },
		{ "110", "Mycelium" }, { "111", "Lily Pad" }, { "112", "Nether Brick" }, { "113", "Nether Brick Fence" }, { "114", "Nether Brick Stairs" }, { "115", "Nether Wart" },
		{ "116", "Enchantment Table" }, { "117", "Brewing Stand" }, { "118", "Cauldron" }, { "119", "End Portal" }, { "120", "End Portal Frame" }, { "121", "End Stone" },
		{ "122", "Dragon Egg" }, { "123", "Redstone Lamp" }, { "125", "Dropper" }, { "126", "Activator Rail" }, { "127", "Cocoa" }, { "128", "Sandstone Stairs" },
		{ "129", "Emerald Ore" }, { "130", "Ender Chest" }, { "131", "Tripwire Hook" }, { "133", "Emerald Block" }, { "134", "Spruce Stairs" }, { "135", "Birch Stairs" },
		{ "136", "Jungle Stairs" }, { "137", "Command Block" }, { "138", "Beacon" }, { "139", "Cobblestone Wall" }, { "139-1", "Mossy Cobblestone Wall" }, { "140", "Flower Pot" },
		{ "141", "Carrots" }, { "142", "Potatoes" }, { "143", "Wooden Button" }, { "144", "Mob Head" }, { "145", "Anvil" }, { "146", "Trapped Chest" },
		{ "147", "Light Weighted Pressure Plate" }, { "148", "Heavy Weighted Pressure Plate" }, { "149", "Redstone Comparator" }, { "151", "Daylight Sensor" },
		{ "152", "Redstone Block" }, { "153", "Nether Quartz Ore" }, { "154", "Hopper" }, { "155", "Quartz Block" }, { "155-1", "Chiseled Quartz Block" },
		{ "155-2", "Quartz Pillar" }, { "156", "Quartz Stairs" }, { "157", "Double Wooden Slab" }, { "158", "Wooden Slab" }, { "159", "White Terracotta" },
		{ "159-14", "Red Terracotta" }, { "160", "Stained Glass Pane" }, { "161", "Acacia Leaves" }, { "161-1", "Dark Oak Leaves" }, { "162", "Acacia Wood" },
		{ "162-1", "Dark Oak Wood" }, { "163", "Acacia Stairs" }, { "164", "Dark Oak Stairs" }, { "165", "Slime Block" }, { "167", "Iron Trapdoor" }, { "168", "Prismarine" },
		{ "168-1", "Dark Prismarine" }, { "168-2", "Prismarine Bricks" }, { "169", "Sea Lantern" }, { "170", "Hay Bale" }, { "171", "Carpet" }, { "172", "Terracotta" },
		{ "173", "Coal Block" }, { "174", "Packed Ice" }, { "175", "Sunflower" }, { "175-1", "Lilac" }, { "175-4", "Rose Bush" }, { "175-5", "Peony" },
		{ "176", "Banner" }, { "179", "Red Sandstone" }, { "180", "Red Sandstone Stairs" }, { "182", "Red Sandstone Slab" }, { "183", "Spruce Fence Gate" },
		{ "184", "Birch Fence Gate" }, { "185", "Jungle Fence Gate" }, { "186", "Dark Oak Fence Gate" }, { "187", "Acacia Fence Gate" }, { "188", "Repeating Command Block" },
		{ "189", "Chain Command Block" }, { "193", "Spruce Door" }, { "194", "Birch Door" }, { "195", "Jungle Door" }, { "196", "Acacia Door" }, { "197", "Dark Oak Door" },
		{ "198", "Grass Path" }, { "199", "Item Frame" }, { "200", "Chorus Flower" }, { "201", "Purpur Block" }, { "201-2", "Purpur Pillar" }, { "203", "Purpur Stairs" },
		{ "205", "Undyed Shulker Box" }, { "206", "End Bricks" }, { "207", "Frosted Ice" }, { "208", "End Rod" }, { "209", "End Gateway" }, { "213", "Magma Block" },
		{ "214", "Nether Wart Block" }, { "215", "Red Nether Brick" }, { "216", "Bone Block" }, { "218", "Shulker Box" }, { "219", "Purple Glazed Terracotta" },
		{ "220", "White Glazed Terracotta" }, { "221", "Orange Glazed Terracotta" }, { "225", "Lime Glazed Terracotta" }, { "231", "Blue Glazed Terracotta" },
		{ "234", "Red Glazed Terracotta" }, { "236", "Concrete" }, { "237", "Concrete Powder" }, { "240", "Chorus Plant" }, { "241", "Stained Glass" }, { "243", "Podzol" },
		{ "244", "Beetroot" }, { "245", "Stonecutter" }, { "246", "Glowing Obsidian" }, { "247", "Nether Reactor Core" }, { "251", "Observer" }, { "252", "Structure Block" }
	};
	// newer blocks that need PRO
	public static string[,] blocksIAP_01 = {
		{ "200", "Chorus Flower" }, { "201", "Purpur Block" }, { "201-2", "Purpur Pillar" }, { "203", "Purpur Stairs" }, { "205", "Undyed Shulker Box" },
		{ "206", "End Bricks" }, { "208", "End Rod" }, { "213", "Magma Block" }, { "214", "Nether Wart Block" }, { "215", "Red Nether Brick" }, { "216", "Bone Block" },
		{ "219", "Purple Glazed Terracotta" }, { "220", "White Glazed Terracotta" }, { "221", "Orange Glazed Terracotta" }, { "225", "Lime Glazed Terracotta" },
		{ "231", "Blue Glazed Terracotta" }, { "234", "Red Glazed Terracotta" }, { "240", "Chorus Plant" }, { "251", "Observer" }
	};
	// ids that need PRO whatever the damage
	public static string[,] blocksIAP_tekler = {
		{ "218", "Shulker Box" }, { "236", "Concrete" }, { "237", "Concrete Powder" }, { "241", "Stained Glass" }
	};
}
