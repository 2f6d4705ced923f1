/*
 * Declares a complete Soomla store catalogue as static data: constant id strings first, then the
 * currencies, currency packs, goods and categories built from them, and last the IStoreAssets
 * methods that hand those objects to the library. Objects refer to one another only through the
 * const id strings, never through other static fields, so the field initializers do not depend on
 * each other's order. Every price is either a real-money market item or an amount of one of the
 * six virtual currencies. The four array getters return fresh arrays over the same shared static
 * objects, and GetVersion gives the catalogue revision.
 */
using System;
using System.Collections.Generic;
using Soomla.Store;

namespace ElneRex
{
	/// <summary>
	/// The class holds no instance state: the empty constructor and the instance getters only
	/// expose static fields, so any number of FatStore instances describe one and the same
	/// catalogue. The id strings are the keys the library saves balances and purchases under.
	/// Renaming a C# constant is harmless, but editing a string value means balances already saved
	/// under the old string no longer match the item.
	/// </summary>
	public class FatStore : IStoreAssets 
	{
		#region Currency IDs
		/// <summary>
		/// Each currency id is used in two ways: as the item id of its VirtualCurrency below, and
		/// as the target of prices (PurchaseWithVirtualItem) and currency packs that spend or
		/// credit it. A currency id and every price that names it must stay spelled identically, or
		/// that price refers to an item the catalogue does not contain.
		/// </summary>
		public const string GEMS_CURRENCY_ITEM_ID = "currency_gems";
		public const string MICROFILMS_CURRENCY_ITEM_ID = "currency_microfilms";
		public const string BLOCKYDASH_CURRENCY_ITEM_ID = "currency_blockydash";
		public const string BLOCKYRILEY_CURRENCY_ITEM_ID = "currency_blockyriley";
		public const string SWIMSUIT_DASH_CURRENCY_ITEM_ID = "currency_swimsuitdash";
		public const string SWIMSUIT_GOODTUG_CURRENCY_ITEM_ID = "currency_swimsuitgoodtug";		
		#endregion

		#region Currency Pack IDs
		/// <summary>
		/// Each pack comes as a pair. The ITEM_ID names the VirtualCurrencyPack inside the
		/// catalogue, while the PRODUCT_ID is handed to MarketItem and must match a product
		/// registered with the platform's app store. The two strings are independent, so the
		/// catalogue id can change without touching the store listing, and the reverse.
		/// </summary>
		public const string BAG_OF_PACK_ITEM_ID = "iap_gem_pack_small";
		public const string BAG_OF_PRODUCT_ID = "agentdash_gemspack1";				
		public const string CASE_OF_PACK_ITEM_ID = "iap_gem_pack_medium";
		public const string CASE_OF_PRODUCT_ID = "agentdash_gemspack2";				
		public const string PILE_OF_PACK_ITEM_ID = "iap_gem_pack_large";
		public const string PILE_OF_PRODUCT_ID = "agentdash_gemspack3";				
		public const string CRATE_OF_PACK_ITEM_ID = "iap_gem_pack_xl";
		public const string CRATE_OF_PRODUCT_ID = "agentdash_gemspack4";				
		public const string VAULT_OF_PACK_ITEM_ID = "iap_gem_pack_xxl";
		public const string VAULT_OF_PRODUCT_ID = "agentdash_gemspack5";				
		/// <summary>
		/// The leading underscore marks the microfilm pack set, kept apart from the diamond pack
		/// set above. Both sets use the same small, medium, large, xl and xxl sizes and the same
		/// five market prices, and differ only in which currency they credit and in their product
		/// id series.
		/// </summary>
		public const string _BAG_OF_PACK_ITEM_ID = "iap_microfilm_pack_small";
		public const string _BAG_OF_PRODUCT_ID = "agentdash_appack1";				
		public const string _CASE_OF_PACK_ITEM_ID = "iap_microfilm_pack_medium";
		public const string _CASE_OF_PRODUCT_ID = "agentdash_appack2";				
		public const string _PILE_OF_PACK_ITEM_ID = "iap_microfilm_pack_large";
		public const string _PILE_OF_PRODUCT_ID = "agentdash_appack3";				
		public const string _CRATE_OF_PACK_ITEM_ID = "iap_microfilm_pack_xl";
		public const string _CRATE_OF_PRODUCT_ID = "agentdash_appack4";				
		public const string _VAULT_OF_PACK_ITEM_ID = "iap_microfilm_pack_xxl";
		public const string _VAULT_OF_PRODUCT_ID = "agentdash_appack5";
		#endregion

		#region Upgrade IDs
		/// <summary>
		/// Each gadget has one base id plus six level ids numbered 001 to 006. The base id names
		/// the LifetimeVG that the level goods attach to, and the level ids form the chain built in
		/// the Upgrade Goods region. The magnet, slow-mo, cloak and multiplier gadget ids below
		/// repeat this layout exactly.
		/// </summary>
		public const string JETPACK_GOOD_ITEM_ID = "Upgrade_Jetpack";
		public const string JETPACK_UPGRADE_ITEM_ID_1 = "Upgrade_Jetpack_001";
		public const string JETPACK_UPGRADE_ITEM_ID_2 = "Upgrade_Jetpack_002";
		public const string JETPACK_UPGRADE_ITEM_ID_3 = "Upgrade_Jetpack_003";
		public const string JETPACK_UPGRADE_ITEM_ID_4 = "Upgrade_Jetpack_004";
		public const string JETPACK_UPGRADE_ITEM_ID_5 = "Upgrade_Jetpack_005";
		public const string JETPACK_UPGRADE_ITEM_ID_6 = "Upgrade_Jetpack_006";		
		public const string MAGNET_GOOD_ITEM_ID = "Upgrade_Magnet";
		public const string MAGNET_UPGRADE_ITEM_ID_1 = "Upgrade_Magnet_001";
		public const string MAGNET_UPGRADE_ITEM_ID_2 = "Upgrade_Magnet_002";
		public const string MAGNET_UPGRADE_ITEM_ID_3 = "Upgrade_Magnet_003";
		public const string MAGNET_UPGRADE_ITEM_ID_4 = "Upgrade_Magnet_004";
		public const string MAGNET_UPGRADE_ITEM_ID_5 = "Upgrade_Magnet_005";
		public const string MAGNET_UPGRADE_ITEM_ID_6 = "Upgrade_Magnet_006";		
		public const string SLOWMO_GOOD_ITEM_ID = "Upgrade_Slowmo";
		public const string SLOWMO_UPGRADE_ITEM_ID_1 = "Upgrade_Slowmo_001";
		public const string SLOWMO_UPGRADE_ITEM_ID_2 = "Upgrade_Slowmo_002";
		public const string SLOWMO_UPGRADE_ITEM_ID_3 = "Upgrade_Slowmo_003";
		public const string SLOWMO_UPGRADE_ITEM_ID_4 = "Upgrade_Slowmo_004";
		public const string SLOWMO_UPGRADE_ITEM_ID_5 = "Upgrade_Slowmo_005";
		public const string SLOWMO_UPGRADE_ITEM_ID_6 = "Upgrade_Slowmo_006";		
		public const string CLOAK_GOOD_ITEM_ID = "Upgrade_Cloak";
		public const string CLOAK_UPGRADE_ITEM_ID_1 = "Upgrade_Cloak_001";
		public const string CLOAK_UPGRADE_ITEM_ID_2 = "Upgrade_Cloak_002";
		public const string CLOAK_UPGRADE_ITEM_ID_3 = "Upgrade_Cloak_003";
		public const string CLOAK_UPGRADE_ITEM_ID_4 = "Upgrade_Cloak_004";
		public const string CLOAK_UPGRADE_ITEM_ID_5 = "Upgrade_Cloak_005";
		public const string CLOAK_UPGRADE_ITEM_ID_6 = "Upgrade_Cloak_006";		
		public const string MULTIPLIER_GADGET_GOOD_ITEM_ID = "Upgrade_Multiplier_Gadget";
		public const string MULTIPLIER_GADGET_UPGRADE_ITEM_ID_1 = "Upgrade_Multiplier_Gadget_001";
		public const string MULTIPLIER_GADGET_UPGRADE_ITEM_ID_2 = "Upgrade_Multiplier_Gadget_002";
		public const string MULTIPLIER_GADGET_UPGRADE_ITEM_ID_3 = "Upgrade_Multiplier_Gadget_003";
		public const string MULTIPLIER_GADGET_UPGRADE_ITEM_ID_4 = "Upgrade_Multiplier_Gadget_004";
		public const string MULTIPLIER_GADGET_UPGRADE_ITEM_ID_5 = "Upgrade_Multiplier_Gadget_005";
		public const string MULTIPLIER_GADGET_UPGRADE_ITEM_ID_6 = "Upgrade_Multiplier_Gadget_006";		
		#endregion
		
		#region Wallpaper IDs		
		/// <summary>
		/// Wallpaper ids. The display names given to these goods further down are "Kids", "Dash"
		/// and "Running", so the constant names are no guide to what the player sees.
		/// SNOW_GOOD_ITEM_ID names a wallpaper; the snow starting area is SNOW_AREA_GOOD_ITEM_ID.
		/// </summary>
		public const string SPY_DROP_GOOD_ITEM_ID = "wallpaper_spydrop";		
		public const string VILLIANS_GOOD_ITEM_ID = "wallpaper_villians";		
		public const string SNOW_GOOD_ITEM_ID = "wallpaper_snow";		
		#endregion
		
		#region Starting Area IDs
		/// <summary>
		/// The three unlock ids name LifetimeVG goods priced in microfilms, while the three area
		/// ids below name EquippableVG goods priced in diamonds. Both sets are listed in the
		/// StartingAreas category, so each starting area is represented by two separate goods with
		/// separate balances.
		/// </summary>
		public const string JUNGLE_UNLOCK_GOOD_ITEM_ID = "Starting_Area_Unlock_Jungle";		
		public const string SNOW_UNLOCK_GOOD_ITEM_ID = "Starting_Area_Unlock_Snow";		
		public const string TOWN_UNLOCK_GOOD_ITEM_ID = "Starting_Area_Unlock_Town";		
		
		/// <summary>
		/// Ids for the equippable starting areas. TOWN_GOOD_ITEM_ID and JUNGLE_GOOD_ITEM_ID carry
		/// no AREA word; the snow area uses SNOW_AREA_GOOD_ITEM_ID because SNOW_GOOD_ITEM_ID
		/// already belongs to a wallpaper.
		/// </summary>
		public const string TOWN_GOOD_ITEM_ID = "Starting_Area_Town";				
		public const string SNOW_AREA_GOOD_ITEM_ID = "Starting_Area_Snow";		
		public const string JUNGLE_GOOD_ITEM_ID = "Starting_Area_Jungle";		
		#endregion
		
		#region Boosts
		/// <summary>
		/// Ids for single-use boosts. AIRDROP_GOOD_ITEM_ID and CONTINUE_GOOD_ITEM_ID are also the
		/// targets of the deal SingleUsePackVG goods, which grant several units of them at once, so
		/// these strings are referenced from more than one region.
		/// </summary>
		public const string AIRDROP_GOOD_ITEM_ID = "Boost_AirDrop";		
		public const string CONTINUE_GOOD_ITEM_ID = "Continue_Running";		
		public const string FIVEX_MULTIPLIER_GOOD_ITEM_ID = "5X_Multiplier";		

		/// <summary>
		/// The drone is a single-use good and the only member of the Drones category.
		/// </summary>
		public const string STANDARD_DRONE_GOOD_ITEM_ID = "Standard_Drone";		
		#endregion
		
		#region Mystery Box
		/// <summary>
		/// The briefcase is one single-use good. The prize ids that follow are separate single-use
		/// goods, one per possible reward, and they share only the MysteryBoxes category with it.
		/// </summary>
		public const string MYSTERY_BOX_GOOD_ITEM_ID = "Mystery_Box";
		/// <summary>
		/// Seven diamond prize tiers. The only number attached to each prize is the diamond price
		/// of its good below, which rises from 100 at tier 1 to 100000 at tier 7.
		/// </summary>
		public const string MYSTERY_BOX_PRIZE_TIER1_GEMS_GOOD_ITEM_ID = "mystery_prize_tier1_gems_currency";		
		public const string MYSTERY_BOX_PRIZE_TIER2_GEMS_GOOD_ITEM_ID = "mystery_prize_tier2_gems_currency";		
		public const string MYSTERY_BOX_PRIZE_TIER3_GEMS_GOOD_ITEM_ID = "mystery_prize_tier3_gems_currency";		
		public const string MYSTERY_BOX_PRIZE_TIER4_GEMS_GOOD_ITEM_ID = "mystery_prize_tier4_gems_currency";		
		public const string MYSTERY_BOX_PRIZE_TIER5_GEMS_GOOD_ITEM_ID = "mystery_prize_tier5_gems_currency";		
		public const string MYSTERY_BOX_PRIZE_TIER6_GEMS_GOOD_ITEM_ID = "mystery_prize_tier6_gems_currency";		
		public const string MYSTERY_BOX_PRIZE_TIER7_GEMS_GOOD_ITEM_ID = "mystery_prize_tier7_gems_currency";		
		/// <summary>
		/// Microfilm prizes and the prizes for each of the four character currencies come in small,
		/// medium and large. Each is priced in the currency it is named after: 1, 2 and 3 units for
		/// microfilms, and 1, 3 and 5 units for the others.
		/// </summary>
		public const string MYSTERY_BOX_PRIZE_SMALL_MICROFILMS_GOOD_ITEM_ID = "mystery_prize_small_microfilms_currency";		
		public const string MYSTERY_BOX_PRIZE_MEDIUM_MICROFILMS_GOOD_ITEM_ID = "mystery_prize_medium_microfilms_currency";		
		public const string MYSTERY_BOX_PRIZE_LARGE_MICROFILMS_GOOD_ITEM_ID = "mystery_prize_large_microfilms_currency";		
		public const string MYSTERY_BOX_PRIZE_SMALL_BLOCKYDASH_GOOD_ITEM_ID = "mystery_prize_small_blockydash_currency";		
		public const string MYSTERY_BOX_PRIZE_MEDIUM_BLOCKYDASH_GOOD_ITEM_ID = "mystery_prize_medium_blockydash_currency";		
		public const string MYSTERY_BOX_PRIZE_LARGE_BLOCKYDASH_GOOD_ITEM_ID = "mystery_prize_large_blockydash_currency";		
		public const string MYSTERY_BOX_PRIZE_SMALL_BLOCKYRILEY_GOOD_ITEM_ID = "mystery_prize_small_blockyriley_currency";		
		public const string MYSTERY_BOX_PRIZE_MEDIUM_BLOCKYRILEY_GOOD_ITEM_ID = "mystery_prize_medium_blockyriley_currency";		
		public const string MYSTERY_BOX_PRIZE_LARGE_BLOCKYRILEY_GOOD_ITEM_ID = "mystery_prize_large_blockyriley_currency";		
		public const string MYSTERY_BOX_PRIZE_SMALL_SWIMSUIT_DASH_GOOD_ITEM_ID = "mystery_prize_small_swimsuit_dash_currency";		
		public const string MYSTERY_BOX_PRIZE_MEDIUM_SWIMSUIT_DASH_GOOD_ITEM_ID = "mystery_prize_medium_swimsuit_dash_currency";		
		public const string MYSTERY_BOX_PRIZE_LARGE_SWIMSUIT_DASH_GOOD_ITEM_ID = "mystery_prize_large_swimsuit_dash_currency";		
		public const string MYSTERY_BOX_PRIZE_SMALL_SWIMSUIT_GOODTUG_GOOD_ITEM_ID = "mystery_prize_small_swimsuit_goodtug_currency";		
		public const string MYSTERY_BOX_PRIZE_MEDIUM_SWIMSUIT_GOODTUG_GOOD_ITEM_ID = "mystery_prize_medium_swimsuit_goodtug_currency";		
		public const string MYSTERY_BOX_PRIZE_LARGE_SWIMSUIT_GOODTUG_GOOD_ITEM_ID = "mystery_prize_large_swimsuit_goodtug_currency";		
		/// <summary>
		/// These four prize ids stand for goods rather than an amount of currency, and the goods
		/// below give each of them the same nominal price of 1 diamond.
		/// </summary>
		public const string MYSTERY_BOX_PRIZE_FIVEX_MULTIPLIERS_GOOD_ITEM_ID = "mystery_prize_5X_multipliers";
		public const string MYSTERY_BOX_PRIZE_AIRDROPS_GOOD_ITEM_ID = "mystery_prize_airdrops";
		public const string MYSTERY_BOX_PRIZE_WALLPAPERS_GOOD_ITEM_ID = "mystery_prize_wallpapers";	
		public const string MYSTERY_BOX_PRIZE_DRONES_GOOD_ITEM_ID = "mystery_prize_drones";
		#endregion
		
		#region Gem Cloner
		/// <summary>
		/// The gem cloner is the only member of the Special category and is bought with real money
		/// through GEM_CLONER_PRODUCT_ID.
		/// </summary>
		public const string GEM_CLONER_GOOD_ITEM_ID = "Gem_Cloner";		
		public const string GEM_CLONER_PRODUCT_ID = "agentdash_gemdoubler";		
		#endregion
		
		#region Gem Bundles
		/// <summary>
		/// Each bundle id pairs a LifetimeVG in the catalogue with a market product. The contents
		/// listed in each bundle's description match the amounts held by the Deal goods of the same
		/// name; for example, Premium lists 50000 diamonds, 100 microfilms, 10 continues and 10
		/// airdrops, the same figures used by the DealPremium goods.
		/// </summary>
		public const string STARTER_PACK_GOOD_ITEM_ID = "Deal_Starter_Pack";		
		public const string STARTER_PACK_PRODUCT_ID = "agentdash_starterpack";		
		
		public const string VALUE_PACK_GOOD_ITEM_ID = "Deal_Value_Pack";		
		public const string VALUE_PACK_PRODUCT_ID = "agentdash_valuepack";		

		public const string PREMIUM_PACK_GOOD_ITEM_ID = "Deal_Premium_Pack";		
		public const string PREMIUM_PACK_PRODUCT_ID = "agentdash_premiumpack";	
		
		public const string BARGAIN_PACK_GOOD_ITEM_ID = "Deal_Bargain_Pack";		
		public const string BARGAIN_PACK_PRODUCT_ID = "agentdash_bargainpack";		
		#endregion				
		
		#region Deals ID
		/// <summary>
		/// Deal ids come in two kinds. The plain ones name SingleUsePackVG goods. The _VALUE ones
		/// name SingleUseVG goods whose price holds the diamond or microfilm figure shown in the
		/// matching bundle text.
		/// </summary>
		public const string DEALPREMIUM_AIRDROP_GOOD_ITEM_ID = "Deal_Premium_Airdrop";		
		public const string DEALPREMIUM_CONTINUES_GOOD_ITEM_ID = "Deal_Premium_Continues";		
		
		public const string DEALVALUE_AIRDROP_GOOD_ITEM_ID = "Deal_Value_Airdrop";		
		public const string DEALVALUE_CONTINUES_GOOD_ITEM_ID = "Deal_Value_Continues";		
		public const string DEALVALUE_GEMS_GOOD_ITEM_ID = "Deal_Value_Gems";		
		/// <summary>
		/// The stored strings do not share one prefix. The value ids start with "Deals_", most pack
		/// ids start with "Deal_", and the bargain microfilm and gem pack ids also start with
		/// "Deals_". Lookups need the exact string, so reuse these constants rather than retyping
		/// the text.
		/// </summary>
		public const string DEALVALUE_GEMS_VALUE_GOOD_ITEM_ID = "Deals_Value_Gem_Value";		
		public const string DEALVALUE_MICROFILMS_GOOD_ITEM_ID = "Deal_Value_Microfilms";		
		public const string DEALVALUE_MICROFILMS_VALUE_GOOD_ITEM_ID = "Deals_Value_Microfilm_Value";		

		public const string DEALSTARTER_AIRDROP_GOOD_ITEM_ID = "Deal_Starter_Airdrop";		
		public const string DEALSTARTER_CONTINUES_GOOD_ITEM_ID = "Deal_Starter_Continues";		
		public const string DEALSTARTER_GEMS_GOOD_ITEM_ID = "Deal_Starter_Gems";		
		public const string DEALSTARTER_GEM_VALUE_GOOD_ITEM_ID = "Deals_Starter_Gem_Value";		
		public const string DEALSTARTER_MICROFILMS_GOOD_ITEM_ID = "Deal_Starter_Microfilms";		
		public const string DEALSTARTER_MICROFILMS_VALUE_GOOD_ITEM_ID = "Deals_Starter_Microfilm_Value";		
		
		public const string DEALPREMIUM_GEMS_GOOD_ITEM_ID = "Deal_Premium_Gems";		
		public const string DEALPREMIUM_GEM_VALUE_GOOD_ITEM_ID = "Deals_Premium_Gem_Value";		
		
		public const string DEALPREMIUM_MICROFILMS_GOOD_ITEM_ID = "Deal_Premium_Microfilms";		
		public const string DEALPREMIUM_MICROFILMS_VALUE_GOOD_ITEM_ID = "Deals_Premium_Microfilm_Value";		
		
		/// <summary>
		/// Bargain ids. Unlike the other three deals, the bargain set has no airdrop entry, which
		/// matches the bundle text of 10 continues, 10 microfilms and 5000 diamonds.
		/// </summary>
		public const string DEALBARGAIN_CONTINUES_GOOD_ITEM_ID = "Deal_Bargain_Continues";		
		public const string DEALBARGAIN_MICROFILMS_GOOD_ITEM_ID = "Deals_Bargain_Microfilms";		
		public const string DEALBARGAIN_MICROFILMS_VALUE_GOOD_ITEM_ID = "Deals_Bargain_Microfilm_Value";		
		public const string DEALBARGAIN_GEMS_GOOD_ITEM_ID = "Deals_Bargain_Gems";		
		public const string DEALBARGAIN_GEM_VALUE_GOOD_ITEM_ID = "Deals_Bargain_Gem_Value";		
		#endregion

		#region Characters IDs
		/// <summary>
		/// Character ids. Every id in this region except the two weapon ids at its end is listed in
		/// the Characters category. That listing is the group the CATEGORY equipping model works
		/// on.
		/// </summary>
		public const string JAWBONE_WRESTLER_GOOD_ITEM_ID = "Character_Jawbone_Wrestler";
		
		public const string BOBAJOB_FORMAL_GOOD_ITEM_ID = "Character_Bobajob_Formal";
		
		public const string AGENT_DASH_SWIMSUIT_GOOD_ITEM_ID = "Character_Swimsuit_Dash";
		public const string RILEY_BLOCKY_GOOD_ITEM_ID = "Character_Blocky_Riley";
		public const string BLOCKY_DASH_GOOD_ITEM_ID = "Character_Blocky_Dash";

		public const string RILEY_RETRO_GOOD_ITEM_ID = "Character_Riley_Retro";
		public const string RILEY_CAMO_GOOD_ITEM_ID = "Character_Riley_Camo";
		
		public const string DASH_JUNIOR_FUTURE_GOOD_ITEM_ID = "Character_Dash_Junior_Future";
		public const string DASH_JUNIOR_KUNGFU_GOOD_ITEM_ID = "Character_Dash_Junior_Kungfu";

		public const string GOLDEN_GOODTUG_GOOD_ITEM_ID = "Character_Golden_Goodtug";
		
		public const string GOLDEN_DASH_GOOD_ITEM_ID = "Character_Golden_Dash";
		
		public const string RILEY_GOOD_ITEM_ID = "Character_Riley";
		public const string DASH_JUNIOR_GOOD_ITEM_ID = "Character_Dash_Junior";
		public const string THE_QUEEN_GOOD_ITEM_ID = "Character_The_Queen";
		public const string JAWBONE_GOOD_ITEM_ID = "Character_Jawbone";
		public const string BOBAJOB_GOOD_ITEM_ID = "Character_Bobajob";
		public const string VISCOUNT_VOODOO_GOOD_ITEM_ID = "Character_Viscount_Voodoo";
		public const string DR__QUANTUMFINGER_GOOD_ITEM_ID = "Character_Dr_Quantumfinger";
		
		public const string BIKINI_GOODTUG_GOOD_ITEM_ID = "Character_Bikini_Goodtug";
		public const string RETRO_GOODTUG_GOOD_ITEM_ID = "Character_Retro_Goodtug";
		public const string CATGIRL_GOODTUG_GOOD_ITEM_ID = "Character_Catgirl_Goodtug";
		public const string AVIATOR_GOODTUG_GOOD_ITEM_ID = "Character_Aviator_Goodtug";
		public const string JOANNA_GOODTUG_GOOD_ITEM_ID = "Character_Joanna_Goodtug";
		
		public const string SPY_GEAR_DASH_GOOD_ITEM_ID = "Character_Spy_Gear_Dash";
		public const string DINNER_JACKET_DASH_GOOD_ITEM_ID = "Character_Dinner_Jacket_Dash";
		public const string GROOVY_OUTFIT_DASH_GOOD_ITEM_ID = "Character_Groovy_Outfit_Dash";
		
		public const string AGENT_DASH_GOOD_ITEM_ID = "Character_Agent_Dash";

		/// <summary>
		/// The two weapon ids are declared in this region but are placed in the separate Weapons
		/// category, so equipping a weapon does not unequip a character. The golden gun's stored
		/// string does not follow the Character_ or equip_ pattern, so search for it by the
		/// constant name.
		/// </summary>
		public const string SILENCED_GUN_GOOD_ITEM_ID = "equip_silenced_gun";
		public const string GOLDEN_GUN_GOOD_ITEM_ID = "item_262";
		#endregion
		
		#region Characters - Real money IDs
		/// <summary>
		/// Each real-money character id pairs a LifetimeVG with a market product. The product
		/// numbers do not follow the order of the constants: Golden Dash is character2 and Golden
		/// Goodtug is character3. Copy them by name, not by position.
		/// </summary>
		public const string DR__QUANTUMFINGER_RMP_GOOD_ITEM_ID = "Character_Dr_Quantumfinger_RMP";		
		public const string GOLDEN_GOODTUG_RMP_GOOD_ITEM_ID = "Character_Golden_Goodtug_RMP";		
		public const string GOLDEN_DASH_RMP_GOOD_ITEM_ID = "Character_Golden_Dash_RMP";		
		public const string DR__QUANTUMFINGER_RMP_PRODUCT_ID = "agentdash_character1";		
		public const string GOLDEN_GOODTUG_RMP_PRODUCT_ID = "agentdash_character3";		
		public const string GOLDEN_DASH_RMP_PRODUCT_ID = "agentdash_character2";		
		#endregion
		
		#region Mission skip good ID's
		/// <summary>
		/// Mission skip ids run from tier 65 down to tier 1. Every suffix is zero-padded to three
		/// digits, so "Mission_Skip_007" is tier 7. The same descending order is kept in the goods
		/// region, the category and GetGoods.
		/// </summary>
		public const string MISSIONSKIP_TIER65_GOOD_ITEM_ID = "Mission_Skip_065";
		public const string MISSIONSKIP_TIER64_GOOD_ITEM_ID = "Mission_Skip_064";
		public const string MISSIONSKIP_TIER63_GOOD_ITEM_ID = "Mission_Skip_063";
		public const string MISSIONSKIP_TIER62_GOOD_ITEM_ID = "Mission_Skip_062";
		public const string MISSIONSKIP_TIER61_GOOD_ITEM_ID = "Mission_Skip_061";
		public const string MISSIONSKIP_TIER60_GOOD_ITEM_ID = "Mission_Skip_060";
		public const string MISSIONSKIP_TIER59_GOOD_ITEM_ID = "Mission_Skip_059";
		public const string MISSIONSKIP_TIER58_GOOD_ITEM_ID = "Mission_Skip_058";
		public const string MISSIONSKIP_TIER57_GOOD_ITEM_ID = "Mission_Skip_057";
		public const string MISSIONSKIP_TIER56_GOOD_ITEM_ID = "Mission_Skip_056";
		public const string MISSIONSKIP_TIER55_GOOD_ITEM_ID = "Mission_Skip_055";
		public const string MISSIONSKIP_TIER54_GOOD_ITEM_ID = "Mission_Skip_054";
		public const string MISSIONSKIP_TIER53_GOOD_ITEM_ID = "Mission_Skip_053";
		public const string MISSIONSKIP_TIER52_GOOD_ITEM_ID = "Mission_Skip_052";
		public const string MISSIONSKIP_TIER51_GOOD_ITEM_ID = "Mission_Skip_051";
		public const string MISSIONSKIP_TIER50_GOOD_ITEM_ID = "Mission_Skip_050";
		public const string MISSIONSKIP_TIER49_GOOD_ITEM_ID = "Mission_Skip_049";
		public const string MISSIONSKIP_TIER48_GOOD_ITEM_ID = "Mission_Skip_048";
		public const string MISSIONSKIP_TIER47_GOOD_ITEM_ID = "Mission_Skip_047";
		public const string MISSIONSKIP_TIER46_GOOD_ITEM_ID = "Mission_Skip_046";
		public const string MISSIONSKIP_TIER45_GOOD_ITEM_ID = "Mission_Skip_045";
		public const string MISSIONSKIP_TIER44_GOOD_ITEM_ID = "Mission_Skip_044";
		public const string MISSIONSKIP_TIER43_GOOD_ITEM_ID = "Mission_Skip_043";
		public const string MISSIONSKIP_TIER42_GOOD_ITEM_ID = "Mission_Skip_042";
		public const string MISSIONSKIP_TIER41_GOOD_ITEM_ID = "Mission_Skip_041";
		public const string MISSIONSKIP_TIER40_GOOD_ITEM_ID = "Mission_Skip_040";
		public const string MISSIONSKIP_TIER39_GOOD_ITEM_ID = "Mission_Skip_039";
		public const string MISSIONSKIP_TIER38_GOOD_ITEM_ID = "Mission_Skip_038";
		public const string MISSIONSKIP_TIER37_GOOD_ITEM_ID = "Mission_Skip_037";
		public const string MISSIONSKIP_TIER36_GOOD_ITEM_ID = "Mission_Skip_036";
		public const string MISSIONSKIP_TIER35_GOOD_ITEM_ID = "Mission_Skip_035";
		public const string MISSIONSKIP_TIER34_GOOD_ITEM_ID = "Mission_Skip_034";
		public const string MISSIONSKIP_TIER33_GOOD_ITEM_ID = "Mission_Skip_033";
		public const string MISSIONSKIP_TIER32_GOOD_ITEM_ID = "Mission_Skip_032";
		public const string MISSIONSKIP_TIER31_GOOD_ITEM_ID = "Mission_Skip_031";
		public const string MISSIONSKIP_TIER30_GOOD_ITEM_ID = "Mission_Skip_030";
		public const string MISSIONSKIP_TIER29_GOOD_ITEM_ID = "Mission_Skip_029";
		public const string MISSIONSKIP_TIER28_GOOD_ITEM_ID = "Mission_Skip_028";
		public const string MISSIONSKIP_TIER27_GOOD_ITEM_ID = "Mission_Skip_027";
		public const string MISSIONSKIP_TIER26_GOOD_ITEM_ID = "Mission_Skip_026";
		public const string MISSIONSKIP_TIER25_GOOD_ITEM_ID = "Mission_Skip_025";
		public const string MISSIONSKIP_TIER24_GOOD_ITEM_ID = "Mission_Skip_024";
		public const string MISSIONSKIP_TIER23_GOOD_ITEM_ID = "Mission_Skip_023";
		public const string MISSIONSKIP_TIER22_GOOD_ITEM_ID = "Mission_Skip_022";
		public const string MISSIONSKIP_TIER21_GOOD_ITEM_ID = "Mission_Skip_021";
		public const string MISSIONSKIP_TIER20_GOOD_ITEM_ID = "Mission_Skip_020";
		public const string MISSIONSKIP_TIER19_GOOD_ITEM_ID = "Mission_Skip_019";
		public const string MISSIONSKIP_TIER18_GOOD_ITEM_ID = "Mission_Skip_018";
		public const string MISSIONSKIP_TIER17_GOOD_ITEM_ID = "Mission_Skip_017";
		public const string MISSIONSKIP_TIER16_GOOD_ITEM_ID = "Mission_Skip_016";
		public const string MISSIONSKIP_TIER15_GOOD_ITEM_ID = "Mission_Skip_015";
		public const string MISSIONSKIP_TIER14_GOOD_ITEM_ID = "Mission_Skip_014";
		public const string MISSIONSKIP_TIER13_GOOD_ITEM_ID = "Mission_Skip_013";
		public const string MISSIONSKIP_TIER12_GOOD_ITEM_ID = "Mission_Skip_012";
		public const string MISSIONSKIP_TIER11_GOOD_ITEM_ID = "Mission_Skip_011";
		public const string MISSIONSKIP_TIER10_GOOD_ITEM_ID = "Mission_Skip_010";
		public const string MISSIONSKIP_TIER9_GOOD_ITEM_ID = "Mission_Skip_009";
		public const string MISSIONSKIP_TIER8_GOOD_ITEM_ID = "Mission_Skip_008";
		public const string MISSIONSKIP_TIER7_GOOD_ITEM_ID = "Mission_Skip_007";
		public const string MISSIONSKIP_TIER6_GOOD_ITEM_ID = "Mission_Skip_006";
		public const string MISSIONSKIP_TIER5_GOOD_ITEM_ID = "Mission_Skip_005";
		public const string MISSIONSKIP_TIER4_GOOD_ITEM_ID = "Mission_Skip_004";
		public const string MISSIONSKIP_TIER3_GOOD_ITEM_ID = "Mission_Skip_003";
		public const string MISSIONSKIP_TIER2_GOOD_ITEM_ID = "Mission_Skip_002";
		public const string MISSIONSKIP_TIER1_GOOD_ITEM_ID = "Mission_Skip_001";
		#endregion
		
		#region Daily Play good ID's
		
		/// <summary>
		/// Daily play ids use two-digit suffixes from "DailyPlay_01" to "DailyPlay_10" and are
		/// declared from day 10 down. The category lists them in that same downward order, while
		/// the goods region and GetGoods run upward from day 1.
		/// </summary>
		public const string DAILYPLAY_DAY10_GOOD_ITEM_ID = "DailyPlay_10";		
		public const string DAILYPLAY_DAY9_GOOD_ITEM_ID = "DailyPlay_09";		
		public const string DAILYPLAY_DAY8_GOOD_ITEM_ID = "DailyPlay_08";		
		public const string DAILYPLAY_DAY7_GOOD_ITEM_ID = "DailyPlay_07";		
		public const string DAILYPLAY_DAY6_GOOD_ITEM_ID = "DailyPlay_06";		
		public const string DAILYPLAY_DAY5_GOOD_ITEM_ID = "DailyPlay_05";		
		public const string DAILYPLAY_DAY4_GOOD_ITEM_ID = "DailyPlay_04";		
		public const string DAILYPLAY_DAY3_GOOD_ITEM_ID = "DailyPlay_03";		
		public const string DAILYPLAY_DAY2_GOOD_ITEM_ID = "DailyPlay_02";		
		public const string DAILYPLAY_DAY1_GOOD_ITEM_ID = "DailyPlay_01";		
		#endregion
		
		#region Daily Challenge good ID's
		
		/// <summary>
		/// Daily challenge ids cover five days, use a "Day" prefix with two-digit numbers, and are
		/// declared from day 5 down.
		/// </summary>
		public const string DAILYCHALLENGE_DAY5_GOOD_ITEM_ID = "DailyChallenge_Day05";	
		public const string DAILYCHALLENGE_DAY4_GOOD_ITEM_ID = "DailyChallenge_Day04";	
		public const string DAILYCHALLENGE_DAY3_GOOD_ITEM_ID = "DailyChallenge_Day03";	
		public const string DAILYCHALLENGE_DAY2_GOOD_ITEM_ID = "DailyChallenge_Day02";	
		public const string DAILYCHALLENGE_DAY1_GOOD_ITEM_ID = "DailyChallenge_Day01";	
		#endregion
		
		/// <summary>
		/// Empty constructor. The catalogue lives entirely in static fields, so there is nothing to
		/// set up per instance.
		/// </summary>
		public FatStore()
		{
		}
		
		#region Currencies
		/// <summary>
		/// All six currencies are created with an empty description. This currency is named
		/// "Diamonds" in every player-facing text here, while the constants and ids call it gems.
		/// It is the most common price currency in the catalogue.
		/// </summary>
		public static VirtualCurrency GEMS_CURRENCY = new VirtualCurrency(
			"Diamonds",
			"",
			GEMS_CURRENCY_ITEM_ID
			);
		
		/// <summary>
		/// Microfilms are the second general currency. They pay for continues, starting area
		/// unlocks, the gadget base unlocks and many characters, and they are credited by the five
		/// underscore-prefixed packs.
		/// </summary>
		public static VirtualCurrency MICROFILMS_CURRENCY = new VirtualCurrency(
			"Microfilms",
			"",
			MICROFILMS_CURRENCY_ITEM_ID
			);
		
		/// <summary>
		/// Each blocky currency pays for exactly one character: Blocky Dash and Blocky Riley at 100
		/// units each. Apart from those two characters, only mystery box prize goods are priced in
		/// these currencies.
		/// </summary>
		public static VirtualCurrency BLOCKYDASH_CURRENCY = new VirtualCurrency(
			"Dash Blocks",
			"",
			BLOCKYDASH_CURRENCY_ITEM_ID
			);
		
		public static VirtualCurrency BLOCKYRILEY_CURRENCY = new VirtualCurrency(
			"Riley Blocks",
			"",
			BLOCKYRILEY_CURRENCY_ITEM_ID
			);
		
		/// <summary>
		/// The swimsuit currencies mirror the blocky pair. Summer Dash and Summer Goodtug each cost
		/// 100 of their own currency, and the small, medium and large prize goods are the only
		/// other items priced in them.
		/// </summary>
		public static VirtualCurrency SWIMSUIT_DASH_CURRENCY = new VirtualCurrency(
			"Dash Summer Tokens",
			"",
			SWIMSUIT_DASH_CURRENCY_ITEM_ID
			);
		
		public static VirtualCurrency SWIMSUIT_GOODTUG_CURRENCY = new VirtualCurrency(
			"Goodtug Summer Token",
			"",
			SWIMSUIT_GOODTUG_CURRENCY_ITEM_ID
			);
		#endregion
		
		#region Currency packs
		/// <summary>
		/// A currency pack credits currencyAmount units of the currency named by the following
		/// argument once the market purchase completes; here that is 7500 diamonds. The "7,500"
		/// string is only the description and mirrors that amount, so the two must be edited
		/// together. The 0.99 is the price recorded in the catalogue alongside BAG_OF_PRODUCT_ID.
		/// </summary>
		public static VirtualCurrencyPack BAG_OF_PACK = new VirtualCurrencyPack(
			"Bag of Diamonds",
			"7,500", 
			BAG_OF_PACK_ITEM_ID,
			7500,
			GEMS_CURRENCY_ITEM_ID,
			new PurchaseWithMarket(new MarketItem(BAG_OF_PRODUCT_ID, 0.99))
			);
		
		/// <summary>
		/// Diamonds per dollar rise from the bag to the pile: the bag gives 7500 / 0.99 ≈ 7576, the
		/// case 45000 / 3.99 ≈ 11278, and the pile 90000 / 6.99 ≈ 12876.
		/// </summary>
		public static VirtualCurrencyPack CASE_OF_PACK = new VirtualCurrencyPack(
			"Case of Diamonds",
			"45,000", 
			CASE_OF_PACK_ITEM_ID,
			45000,
			GEMS_CURRENCY_ITEM_ID,
			new PurchaseWithMarket(new MarketItem(CASE_OF_PRODUCT_ID, 3.99))
			);
		
		public static VirtualCurrencyPack PILE_OF_PACK = new VirtualCurrencyPack(
			"Pile of Diamonds",
			"90,000", 
			PILE_OF_PACK_ITEM_ID,
			90000,
			GEMS_CURRENCY_ITEM_ID,
			new PurchaseWithMarket(new MarketItem(PILE_OF_PRODUCT_ID, 6.99))
			);
		
		/// <summary>
		/// The crate gives fewer diamonds per dollar than the pile, 300000 / 28.99 ≈ 10348, and the
		/// vault then gives 750000 / 59.99 ≈ 12502. The rate therefore does not rise steadily
		/// across the five sizes, which matters when tuning one pack without the others.
		/// </summary>
		public static VirtualCurrencyPack CRATE_OF_PACK = new VirtualCurrencyPack(
			"Crate of Diamonds",
			"300,000", 
			CRATE_OF_PACK_ITEM_ID,
			300000,
			GEMS_CURRENCY_ITEM_ID,
			new PurchaseWithMarket(new MarketItem(CRATE_OF_PRODUCT_ID, 28.99))
			);
		
		/// <summary>
		/// 750000 is the largest single currency grant in the catalogue and fits easily in an int.
		/// </summary>
		public static VirtualCurrencyPack VAULT_OF_PACK = new VirtualCurrencyPack(
			"Vault of Diamonds",
			"750,000", 
			VAULT_OF_PACK_ITEM_ID,
			750000,
			GEMS_CURRENCY_ITEM_ID,
			new PurchaseWithMarket(new MarketItem(VAULT_OF_PRODUCT_ID, 59.99))
			);
		
		/// <summary>
		/// The microfilm packs reuse the diamond packs' five market prices: 10 for 0.99, 60 for
		/// 3.99, 120 for 6.99, 400 for 28.99 and 850 for 59.99. Their product ids form a separate
		/// appack1 to appack5 series.
		/// </summary>
		public static VirtualCurrencyPack _BAG_OF_PACK = new VirtualCurrencyPack(
			"Bag of Microfilms",
			"10", 
			_BAG_OF_PACK_ITEM_ID,
			10,
			MICROFILMS_CURRENCY_ITEM_ID,
			new PurchaseWithMarket(new MarketItem(_BAG_OF_PRODUCT_ID, 0.99))
			);
		
		public static VirtualCurrencyPack _CASE_OF_PACK = new VirtualCurrencyPack(
			"Case of Microfilms",
			"60", 
			_CASE_OF_PACK_ITEM_ID,
			60,
			MICROFILMS_CURRENCY_ITEM_ID,
			new PurchaseWithMarket(new MarketItem(_CASE_OF_PRODUCT_ID, 3.99))
			);
		
		public static VirtualCurrencyPack _PILE_OF_PACK = new VirtualCurrencyPack(
			"Pile of Microfilms",
			"120", 
			_PILE_OF_PACK_ITEM_ID,
			120,
			MICROFILMS_CURRENCY_ITEM_ID,
			new PurchaseWithMarket(new MarketItem(_PILE_OF_PRODUCT_ID, 6.99))
			);
		
		public static VirtualCurrencyPack _CRATE_OF_PACK = new VirtualCurrencyPack(
			"Crate of Microfilms",
			"400", 
			_CRATE_OF_PACK_ITEM_ID,
			400,
			MICROFILMS_CURRENCY_ITEM_ID,
			new PurchaseWithMarket(new MarketItem(_CRATE_OF_PRODUCT_ID, 28.99))
			);
		
		/// <summary>
		/// The vault's 850 microfilms equal the price of Golden Goodtug and of Golden Dash, the two
		/// most expensive microfilm-priced goods in the catalogue.
		/// </summary>
		public static VirtualCurrencyPack _VAULT_OF_PACK = new VirtualCurrencyPack(
			"Vault of Microfilms",
			"850", 
			_VAULT_OF_PACK_ITEM_ID,
			850,
			MICROFILMS_CURRENCY_ITEM_ID,
			new PurchaseWithMarket(new MarketItem(_VAULT_OF_PRODUCT_ID, 59.99))
			);
		#endregion
		
		#region Upgrade Goods
		/// <summary>
		/// Each gadget base is a LifetimeVG priced at 0 microfilms, with "Unlock early" as its
		/// description. The six UpgradeVG levels below name this base id as the good they upgrade.
		/// GetGoods lists the five bases ahead of all thirty levels.
		/// </summary>
		public static VirtualGood JETPACK_ITEM_BASE = new LifetimeVG(
			"Jetpack", 
			"Unlock early",
			JETPACK_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 0)
		);

		/// <summary>
		/// The UpgradeVG arguments are, in order: the upgraded good, the next level, the previous
		/// level, the name, the description, the level's own id and its price. Level 1 leaves the
		/// previous slot empty and level 6 leaves the next slot empty, marking the two ends. Every
		/// level in between points both ways, so inserting a level means editing both of its
		/// neighbours.
		/// </summary>
		public static VirtualGood JETPACK_ITEM_BASE_UPGRADE_1 = new UpgradeVG(
			JETPACK_GOOD_ITEM_ID,
			JETPACK_UPGRADE_ITEM_ID_2,
			"",
			"Jetpack",
			"Fly for longer",
			JETPACK_UPGRADE_ITEM_ID_1,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 750)
			);

		/// <summary>
		/// Level costs are the same for all five gadgets: 750, 1500, 4000, 10000, 30000 and 60000
		/// diamonds. Fully upgrading one gadget therefore costs 750 + 1500 + 4000 + 10000 + 30000 +
		/// 60000 = 106250 diamonds, and all five cost 531250.
		/// </summary>
		public static VirtualGood JETPACK_ITEM_BASE_UPGRADE_2 = new UpgradeVG(
			JETPACK_GOOD_ITEM_ID,
			JETPACK_UPGRADE_ITEM_ID_3,
			JETPACK_UPGRADE_ITEM_ID_1,
			"Jetpack",
			"Fly for longer",
			JETPACK_UPGRADE_ITEM_ID_2,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 1500)
			);

		public static VirtualGood JETPACK_ITEM_BASE_UPGRADE_3 = new UpgradeVG(
			JETPACK_GOOD_ITEM_ID,
			JETPACK_UPGRADE_ITEM_ID_4,
			JETPACK_UPGRADE_ITEM_ID_2,
			"Jetpack",
			"Fly for longer",
			JETPACK_UPGRADE_ITEM_ID_3,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 4000)
			);

		/// <summary>
		/// Level 4 names 005 as next and 003 as previous. These are plain strings the compiler
		/// cannot check, so a wrong neighbour id would mislink the chain with no build error.
		/// </summary>
		public static VirtualGood JETPACK_ITEM_BASE_UPGRADE_4 = new UpgradeVG(
			JETPACK_GOOD_ITEM_ID,
			JETPACK_UPGRADE_ITEM_ID_5,
			JETPACK_UPGRADE_ITEM_ID_3,
			"Jetpack",
			"Fly for longer",
			JETPACK_UPGRADE_ITEM_ID_4,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 10000)
			);

		public static VirtualGood JETPACK_ITEM_BASE_UPGRADE_5 = new UpgradeVG(
			JETPACK_GOOD_ITEM_ID, 
			JETPACK_UPGRADE_ITEM_ID_6, 
			JETPACK_UPGRADE_ITEM_ID_4,
			"Jetpack",
			"Fly for longer",
			JETPACK_UPGRADE_ITEM_ID_5,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 30000)
		);
		
		/// <summary>
		/// Top level of the jetpack chain. Its next slot is empty and no level names 006 as
		/// previous, so the chain ends here at 60000 diamonds.
		/// </summary>
		public static VirtualGood JETPACK_ITEM_BASE_UPGRADE_6 = new UpgradeVG(
			JETPACK_GOOD_ITEM_ID, 
			"", 
			JETPACK_UPGRADE_ITEM_ID_5,
			"Jetpack",
			"Fly for longer",
			JETPACK_UPGRADE_ITEM_ID_6,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 60000)
		);
		
		/// <summary>
		/// The magnet base and its six levels repeat the jetpack layout exactly, differing only in
		/// the names, the description text and the ids.
		/// </summary>
		public static VirtualGood MAGNET_ITEM_BASE = new LifetimeVG(
			"Magnet", 
			"Unlock early",
			MAGNET_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 0)
		);

		/// <summary>
		/// Magnet level 1 costs 750 diamonds and leaves the previous slot empty, like every level 1
		/// in this region.
		/// </summary>
		public static VirtualGood MAGNET_ITEM_BASE_UPGRADE_1 = new UpgradeVG(
			MAGNET_GOOD_ITEM_ID,
			MAGNET_UPGRADE_ITEM_ID_2,
			"",
			"Magnet",
			"Attract Diamonds for longer",
			MAGNET_UPGRADE_ITEM_ID_1,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 750)
			);

		public static VirtualGood MAGNET_ITEM_BASE_UPGRADE_2 = new UpgradeVG(
			MAGNET_GOOD_ITEM_ID,
			MAGNET_UPGRADE_ITEM_ID_3,
			MAGNET_UPGRADE_ITEM_ID_1,
			"Magnet",
			"Attract Diamonds for longer",
			MAGNET_UPGRADE_ITEM_ID_2,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 1500)
			);

		public static VirtualGood MAGNET_ITEM_BASE_UPGRADE_3 = new UpgradeVG(
			MAGNET_GOOD_ITEM_ID,
			MAGNET_UPGRADE_ITEM_ID_4,
			MAGNET_UPGRADE_ITEM_ID_2,
			"Magnet",
			"Attract Diamonds for longer",
			MAGNET_UPGRADE_ITEM_ID_3,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 4000)
			);

		public static VirtualGood MAGNET_ITEM_BASE_UPGRADE_4 = new UpgradeVG(
			MAGNET_GOOD_ITEM_ID,
			MAGNET_UPGRADE_ITEM_ID_5,
			MAGNET_UPGRADE_ITEM_ID_3,
			"Magnet",
			"Attract Diamonds for longer",
			MAGNET_UPGRADE_ITEM_ID_4,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 10000)
			);

		public static VirtualGood MAGNET_ITEM_BASE_UPGRADE_5 = new UpgradeVG(
			MAGNET_GOOD_ITEM_ID, 
			MAGNET_UPGRADE_ITEM_ID_6, 
			MAGNET_UPGRADE_ITEM_ID_4,
			"Magnet",
			"Attract Diamonds for longer",
			MAGNET_UPGRADE_ITEM_ID_5,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 30000)
		);
		
		/// <summary>
		/// Magnet level 6 closes the chain with an empty next slot at 60000 diamonds.
		/// </summary>
		public static VirtualGood MAGNET_ITEM_BASE_UPGRADE_6 = new UpgradeVG(
			MAGNET_GOOD_ITEM_ID, 
			"", 
			MAGNET_UPGRADE_ITEM_ID_5,
			"Magnet",
			"Attract Diamonds for longer",
			MAGNET_UPGRADE_ITEM_ID_6,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 60000)
		);
		
		/// <summary>
		/// Slow-Mo follows the same six-level scheme. Its category is named "SloMo" and its
		/// constant is SLOMO_CATEGORY, spelled differently from the SLOWMO ids, so search both
		/// spellings.
		/// </summary>
		public static VirtualGood SLOWMO_ITEM_BASE = new LifetimeVG(
			"Slow-Mo", 
			"Unlock early",
			SLOWMO_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 0)
		);

		public static VirtualGood SLOWMO_ITEM_BASE_UPGRADE_1 = new UpgradeVG(
			SLOWMO_GOOD_ITEM_ID,
			SLOWMO_UPGRADE_ITEM_ID_2,
			"",
			"Slow-Mo",
			"Slow time for longer",
			SLOWMO_UPGRADE_ITEM_ID_1,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 750)
			);

		public static VirtualGood SLOWMO_ITEM_BASE_UPGRADE_2 = new UpgradeVG(
			SLOWMO_GOOD_ITEM_ID,
			SLOWMO_UPGRADE_ITEM_ID_3,
			SLOWMO_UPGRADE_ITEM_ID_1,
			"Slow-Mo",
			"Slow time for longer",
			SLOWMO_UPGRADE_ITEM_ID_2,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 1500)
			);

		public static VirtualGood SLOWMO_ITEM_BASE_UPGRADE_3 = new UpgradeVG(
			SLOWMO_GOOD_ITEM_ID,
			SLOWMO_UPGRADE_ITEM_ID_4,
			SLOWMO_UPGRADE_ITEM_ID_2,
			"Slow-Mo",
			"Slow time for longer",
			SLOWMO_UPGRADE_ITEM_ID_3,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 4000)
			);

		public static VirtualGood SLOWMO_ITEM_BASE_UPGRADE_4 = new UpgradeVG(
			SLOWMO_GOOD_ITEM_ID,
			SLOWMO_UPGRADE_ITEM_ID_5,
			SLOWMO_UPGRADE_ITEM_ID_3,
			"Slow-Mo",
			"Slow time for longer",
			SLOWMO_UPGRADE_ITEM_ID_4,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 10000)
			);

		public static VirtualGood SLOWMO_ITEM_BASE_UPGRADE_5 = new UpgradeVG(
			SLOWMO_GOOD_ITEM_ID, 
			SLOWMO_UPGRADE_ITEM_ID_6, 
			SLOWMO_UPGRADE_ITEM_ID_4,
			"Slow-Mo",
			"Slow time for longer",
			SLOWMO_UPGRADE_ITEM_ID_5,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 30000)
		);
		
		public static VirtualGood SLOWMO_ITEM_BASE_UPGRADE_6 = new UpgradeVG(
			SLOWMO_GOOD_ITEM_ID, 
			"", 
			SLOWMO_UPGRADE_ITEM_ID_5,
			"Slow-Mo",
			"Slow time for longer",
			SLOWMO_UPGRADE_ITEM_ID_6,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 60000)
		);
		
		/// <summary>
		/// The cloak base has the display name "Invisible Cloak" and uses the same zero-microfilm
		/// unlock and six-level chain as the other gadgets.
		/// </summary>
		public static VirtualGood CLOAK_ITEM_BASE = new LifetimeVG(
			"Invisible Cloak", 
			"Unlock early",
			CLOAK_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 0)
		);

		public static VirtualGood CLOAK_ITEM_BASE_UPGRADE_1 = new UpgradeVG(
			CLOAK_GOOD_ITEM_ID,
			CLOAK_UPGRADE_ITEM_ID_2,
			"",
			"Invisible Cloak",
			"Invincible for longer",
			CLOAK_UPGRADE_ITEM_ID_1,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 750)
			);

		public static VirtualGood CLOAK_ITEM_BASE_UPGRADE_2 = new UpgradeVG(
			CLOAK_GOOD_ITEM_ID,
			CLOAK_UPGRADE_ITEM_ID_3,
			CLOAK_UPGRADE_ITEM_ID_1,
			"Invisible Cloak",
			"Invincible for longer",
			CLOAK_UPGRADE_ITEM_ID_2,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 1500)
			);

		public static VirtualGood CLOAK_ITEM_BASE_UPGRADE_3 = new UpgradeVG(
			CLOAK_GOOD_ITEM_ID,
			CLOAK_UPGRADE_ITEM_ID_4,
			CLOAK_UPGRADE_ITEM_ID_2,
			"Invisible Cloak",
			"Invincible for longer",
			CLOAK_UPGRADE_ITEM_ID_3,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 4000)
			);

		public static VirtualGood CLOAK_ITEM_BASE_UPGRADE_4 = new UpgradeVG(
			CLOAK_GOOD_ITEM_ID,
			CLOAK_UPGRADE_ITEM_ID_5,
			CLOAK_UPGRADE_ITEM_ID_3,
			"Invisible Cloak",
			"Invincible for longer",
			CLOAK_UPGRADE_ITEM_ID_4,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 10000)
			);

		public static VirtualGood CLOAK_ITEM_BASE_UPGRADE_5 = new UpgradeVG(
			CLOAK_GOOD_ITEM_ID, 
			CLOAK_UPGRADE_ITEM_ID_6, 
			CLOAK_UPGRADE_ITEM_ID_4,
			"Invisible Cloak",
			"Invincible for longer",
			CLOAK_UPGRADE_ITEM_ID_5,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 30000)
		);
		
		public static VirtualGood CLOAK_ITEM_BASE_UPGRADE_6 = new UpgradeVG(
			CLOAK_GOOD_ITEM_ID, 
			"", 
			CLOAK_UPGRADE_ITEM_ID_5,
			"Invisible Cloak",
			"Invincible for longer",
			CLOAK_UPGRADE_ITEM_ID_6,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 60000)
		);
		
		/// <summary>
		/// The multiplier gadget is the last of the five chains. Its category "Multiplier Gadget"
		/// is separate from the "Multipliers" category, which holds the single-use +5 multiplier.
		/// </summary>
		public static VirtualGood MULTIPLIER_GADGET_ITEM_BASE = new LifetimeVG(
			"Multiplier Gadget", 
			"Unlock early",
			MULTIPLIER_GADGET_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 0)
		);

		public static VirtualGood MULTIPLIER_GADGET_ITEM_BASE_UPGRADE_1 = new UpgradeVG(
			MULTIPLIER_GADGET_GOOD_ITEM_ID,
			MULTIPLIER_GADGET_UPGRADE_ITEM_ID_2,
			"",
			"Multiplier Gadget",
			"Multiply score for longer",
			MULTIPLIER_GADGET_UPGRADE_ITEM_ID_1,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 750)
			);

		public static VirtualGood MULTIPLIER_GADGET_ITEM_BASE_UPGRADE_2 = new UpgradeVG(
			MULTIPLIER_GADGET_GOOD_ITEM_ID,
			MULTIPLIER_GADGET_UPGRADE_ITEM_ID_3,
			MULTIPLIER_GADGET_UPGRADE_ITEM_ID_1,
			"Multiplier Gadget",
			"Multiply score for longer",
			MULTIPLIER_GADGET_UPGRADE_ITEM_ID_2,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 1500)
			);

		public static VirtualGood MULTIPLIER_GADGET_ITEM_BASE_UPGRADE_3 = new UpgradeVG(
			MULTIPLIER_GADGET_GOOD_ITEM_ID,
			MULTIPLIER_GADGET_UPGRADE_ITEM_ID_4,
			MULTIPLIER_GADGET_UPGRADE_ITEM_ID_2,
			"Multiplier Gadget",
			"Multiply score for longer",
			MULTIPLIER_GADGET_UPGRADE_ITEM_ID_3,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 4000)
			);

		public static VirtualGood MULTIPLIER_GADGET_ITEM_BASE_UPGRADE_4 = new UpgradeVG(
			MULTIPLIER_GADGET_GOOD_ITEM_ID,
			MULTIPLIER_GADGET_UPGRADE_ITEM_ID_5,
			MULTIPLIER_GADGET_UPGRADE_ITEM_ID_3,
			"Multiplier Gadget",
			"Multiply score for longer",
			MULTIPLIER_GADGET_UPGRADE_ITEM_ID_4,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 10000)
			);

		public static VirtualGood MULTIPLIER_GADGET_ITEM_BASE_UPGRADE_5 = new UpgradeVG(
			MULTIPLIER_GADGET_GOOD_ITEM_ID, 
			MULTIPLIER_GADGET_UPGRADE_ITEM_ID_6, 
			MULTIPLIER_GADGET_UPGRADE_ITEM_ID_4,
			"Multiplier Gadget",
			"Multiply score for longer",
			MULTIPLIER_GADGET_UPGRADE_ITEM_ID_5,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 30000)
		);
		
		public static VirtualGood MULTIPLIER_GADGET_ITEM_BASE_UPGRADE_6 = new UpgradeVG(
			MULTIPLIER_GADGET_GOOD_ITEM_ID, 
			"", 
			MULTIPLIER_GADGET_UPGRADE_ITEM_ID_5,
			"Multiplier Gadget",
			"Multiply score for longer",
			MULTIPLIER_GADGET_UPGRADE_ITEM_ID_6,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 60000)
		);
		#endregion

		#region Characters
		/// <summary>
		/// Characters are EquippableVG goods using the CATEGORY model: equipping one unequips any
		/// other equippable good in the same VirtualCategory, so the Characters category list
		/// decides which characters exclude each other. The description is player-facing text, and
		/// nothing in this class applies the bonus it names.
		/// </summary>
		public static VirtualGood AGENT_DASH_SWIMSUIT_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Summer Dash", 
			"Double diamonds collected in the jungle.",
			AGENT_DASH_SWIMSUIT_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(SWIMSUIT_DASH_CURRENCY_ITEM_ID, 100 )
		);

		/// <summary>
		/// Blocky Riley is paid for in its own blocky currency, at 100 units, rather than in
		/// diamonds or microfilms.
		/// </summary>
		public static VirtualGood RILEY_BLOCKY_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Blocky Riley", 
			"Run through crates!",
			RILEY_BLOCKY_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(BLOCKYRILEY_CURRENCY_ITEM_ID, 100 )
		);
		
		public static VirtualGood BLOCKY_DASH_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Blocky Dash", 
			"Run through crates!",
			BLOCKY_DASH_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(BLOCKYDASH_CURRENCY_ITEM_ID, 100 )
			);
		
		/// <summary>
		/// Riley costs 50000 diamonds. Diamond-priced characters range from 5000 (Joanna Goodtug)
		/// to 170000 (Dash Junior).
		/// </summary>
		public static VirtualGood RILEY_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Riley", 
			"Magnet lasts 5 seconds longer.",
			RILEY_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 50000 )
		);

		public static VirtualGood RILEY_CAMO_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Camo Riley", 
			"The Invisibility Cloak lasts 3 seconds longer.",
			RILEY_CAMO_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 175 )
		);
		
		public static VirtualGood RILEY_RETRO_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Retro Riley", 
			"The Jetpack lasts 3 seconds longer.",
			RILEY_RETRO_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 25 )
		);

		/// <summary>
		/// At 170000 diamonds, Dash Junior has the highest diamond price of any character here,
		/// more than the 106250 needed to max out one gadget chain.
		/// </summary>
		public static VirtualGood DASH_JUNIOR_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Dash Junior", 
			"Jetpack collects Diamonds across all lanes.",
			DASH_JUNIOR_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 170000 )
		);

		/// <summary>
		/// Microfilm-priced characters range from 20 (Formal Bobajob) to 850 (Golden Goodtug and
		/// Golden Dash). Kungfu Junior sits at 80.
		/// </summary>
		public static VirtualGood DASH_JUNIOR_KUNGFU_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Kungfu Junior", 
			"Double score for smashing crates.",
			DASH_JUNIOR_KUNGFU_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 80 )
		);
		
		public static VirtualGood DASH_JUNIOR_FUTURE_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Future Junior", 
			"The Slow-Mo gadget lasts 5 seconds longer.",
			DASH_JUNIOR_FUTURE_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 125 )
		);

		/// <summary>
		/// Golden Goodtug exists twice: as this equippable good priced in microfilms, and as
		/// GOLDEN_GOODTUG_RMP_GOOD bought with real money. The two have different ids and so
		/// separate balances in the library.
		/// </summary>
		public static VirtualGood GOLDEN_GOODTUG_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Golden Goodtug", 
			"All gadgets last 5 seconds longer.",
			GOLDEN_GOODTUG_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 850 )
		);
		
		/// <summary>
		/// Golden Dash likewise has a real-money twin, GOLDEN_DASH_RMP_GOOD, with its own id. This
		/// equippable version costs 850 microfilms.
		/// </summary>
		public static VirtualGood GOLDEN_DASH_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Golden Dash", 
			"First continue is always free!",
			GOLDEN_DASH_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 850 )
		);
		
		public static VirtualGood THE_QUEEN_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"The Queen", 
			"+5 Score Multiplier.",
			THE_QUEEN_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 500 )
		);
		
		public static VirtualGood JAWBONE_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Jawbone", 
			"All gadgets last 5 seconds longer in the jungle.",
			JAWBONE_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 30000 )
		);

		public static VirtualGood JAWBONE_WRESTLER_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Wrestler Jawbone", 
			"Smash through crates in the town.",
			JAWBONE_WRESTLER_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 40 )
		);
		
		public static VirtualGood BOBAJOB_FORMAL_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Formal Bobajob", 
			"50% more diamonds collected in the town.",
			BOBAJOB_FORMAL_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 20 )
		);

		public static VirtualGood BOBAJOB_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Bobajob", 
			"+3 Score Multiplier.",
			BOBAJOB_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 15000 )
		);

		public static VirtualGood VISCOUNT_VOODOO_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Viscount Voodoo", 
			"The Slow-Mo gadget lasts 5 seconds longer.",
			VISCOUNT_VOODOO_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 120000 )
		);
		
		/// <summary>
		/// Dr. Quantumfinger costs 80000 diamonds here and also has a real-money lifetime twin
		/// under a separate id.
		/// </summary>
		public static VirtualGood DR__QUANTUMFINGER_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Dr. Quantumfinger", 
			"+5 Score Multiplier when running in the town.",
			DR__QUANTUMFINGER_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 80000 )
		);
		
		public static VirtualGood BIKINI_GOODTUG_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Summer Goodtug", 
			"Double diamonds collected in the jungle.",
			BIKINI_GOODTUG_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(SWIMSUIT_GOODTUG_CURRENCY_ITEM_ID, 100 )
		);
		
		public static VirtualGood RETRO_GOODTUG_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,
			"Retro Goodtug",
			"All gadgets last 5 seconds longer in the town.",
			RETRO_GOODTUG_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 65)
			);
		
		public static VirtualGood CATGIRL_GOODTUG_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,
			"Catgirl Goodtug",
			"The Jetpack lasts 5 seconds longer.",
			CATGIRL_GOODTUG_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 25)
			);
		
		public static VirtualGood AVIATOR_GOODTUG_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,
			"Aviator Goodtug",
			"+5 Score Multiplier when running in the jungle.",
			AVIATOR_GOODTUG_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 50)
			);
		
		public static VirtualGood JOANNA_GOODTUG_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Joanna Goodtug", 
			"+1 Score Multiplier.",
			JOANNA_GOODTUG_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 5000 )
		);
		
		public static VirtualGood SPY_GEAR_DASH_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Spy Gear Dash", 
			"All gadgets last 5 seconds longer in the snow.",
			SPY_GEAR_DASH_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 150 )
		);
		
		public static VirtualGood DINNER_JACKET_DASH_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Dinner Jacket Dash", 
			"+5 Score Multiplier when running in the snow.",
			DINNER_JACKET_DASH_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 200 )
		);
		
		public static VirtualGood GROOVY_OUTFIT_DASH_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Groovy Outfit Dash", 
			"The Invisibility Cloak lasts 5 seconds longer.",
			GROOVY_OUTFIT_DASH_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 250 )
		);
		
		/// <summary>
		/// Agent Dash and Bobajob share the same price of 15000 diamonds.
		/// </summary>
		public static VirtualGood AGENT_DASH_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Agent Dash", 
			"Standard issue Agent!",
			AGENT_DASH_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 15000 )
		);
		
		/// <summary>
		/// Weapons also use the CATEGORY model but belong to the Weapons category, so they swap
		/// only with each other. Both weapons have empty descriptions and are priced in diamonds,
		/// at 10000 and 25000.
		/// </summary>
		public static VirtualGood SILENCED_GUN_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Silenced Gun", 
			"",
			SILENCED_GUN_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 10000 )
		);
		
		public static VirtualGood GOLDEN_GUN_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Golden Gun", 
			"",
			GOLDEN_GUN_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 25000 )
		);
		
		/// <summary>
		/// The real-money characters are LifetimeVG goods, not EquippableVG, even though their ids
		/// are listed in the Characters category. They can be owned but not equipped through the
		/// library, and each costs 6.99 through its own market product.
		/// </summary>
		public static VirtualGood QUANTUM_FINGER_RMP_GOOD = new LifetimeVG(
			"Quantum RMP", 
			"Legacy, Realmoney Quantum",
			DR__QUANTUMFINGER_RMP_GOOD_ITEM_ID,
			 new PurchaseWithMarket(new MarketItem( DR__QUANTUMFINGER_RMP_PRODUCT_ID, 6.99))
			
		);
		
		public static VirtualGood GOLDEN_DASH_RMP_GOOD = new LifetimeVG(
			"Golden Dash RMP", 
			"Legacy, Realmoney Golden Dash",
			GOLDEN_DASH_RMP_GOOD_ITEM_ID,
			 new PurchaseWithMarket(new MarketItem( GOLDEN_DASH_RMP_PRODUCT_ID, 6.99))
			
		);
		
		public static VirtualGood GOLDEN_GOODTUG_RMP_GOOD = new LifetimeVG(
			"Golden Goodtug RMP", 
			"Legacy, Realmoney Golden Goodtug",
			GOLDEN_GOODTUG_RMP_GOOD_ITEM_ID,
			 new PurchaseWithMarket(new MarketItem( GOLDEN_GOODTUG_RMP_PRODUCT_ID, 6.99))
			
		);
		
		#endregion
		
		#region Items
		/// <summary>
		/// A single-use good keeps a count that rises with each purchase and falls as units are
		/// used. The airdrop costs 2000 diamonds per unit and is also granted in fives and tens by
		/// the deal packs.
		/// </summary>
		public static VirtualGood AIRDROP_GOOD = new SingleUseVG(
			"Airdrop",
			"Parachute in style to the first villain base.",
			AIRDROP_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 2000)
		);
		
		/// <summary>
		/// A continue costs 1 microfilm per unit; it is the only single-use boost priced in
		/// microfilms. Deal packs grant 5 or 10 at once.
		/// </summary>
		public static VirtualGood CONTINUE_GOOD = new SingleUseVG(
			"Continue",
			"Continue running!",
			CONTINUE_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 1)
		);
		
		/// <summary>
		/// The +5 multiplier costs 3000 diamonds per single-use unit and is the only member of the
		/// Multipliers category.
		/// </summary>
		public static VirtualGood FIVEX_MULTIPLIER_GOOD = new SingleUseVG(
			"+5 Multiplier",
			"+5 multiplier increase for a single run",
			FIVEX_MULTIPLIER_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 3000)
		);

		/// <summary>
		/// The description contains a literal [SECONDS] token that nothing in this class replaces,
		/// so it appears as written unless the code showing the text swaps it out. The drone costs
		/// 500 diamonds.
		/// </summary>
		public static VirtualGood STANDARD_DRONE_GOOD = new SingleUseVG(
			"Drone",
			"This little guy protects you from crashing for [SECONDS] seconds",
			STANDARD_DRONE_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 500)
		);
		#endregion
		
		#region Mystery Box
		
		/// <summary>
		/// The briefcase costs 750 diamonds. It holds no reference to the prize goods below; they
		/// are related to it only through the shared category.
		/// </summary>
		public static VirtualGood MYSTERY_BOX_GOOD = new SingleUseVG(
			"Mystery Briefcase",
			"Open now to win a prize!",
			MYSTERY_BOX_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 750)
			);
		/// <summary>
		/// Each prize is a single-use good whose price is the only number attached to it. The tier
		/// prices are 100, 250, 500, 1000, 2500, 5000 and 100000 diamonds, so the step from tier 6
		/// to tier 7 is twentyfold.
		/// </summary>
		public static VirtualGood MYSTERY_BOX_PRIZE_TIER1_GEMS_GOOD = new SingleUseVG(
			"Mystery Prize - Tier 1 Diamonds",
			"Tier 1 Diamonds",
			MYSTERY_BOX_PRIZE_TIER1_GEMS_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 100)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_TIER2_GEMS_GOOD = new SingleUseVG(
			"Mystery Prize - Tier 2 Diamonds",
			"Tier 2 Diamonds",
			MYSTERY_BOX_PRIZE_TIER2_GEMS_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 250)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_TIER3_GEMS_GOOD = new SingleUseVG(
			"Mystery Prize - Tier 3 Diamonds",
			"Tier 3 Diamonds",
			MYSTERY_BOX_PRIZE_TIER3_GEMS_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 500)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_TIER4_GEMS_GOOD = new SingleUseVG(
			"Mystery Prize - Tier 4 Diamonds",
			"Tier 4 Diamonds",
			MYSTERY_BOX_PRIZE_TIER4_GEMS_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 1000)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_TIER5_GEMS_GOOD = new SingleUseVG(
			"Mystery Prize - Tier 5 Diamonds",
			"Tier 5 Diamonds",
			MYSTERY_BOX_PRIZE_TIER5_GEMS_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 2500)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_TIER6_GEMS_GOOD = new SingleUseVG(
			"Mystery Prize - Tier 6 Diamonds",
			"Tier 6 Diamonds",
			MYSTERY_BOX_PRIZE_TIER6_GEMS_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 5000)
			);
		/// <summary>
		/// Tier 7 is priced at 100000 diamonds, equal to the price of tier 1 through tier 6 many
		/// times over; treat it separately when rebalancing.
		/// </summary>
		public static VirtualGood MYSTERY_BOX_PRIZE_TIER7_GEMS_GOOD = new SingleUseVG(
			"Mystery Prize - Tier 7 Diamonds",
			"Tier 7 Diamonds",
			MYSTERY_BOX_PRIZE_TIER7_GEMS_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 100000)
			);
		/// <summary>
		/// Microfilm prizes are priced at 1, 2 and 3 microfilms for small, medium and large, while
		/// every character-currency prize below uses 1, 3 and 5.
		/// </summary>
		public static VirtualGood MYSTERY_BOX_PRIZE_SMALL_MICROFILMS_GOOD = new SingleUseVG(
			"Mystery Prize - Small Microfilms",
			"Small Microfilms",
			MYSTERY_BOX_PRIZE_SMALL_MICROFILMS_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 1)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_MEDIUM_MICROFILMS_GOOD = new SingleUseVG(
			"Mystery Prize - Medium Microfilms",
			"Medium Microfilms",
			MYSTERY_BOX_PRIZE_MEDIUM_MICROFILMS_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 2)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_LARGE_MICROFILMS_GOOD = new SingleUseVG(
			"Mystery Prize - Large Microfilms",
			"Large Microfilms",
			MYSTERY_BOX_PRIZE_LARGE_MICROFILMS_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 3)
			);
		/// <summary>
		/// The prize labels use the word DashCrafts; the only tie to the "Dash Blocks" currency is
		/// BLOCKYDASH_CURRENCY_ITEM_ID in the price.
		/// </summary>
		public static VirtualGood MYSTERY_BOX_PRIZE_SMALL_BLOCKYDASH_GOOD = new SingleUseVG(
			"Mystery Prize - Small DashCrafts",
			"Small DashCrafts",
			MYSTERY_BOX_PRIZE_SMALL_BLOCKYDASH_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(BLOCKYDASH_CURRENCY_ITEM_ID, 1)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_MEDIUM_BLOCKYDASH_GOOD = new SingleUseVG(
			"Mystery Prize - Medium DashCrafts",
			"Medium DashCrafts",
			MYSTERY_BOX_PRIZE_MEDIUM_BLOCKYDASH_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(BLOCKYDASH_CURRENCY_ITEM_ID, 3)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_LARGE_BLOCKYDASH_GOOD = new SingleUseVG(
			"Mystery Prize - Large DashCrafts",
			"Large DashCrafts",
			MYSTERY_BOX_PRIZE_LARGE_BLOCKYDASH_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(BLOCKYDASH_CURRENCY_ITEM_ID, 5)
			);
		/// <summary>
		/// The RileyCrafts labels are tied to the "Riley Blocks" currency only through
		/// BLOCKYRILEY_CURRENCY_ITEM_ID in the price.
		/// </summary>
		public static VirtualGood MYSTERY_BOX_PRIZE_SMALL_BLOCKYRILEY_GOOD = new SingleUseVG(
			"Mystery Prize - Small RileyCrafts",
			"Small RileyCrafts",
			MYSTERY_BOX_PRIZE_SMALL_BLOCKYRILEY_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(BLOCKYRILEY_CURRENCY_ITEM_ID, 1)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_MEDIUM_BLOCKYRILEY_GOOD = new SingleUseVG(
			"Mystery Prize - Medium RileyCrafts",
			"Medium RileyCrafts",
			MYSTERY_BOX_PRIZE_MEDIUM_BLOCKYRILEY_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(BLOCKYRILEY_CURRENCY_ITEM_ID, 3)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_LARGE_BLOCKYRILEY_GOOD = new SingleUseVG(
			"Mystery Prize - Large RileyCrafts",
			"Large RileyCrafts",
			MYSTERY_BOX_PRIZE_LARGE_BLOCKYRILEY_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(BLOCKYRILEY_CURRENCY_ITEM_ID, 5)
			);			
		/// <summary>
		/// The "Dash Spades" labels are tied to the swimsuit dash currency only through
		/// SWIMSUIT_DASH_CURRENCY_ITEM_ID.
		/// </summary>
		public static VirtualGood MYSTERY_BOX_PRIZE_SMALL_SWIMSUIT_DASH_GOOD = new SingleUseVG(
			"Mystery Prize - Small Dash Spades",
			"Small Dash Spades",
			MYSTERY_BOX_PRIZE_SMALL_SWIMSUIT_DASH_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(SWIMSUIT_DASH_CURRENCY_ITEM_ID, 1)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_MEDIUM_SWIMSUIT_DASH_GOOD = new SingleUseVG(
			"Mystery Prize - Medium Dash Spades",
			"Medium Dash Spades",
			MYSTERY_BOX_PRIZE_MEDIUM_SWIMSUIT_DASH_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(SWIMSUIT_DASH_CURRENCY_ITEM_ID, 3)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_LARGE_SWIMSUIT_DASH_GOOD = new SingleUseVG(
			"Mystery Prize - Large Dash Spades",
			"Large Dash Spades",
			MYSTERY_BOX_PRIZE_LARGE_SWIMSUIT_DASH_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(SWIMSUIT_DASH_CURRENCY_ITEM_ID, 5)
			);
		/// <summary>
		/// The "Goodtug Buckets" labels are tied to the swimsuit goodtug currency only through
		/// SWIMSUIT_GOODTUG_CURRENCY_ITEM_ID.
		/// </summary>
		public static VirtualGood MYSTERY_BOX_PRIZE_SMALL_SWIMSUIT_GOODTUG_GOOD = new SingleUseVG(
			"Mystery Prize - Small Goodtug Buckets",
			"Small Goodtug Buckets",
			MYSTERY_BOX_PRIZE_SMALL_SWIMSUIT_GOODTUG_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(SWIMSUIT_GOODTUG_CURRENCY_ITEM_ID, 1)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_MEDIUM_SWIMSUIT_GOODTUG_GOOD = new SingleUseVG(
			"Mystery Prize - Medium Goodtug Buckets",
			"Medium Goodtug Buckets",
			MYSTERY_BOX_PRIZE_MEDIUM_SWIMSUIT_GOODTUG_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(SWIMSUIT_GOODTUG_CURRENCY_ITEM_ID, 3)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_LARGE_SWIMSUIT_GOODTUG_GOOD = new SingleUseVG(
			"Mystery Prize - Large Goodtug Buckets",
			"Large Goodtug Buckets",
			MYSTERY_BOX_PRIZE_LARGE_SWIMSUIT_GOODTUG_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(SWIMSUIT_GOODTUG_CURRENCY_ITEM_ID, 5)
			);
		/// <summary>
		/// These four prizes stand for goods (multipliers, airdrops, wallpapers and drones), and
		/// each carries the same price of 1 diamond. Unlike the currency prizes, their prices do
		/// not vary with a size.
		/// </summary>
		public static VirtualGood MYSTERY_BOX_PRIZE_FIVEX_MULTIPLIERS_GOOD = new SingleUseVG(
			"Mystery Prize - x5 Multipliers",
			"X5 Multipliers",
			MYSTERY_BOX_PRIZE_FIVEX_MULTIPLIERS_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 1)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_AIRDROPS_GOOD = new SingleUseVG(
			"Mystery Prize - AirDrops",
			"Airdrops",
			MYSTERY_BOX_PRIZE_AIRDROPS_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 1)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_WALLPAPERS_GOOD = new SingleUseVG(
			"Mystery Prize - Wallpapers",
			"Wallpapers",
			MYSTERY_BOX_PRIZE_WALLPAPERS_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 1)
			);
		public static VirtualGood MYSTERY_BOX_PRIZE_DRONES_GOOD = new SingleUseVG(
			"Mystery Prize - Drones",
			"Drones",
			MYSTERY_BOX_PRIZE_DRONES_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 1)
			);
		#endregion
		
		#region Wallpapers
		/// <summary>
		/// Wallpapers are lifetime goods at 10000 diamonds each. Their display names are "Kids",
		/// "Dash" and "Running", which do not match the constant names.
		/// </summary>
		public static VirtualGood SPY_DROP_GOOD = new LifetimeVG(
			"Kids", 
			"Kids Wallpaper",
			SPY_DROP_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 10000)
		);
		
		public static VirtualGood VILLIANS_GOOD = new LifetimeVG(
			"Dash", 
			"Dash Wallpaper",
			VILLIANS_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 10000)
		);

		public static VirtualGood SNOW_GOOD = new LifetimeVG(
			"Running", 
			"Running Wallpaper",
			SNOW_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 10000)
		);
		#endregion
		
		#region Starting Areas
		/// <summary>
		/// Starting area unlocks are lifetime goods priced in microfilms: jungle 0, town 15 and
		/// snow 25. The description mentions reaching a score multiplier as another way in, but the
		/// catalogue expresses only the microfilm price.
		/// </summary>
		public static VirtualGood JUNGLE_UNLOCK_GOOD = new LifetimeVG(
			"Start In Jungle", 
			"Achieve x3 or unlock now",
			JUNGLE_UNLOCK_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 0)
		);
		public static VirtualGood SNOW_UNLOCK_GOOD = new LifetimeVG(
			"Start In Snow", 
			"Achieve x10 or unlock now",
			SNOW_UNLOCK_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 25)
		);
		public static VirtualGood TOWN_UNLOCK_GOOD = new LifetimeVG(
			"Start In Town", 
			"Achieve x5 to unlock now",
			TOWN_UNLOCK_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 15)
		);
		/// <summary>
		/// The area goods are equippable under the CATEGORY model and each costs 200 diamonds. They
		/// share the StartingAreas category with the three unlock goods, but the unlocks are
		/// LifetimeVG and take no part in equipping, so equipping one area unequips only the other
		/// two.
		/// </summary>
		public static VirtualGood TOWN_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Town", 
			"Start in the Town",
			TOWN_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 200)
		);
		public static VirtualGood SNOW_AREA_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Snow", 
			"Start in the Snow",
			SNOW_AREA_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 200)
		);
		public static VirtualGood JUNGLE_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY, 
			"Jungle", 
			"Start in the Jungle",
			JUNGLE_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 200)
		);
		#endregion
		
		#region Special
		/// <summary>
		/// Diamond Doubler is a lifetime good bought for 4.99 through GEM_CLONER_PRODUCT_ID. Owning
		/// it is recorded as a balance on GEM_CLONER_GOOD_ITEM_ID; the doubling its description
		/// promises is not applied anywhere in this class.
		/// </summary>
		public static VirtualGood GEM_CLONER_GOOD = new LifetimeVG(
			"Diamond Doubler", 
			"Double all collected Diamonds!",
			GEM_CLONER_GOOD_ITEM_ID, 
			new PurchaseWithMarket(new MarketItem(GEM_CLONER_PRODUCT_ID, 4.99))
		);
		#endregion
		
		#region Gem Bundles
		/// <summary>
		/// Starter Pack costs 2.99. Its newline-separated description is the list shown to the
		/// player. The 20000 diamonds, 50 microfilms, 5 continues and 5 airdrops it lists reappear
		/// as the DealStarter goods; the jetpack level and the Bobajob character it lists have no
		/// deal good here.
		/// </summary>
		public static VirtualGood STARTER_PACK_GOOD = new LifetimeVG(
			"Starter Pack", 
			"5 Continues\nJetpack upgraded to Level 3\n5 Airdrops\nBobajob character unlocked\n20,000 Diamonds\n50 Microfilms",
			STARTER_PACK_GOOD_ITEM_ID, 
			new PurchaseWithMarket(new MarketItem(STARTER_PACK_PRODUCT_ID, 2.99))
		);
		
		/// <summary>
		/// Value Pack costs 3.99. The 15000 diamonds, 45 microfilms, 5 continues and 5 airdrops it
		/// lists match the DealValue goods; the magnet level and the Joanna character it lists have
		/// no deal good.
		/// </summary>
		public static VirtualGood VALUE_PACK_GOOD = new LifetimeVG(
			"Value Pack", 
			"Magnet upgraded to Level 3\n5 Continues\n5 Airdrops\nJoanna character unlocked\n15,000 Diamonds\n45 Microfilms",
			VALUE_PACK_GOOD_ITEM_ID, 
			new PurchaseWithMarket(new MarketItem(VALUE_PACK_PRODUCT_ID, 3.99))
		);

		/// <summary>
		/// Premium Pack costs 9.99. It lists 50000 diamonds, 100 microfilms, 10 continues and 10
		/// airdrops, matched by the DealPremium goods, plus a jetpack level and two characters that
		/// have no deal good.
		/// </summary>
		public static VirtualGood PREMIUM_PACK_GOOD = new LifetimeVG(
			"Premium Pack", 
			"Jetpack upgraded to Level 4\n10 Continues\n10 Airdrops\nSpy Gear character\nDr Quantumfinger character\n50,000 Diamonds\n100 Microfilms",
			PREMIUM_PACK_GOOD_ITEM_ID, 
			new PurchaseWithMarket(new MarketItem(PREMIUM_PACK_PRODUCT_ID, 9.99))
		);

		/// <summary>
		/// Bargain Pack costs 1.00. It lists 10 continues, 10 microfilms and 5000 diamonds, matched
		/// by the three DealBargain goods, and it is the only bundle without airdrops.
		/// </summary>
		public static VirtualGood BARGAIN_PACK_GOOD = new LifetimeVG(
			"Bargain Pack", 
			"10 Continues\n10 Microfilms\n5000 Diamonds",
			BARGAIN_PACK_GOOD_ITEM_ID, 
			new PurchaseWithMarket(new MarketItem(BARGAIN_PACK_PRODUCT_ID, 1.00))
		);
		#endregion
		
		#region Deals Goods
		/// <summary>
		/// Value goods are single-use goods whose price holds a bundle's currency figure. This one
		/// is priced at 50000 diamonds, the diamond count in the Premium Pack text. GetGoods lists
		/// all eight value goods ahead of the pack goods that reference them.
		/// </summary>
		public static VirtualGood DEALPREMIUM_GEM_VALUE = new SingleUseVG(
			"DealsPremium_GemValue",
			"Define the amount of gems given in the premium deals pack",
			DEALPREMIUM_GEM_VALUE_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 50000)
			);
		/// <summary>
		/// This pack grants 1 unit of the premium gem value good rather than diamonds directly, so
		/// the pack itself holds no diamond figure; that number is the price of
		/// DEALPREMIUM_GEM_VALUE. The pack's own price is 0 diamonds.
		/// </summary>
		public static VirtualGood DEALPREMIUM_GEMS_GOOD = new SingleUsePackVG(
			DEALPREMIUM_GEM_VALUE_GOOD_ITEM_ID, 
			1, 
			"DealPremium_Gems", 
			"", 
			DEALPREMIUM_GEMS_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 0)
		);		
		
		/// <summary>
		/// The premium microfilm value good is priced at 100 microfilms, the figure in the Premium
		/// Pack text.
		/// </summary>
		public static VirtualGood DEALPREMIUM_MICROFILM_VALUE = new SingleUseVG(
			"DealsPremium_MicrofilmValue",
			"Define the amount of gems given in the premium deals pack",
			DEALPREMIUM_MICROFILMS_VALUE_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 100)
			);
		/// <summary>
		/// Grants one unit of the 100-microfilm value good at a price of 0 microfilms.
		/// </summary>
		public static VirtualGood DEALPREMIUM_MICROFILMS_GOOD = new SingleUsePackVG(
			DEALPREMIUM_MICROFILMS_VALUE_GOOD_ITEM_ID, 
			1, 
			"DealPremium_Microfilms", 
			"", 
			DEALPREMIUM_MICROFILMS_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 0)
		);	
		
		/// <summary>
		/// Unlike the gem and microfilm packs, the airdrop and continue packs point straight at the
		/// boost goods, so the 10 here is the number of airdrops granted, not a count of value
		/// goods.
		/// </summary>
		public static VirtualGood DEALPREMIUM_AIRDROP_GOOD = new SingleUsePackVG(
			AIRDROP_GOOD_ITEM_ID, 
			10, 
			"DealPremium_Airdrop", 
			"", 
			DEALPREMIUM_AIRDROP_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 0)
		);
		
		/// <summary>
		/// Continues are granted 10 at a time by the Premium and Bargain deals and 5 at a time by
		/// the Value and Starter deals.
		/// </summary>
		public static VirtualGood DEALPREMIUM_CONTINUES_GOOD = new SingleUsePackVG(
			CONTINUE_GOOD_ITEM_ID, 
			10, 
			"DealPremium_Continues", 
			"", 
			DEALPREMIUM_CONTINUES_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 0)
		);

		/// <summary>
		/// The Value deal grants 5 units of AIRDROP_GOOD_ITEM_ID at a price of 0 diamonds.
		/// </summary>
		public static VirtualGood DEALVALUE_AIRDROP_GOOD = new SingleUsePackVG(
			AIRDROP_GOOD_ITEM_ID, 
			5, 
			"DealValue_Airdrop", 
			"", 
			DEALVALUE_AIRDROP_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 0)
		);
		
		public static VirtualGood DEALVALUE_CONTINUES_GOOD = new SingleUsePackVG(
			CONTINUE_GOOD_ITEM_ID, 
			5, 
			"DealValue_Continues", 
			"",
			DEALVALUE_CONTINUES_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 0)
		);

		/// <summary>
		/// The Value deal's diamond figure, 15000, is held as the price of this single-use good.
		/// </summary>
		public static VirtualGood DEALVALUE_GEM_VALUE = new SingleUseVG(
			"DealsValue_GemValue",
			"Define the amount of gems given in the Value deals pack",
			DEALVALUE_GEMS_VALUE_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 15000)
			);
		/// <summary>
		/// Grants one unit of the 15000-diamond value good.
		/// </summary>
		public static VirtualGood DEALVALUE_GEMS_GOOD = new SingleUsePackVG(
			DEALVALUE_GEMS_VALUE_GOOD_ITEM_ID, 
			1, 
			"DealValue_Gems", 
			"", 
			DEALVALUE_GEMS_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 0)
		);
		
		/// <summary>
		/// The Value deal's microfilm figure is 45, matching the Value Pack text.
		/// </summary>
		public static VirtualGood DEALVALUE_MICROFILM_VALUE = new SingleUseVG(
			"DealsValue_MicrofilmValue",
			"Define the amount of microfilms given in the Value deals pack",
			DEALVALUE_MICROFILMS_VALUE_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 45)
			);
		public static VirtualGood DEALVALUE_MICROFILMS_GOOD = new SingleUsePackVG(
			DEALVALUE_MICROFILMS_VALUE_GOOD_ITEM_ID, 
			1, 
			"DealValue_Microfilms", 
			"", 
			DEALVALUE_MICROFILMS_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 0)
		);
		
		/// <summary>
		/// The Starter deal grants 5 airdrops here and 5 continues in the next good, the same
		/// quantities as the Value deal.
		/// </summary>
		public static VirtualGood DEALSTARTER_AIRDROP_GOOD = new SingleUsePackVG(
			AIRDROP_GOOD_ITEM_ID, 
			5, 
			"DealStarter_Airdrop", 
			"", 
			DEALSTARTER_AIRDROP_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 0)
		);
		
		public static VirtualGood DEALSTARTER_CONTINUES_GOOD = new SingleUsePackVG(
			CONTINUE_GOOD_ITEM_ID, 
			5, 
			"DealStarter_Continues", 
			"",
			DEALSTARTER_CONTINUES_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 0)
		);

		/// <summary>
		/// The Starter deal's diamond figure is 20000, more than the Value deal's 15000, although
		/// the Starter Pack is the cheaper bundle at 2.99 against 3.99.
		/// </summary>
		public static VirtualGood DEALSTARTER_GEM_VALUE = new SingleUseVG(
			"DealsStarter_GemValue",
			"Define the amount of gems given in the Starter deals pack",
			DEALSTARTER_GEM_VALUE_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 20000)
			);
		public static VirtualGood DEALSTARTER_GEMS_GOOD = new SingleUsePackVG(
			DEALSTARTER_GEM_VALUE_GOOD_ITEM_ID, 
			1, 
			"DealStarter_Gems", 
			"", 
			DEALSTARTER_GEMS_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 0)
		);
		
		/// <summary>
		/// The Starter deal's microfilm figure is 50, matching the Starter Pack text.
		/// </summary>
		public static VirtualGood DEALSTARTER_MICROFILM_VALUE = new SingleUseVG(
			"DealsStarter_MicrofilmValue",
			"Define the amount of microfilms given in the Starter deals pack",
			DEALSTARTER_MICROFILMS_VALUE_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 50)
			);
		public static VirtualGood DEALSTARTER_MICROFILMS_GOOD = new SingleUsePackVG(
			DEALSTARTER_MICROFILMS_VALUE_GOOD_ITEM_ID, 
			1, 
			"DealStarter_Microfilms", 
			"", 
			DEALSTARTER_MICROFILMS_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 0)
		);
		
		/// <summary>
		/// The Bargain deal's microfilm figure is 10.
		/// </summary>
		public static VirtualGood DEALBARGAIN_MICROFILM_VALUE = new SingleUseVG(
			"DealsBargain_MicrofilmValue",
			"Define the amount of microfilms given in the Bargain pack",
			DEALBARGAIN_MICROFILMS_VALUE_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 10)
			);
		public static VirtualGood DEALBARGAIN_MICROFILMS_GOOD = new SingleUsePackVG(
			DEALBARGAIN_MICROFILMS_VALUE_GOOD_ITEM_ID, 
			1, 
			"DealBargain_Microfilms", 
			"",
			DEALBARGAIN_MICROFILMS_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 0)
		);

		/// <summary>
		/// The Bargain deal's diamond figure is 5000, the smallest of the four deals.
		/// </summary>
		public static VirtualGood DEALBARGAIN_GEM_VALUE = new SingleUseVG(
			"DealsBargain_GemValue",
			"Define the amount of gems given in the Bargain pack",
			DEALBARGAIN_GEM_VALUE_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 5000)
			);
		public static VirtualGood DEALBARGAIN_GEMS_GOOD = new SingleUsePackVG(
			DEALBARGAIN_GEM_VALUE_GOOD_ITEM_ID, 
			1, 
			"DealBargain_Gems", 
			"", 
			DEALBARGAIN_GEMS_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 0)
		);
		
		/// <summary>
		/// The Bargain deal grants 10 continues, the same as the Premium deal.
		/// </summary>
		public static VirtualGood DEALBARGAIN_CONTINUES_GOOD = new SingleUsePackVG(
			CONTINUE_GOOD_ITEM_ID, 
			10, 
			"DealBargain_Continues", 
			"",
			DEALBARGAIN_CONTINUES_GOOD_ITEM_ID, 
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 0)
		);
		#endregion

		#region Mission skips
		/// <summary>
		/// Mission skips are single-use goods named by tier, all priced in diamonds with empty
		/// descriptions. Prices follow two linear runs: tiers 1 to 39 cost 1600 + 100 × tier (tier
		/// 39 is 5500), and tiers 40 to 65 cost 5800 + 200 × (tier − 40) (tier 65 is 5800 + 25 ×
		/// 200 = 10800).
		/// </summary>
		public static VirtualGood MISSIONSKIP_TIER65_GOOD = new SingleUseVG(
			"MissionSkip_Tier65",
			"",
			MISSIONSKIP_TIER65_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 10800)
		);
		
		public static VirtualGood MISSIONSKIP_TIER64_GOOD = new SingleUseVG(
			"MissionSkip_Tier64",
			"",
			MISSIONSKIP_TIER64_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 10600)
		);
		
		public static VirtualGood MISSIONSKIP_TIER63_GOOD = new SingleUseVG(
			"MissionSkip_Tier63",
			"",
			MISSIONSKIP_TIER63_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 10400)
		);
		
		public static VirtualGood MISSIONSKIP_TIER62_GOOD = new SingleUseVG(
			"MissionSkip_Tier62",
			"",
			MISSIONSKIP_TIER62_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 10200)
		);
		
		public static VirtualGood MISSIONSKIP_TIER61_GOOD = new SingleUseVG(
			"MissionSkip_Tier61",
			"",
			MISSIONSKIP_TIER61_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 10000)
		);
		
		public static VirtualGood MISSIONSKIP_TIER60_GOOD = new SingleUseVG(
			"MissionSkip_Tier60",
			"",
			MISSIONSKIP_TIER60_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 9800)
		);
		
		public static VirtualGood MISSIONSKIP_TIER59_GOOD = new SingleUseVG(
			"MissionSkip_Tier59",
			"",
			MISSIONSKIP_TIER59_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 9600)
		);

		public static VirtualGood MISSIONSKIP_TIER58_GOOD = new SingleUseVG(
			"MissionSkip_Tier58",
			"",
			MISSIONSKIP_TIER58_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 9400)
		);

		public static VirtualGood MISSIONSKIP_TIER57_GOOD = new SingleUseVG(
			"MissionSkip_Tier57",
			"",
			MISSIONSKIP_TIER57_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 9200)
		);

		public static VirtualGood MISSIONSKIP_TIER56_GOOD = new SingleUseVG(
			"MissionSkip_Tier56",
			"",
			MISSIONSKIP_TIER56_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 9000)
		);

		public static VirtualGood MISSIONSKIP_TIER55_GOOD = new SingleUseVG(
			"MissionSkip_Tier55",
			"",
			MISSIONSKIP_TIER55_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 8800)
		);
		
		public static VirtualGood MISSIONSKIP_TIER54_GOOD = new SingleUseVG(
			"MissionSkip_Tier54",
			"",
			MISSIONSKIP_TIER54_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 8600)
		);
		
		public static VirtualGood MISSIONSKIP_TIER53_GOOD = new SingleUseVG(
			"MissionSkip_Tier53",
			"",
			MISSIONSKIP_TIER53_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 8400)
		);
		
		public static VirtualGood MISSIONSKIP_TIER52_GOOD = new SingleUseVG(
			"MissionSkip_Tier52",
			"",
			MISSIONSKIP_TIER52_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 8200)
		);

		public static VirtualGood MISSIONSKIP_TIER51_GOOD = new SingleUseVG(
			"MissionSkip_Tier51",
			"",
			MISSIONSKIP_TIER51_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 8000)
		);
		
		public static VirtualGood MISSIONSKIP_TIER50_GOOD = new SingleUseVG(
			"MissionSkip_Tier50",
			"",
			MISSIONSKIP_TIER50_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 7800)
		);

		public static VirtualGood MISSIONSKIP_TIER49_GOOD = new SingleUseVG(
			"MissionSkip_Tier49",
			"",
			MISSIONSKIP_TIER49_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 7600)
		);

		public static VirtualGood MISSIONSKIP_TIER48_GOOD = new SingleUseVG(
			"MissionSkip_Tier48",
			"",
			MISSIONSKIP_TIER48_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 7400)
		);
		
		public static VirtualGood MISSIONSKIP_TIER47_GOOD = new SingleUseVG(
			"MissionSkip_Tier47",
			"",
			MISSIONSKIP_TIER47_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 7200)
		);
		
		public static VirtualGood MISSIONSKIP_TIER46_GOOD = new SingleUseVG(
			"MissionSkip_Tier46",
			"",
			MISSIONSKIP_TIER46_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 7000)
		);
		
		public static VirtualGood MISSIONSKIP_TIER45_GOOD = new SingleUseVG(
			"MissionSkip_Tier45",
			"",
			MISSIONSKIP_TIER45_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 6800)
		);

		public static VirtualGood MISSIONSKIP_TIER44_GOOD = new SingleUseVG(
			"MissionSkip_Tier44",
			"",
			MISSIONSKIP_TIER44_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 6600)
		);
		
		public static VirtualGood MISSIONSKIP_TIER43_GOOD = new SingleUseVG(
			"MissionSkip_Tier43",
			"",
			MISSIONSKIP_TIER43_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 6400)
		);
		
		public static VirtualGood MISSIONSKIP_TIER42_GOOD = new SingleUseVG(
			"MissionSkip_Tier42",
			"",
			MISSIONSKIP_TIER42_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 6200)
		);

		public static VirtualGood MISSIONSKIP_TIER41_GOOD = new SingleUseVG(
			"MissionSkip_Tier41",
			"",
			MISSIONSKIP_TIER41_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 6000)
		);

		/// <summary>
		/// Tier 40 breaks the 100-per-tier run: tier 39 costs 5500 and tier 40 costs 5800, a step
		/// of 300, after which each tier adds 200.
		/// </summary>
		public static VirtualGood MISSIONSKIP_TIER40_GOOD = new SingleUseVG(
			"MissionSkip_Tier40",
			"",
			MISSIONSKIP_TIER40_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 5800)
		);

		public static VirtualGood MISSIONSKIP_TIER39_GOOD = new SingleUseVG(
			"MissionSkip_Tier39",
			"",
			MISSIONSKIP_TIER39_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 5500)
		);
		
		public static VirtualGood MISSIONSKIP_TIER38_GOOD = new SingleUseVG(
			"MissionSkip_Tier38",
			"",
			MISSIONSKIP_TIER38_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 5400)
		);
		
		public static VirtualGood MISSIONSKIP_TIER37_GOOD = new SingleUseVG(
			"MissionSkip_Tier37",
			"",
			MISSIONSKIP_TIER37_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 5300)
		);

		public static VirtualGood MISSIONSKIP_TIER36_GOOD = new SingleUseVG(
			"MissionSkip_Tier36",
			"",
			MISSIONSKIP_TIER36_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 5200)
		);
		
		public static VirtualGood MISSIONSKIP_TIER35_GOOD = new SingleUseVG(
			"MissionSkip_Tier35",
			"",
			MISSIONSKIP_TIER35_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 5100)
		);

		public static VirtualGood MISSIONSKIP_TIER34_GOOD = new SingleUseVG(
			"MissionSkip_Tier34",
			"",
			MISSIONSKIP_TIER34_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 5000)
		);

		public static VirtualGood MISSIONSKIP_TIER33_GOOD = new SingleUseVG(
			"MissionSkip_Tier33",
			"",
			MISSIONSKIP_TIER33_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 4900)
		);
		
		public static VirtualGood MISSIONSKIP_TIER32_GOOD = new SingleUseVG(
			"MissionSkip_Tier32",
			"",
			MISSIONSKIP_TIER32_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 4800)
		);

		public static VirtualGood MISSIONSKIP_TIER31_GOOD = new SingleUseVG(
			"MissionSkip_Tier31",
			"",
			MISSIONSKIP_TIER31_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 4700)
		);
		
		public static VirtualGood MISSIONSKIP_TIER30_GOOD = new SingleUseVG(
			"MissionSkip_Tier30",
			"",
			MISSIONSKIP_TIER30_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 4600)
		);
		
		public static VirtualGood MISSIONSKIP_TIER29_GOOD = new SingleUseVG(
			"MissionSkip_Tier29",
			"",
			MISSIONSKIP_TIER29_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 4500)
		);
		
		public static VirtualGood MISSIONSKIP_TIER28_GOOD = new SingleUseVG(
			"MissionSkip_Tier28",
			"",
			MISSIONSKIP_TIER28_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 4400)
		);
		
		public static VirtualGood MISSIONSKIP_TIER27_GOOD = new SingleUseVG(
			"MissionSkip_Tier27",
			"",
			MISSIONSKIP_TIER27_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 4300)
		);
		
		public static VirtualGood MISSIONSKIP_TIER26_GOOD = new SingleUseVG(
			"MissionSkip_Tier26",
			"",
			MISSIONSKIP_TIER26_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 4200)
		);
		
		public static VirtualGood MISSIONSKIP_TIER25_GOOD = new SingleUseVG(
			"MissionSkip_Tier25",
			"",
			MISSIONSKIP_TIER25_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 4100)
		);
		
		public static VirtualGood MISSIONSKIP_TIER24_GOOD = new SingleUseVG(
			"MissionSkip_Tier24",
			"",
			MISSIONSKIP_TIER24_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 4000)
		);
		
		public static VirtualGood MISSIONSKIP_TIER23_GOOD = new SingleUseVG(
			"MissionSkip_Tier23",
			"",
			MISSIONSKIP_TIER23_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 3900)
		);

		public static VirtualGood MISSIONSKIP_TIER22_GOOD = new SingleUseVG(
			"MissionSkip_Tier22",
			"",
			MISSIONSKIP_TIER22_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 3800)
		);
		
		public static VirtualGood MISSIONSKIP_TIER21_GOOD = new SingleUseVG(
			"MissionSkip_Tier21",
			"",
			MISSIONSKIP_TIER21_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 3700)
		);
		
		public static VirtualGood MISSIONSKIP_TIER20_GOOD = new SingleUseVG(
			"MissionSkip_Tier20",
			"",
			MISSIONSKIP_TIER20_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 3600)
		);
		
		public static VirtualGood MISSIONSKIP_TIER19_GOOD = new SingleUseVG(
			"MissionSkip_Tier19",
			"",
			MISSIONSKIP_TIER19_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 3500)
		);

		public static VirtualGood MISSIONSKIP_TIER18_GOOD = new SingleUseVG(
			"MissionSkip_Tier18",
			"",
			MISSIONSKIP_TIER18_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 3400)
		);

		public static VirtualGood MISSIONSKIP_TIER17_GOOD = new SingleUseVG(
			"MissionSkip_Tier17",
			"",
			MISSIONSKIP_TIER17_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 3300)
		);

		public static VirtualGood MISSIONSKIP_TIER16_GOOD = new SingleUseVG(
			"MissionSkip_Tier16",
			"",
			MISSIONSKIP_TIER16_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 3200)
		);
		
		public static VirtualGood MISSIONSKIP_TIER15_GOOD = new SingleUseVG(
			"MissionSkip_Tier15",
			"",
			MISSIONSKIP_TIER15_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 3100)
		);
		
		public static VirtualGood MISSIONSKIP_TIER14_GOOD = new SingleUseVG(
			"MissionSkip_Tier14",
			"",
			MISSIONSKIP_TIER14_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 3000)
		);
		
		public static VirtualGood MISSIONSKIP_TIER13_GOOD = new SingleUseVG(
			"MissionSkip_Tier13",
			"",
			MISSIONSKIP_TIER13_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 2900)
		);
		
		public static VirtualGood MISSIONSKIP_TIER12_GOOD = new SingleUseVG(
			"MissionSkip_Tier12",
			"",
			MISSIONSKIP_TIER12_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 2800)
		);
		
		public static VirtualGood MISSIONSKIP_TIER11_GOOD = new SingleUseVG(
			"MissionSkip_Tier11",
			"",
			MISSIONSKIP_TIER11_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 2700)
		);
		
		public static VirtualGood MISSIONSKIP_TIER10_GOOD = new SingleUseVG(
			"MissionSkip_Tier10",
			"",
			MISSIONSKIP_TIER10_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 2600)
		);
		
		public static VirtualGood MISSIONSKIP_TIER9_GOOD = new SingleUseVG(
			"MissionSkip_Tier9",
			"",
			MISSIONSKIP_TIER9_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 2500)
		);
		
		public static VirtualGood MISSIONSKIP_TIER8_GOOD = new SingleUseVG(
			"MissionSkip_Tier8",
			"",
			MISSIONSKIP_TIER8_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 2400)
		);
		
		public static VirtualGood MISSIONSKIP_TIER7_GOOD = new SingleUseVG(
			"MissionSkip_Tier7",
			"",
			MISSIONSKIP_TIER7_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 2300)
		);
		
		public static VirtualGood MISSIONSKIP_TIER6_GOOD = new SingleUseVG(
			"MissionSkip_Tier6",
			"",
			MISSIONSKIP_TIER6_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 2200)
		);
		
		public static VirtualGood MISSIONSKIP_TIER5_GOOD = new SingleUseVG(
			"MissionSkip_Tier5",
			"",
			MISSIONSKIP_TIER5_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 2100)
		);

		public static VirtualGood MISSIONSKIP_TIER4_GOOD = new SingleUseVG(
			"MissionSkip_Tier4",
			"",
			MISSIONSKIP_TIER4_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 2000)
		);

		public static VirtualGood MISSIONSKIP_TIER3_GOOD = new SingleUseVG(
			"MissionSkip_Tier3",
			"",
			MISSIONSKIP_TIER3_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 1900)
		);

		public static VirtualGood MISSIONSKIP_TIER2_GOOD = new SingleUseVG(
			"MissionSkip_Tier2",
			"",
			MISSIONSKIP_TIER2_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 1800)
		);

		/// <summary>
		/// Tier 1 is the cheapest skip at 1700 diamonds. It is declared last because the region
		/// runs downward.
		/// </summary>
		public static VirtualGood MISSIONSKIP_TIER1_GOOD = new SingleUseVG(
			"MissionSkip_Tier1",
			"",
			MISSIONSKIP_TIER1_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 1700)
		);
		#endregion
		
		#region Daily Play
		/// <summary>
		/// Daily play goods are single-use with empty descriptions. Their diamond prices rise by 50
		/// per day, from 400 on day 1 to 700 on day 7, then reach 800 on day 8 and 1000 on day 9.
		/// </summary>
		public static VirtualGood DAILYPLAY_DAY1_GOOD = new SingleUseVG(
			"DailyPlay_Day1",
			"",
			DAILYPLAY_DAY1_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 400)
		);
		
		public static VirtualGood DAILYPLAY_DAY2_GOOD = new SingleUseVG(
			"DailyPlay_Day2",
			"",
			DAILYPLAY_DAY2_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 450)
		);
		
		public static VirtualGood DAILYPLAY_DAY3_GOOD = new SingleUseVG(
			"DailyPlay_Day3",
			"",
			DAILYPLAY_DAY3_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 500)
		);
		
		public static VirtualGood DAILYPLAY_DAY4_GOOD = new SingleUseVG(
			"DailyPlay_Day4",
			"",
			DAILYPLAY_DAY4_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 550)
		);
		
		public static VirtualGood DAILYPLAY_DAY5_GOOD = new SingleUseVG(
			"DailyPlay_Day5",
			"",
			DAILYPLAY_DAY5_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 600)
		);
		public static VirtualGood DAILYPLAY_DAY6_GOOD = new SingleUseVG(
			"DailyPlay_Day6",
			"",
			DAILYPLAY_DAY6_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 650)
		);
		
		public static VirtualGood DAILYPLAY_DAY7_GOOD = new SingleUseVG(
			"DailyPlay_Day7",
			"",
			DAILYPLAY_DAY7_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 700)
		);
		
		public static VirtualGood DAILYPLAY_DAY8_GOOD = new SingleUseVG(
			"DailyPlay_Day8",
			"",
			DAILYPLAY_DAY8_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 800)
		);
		
		public static VirtualGood DAILYPLAY_DAY9_GOOD = new SingleUseVG(
			"DailyPlay_Day9",
			"",
			DAILYPLAY_DAY9_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 1000)
		);
		
		/// <summary>
		/// Day 10 switches currency: it is priced at 2 microfilms instead of diamonds.
		/// </summary>
		public static VirtualGood DAILYPLAY_DAY10_GOOD = new SingleUseVG(
			"DailyPlay_Day10",
			"",
			DAILYPLAY_DAY10_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(MICROFILMS_CURRENCY_ITEM_ID, 2)
		);
		#endregion
		
		#region Daily Challenge
		/// <summary>
		/// Daily challenge days 1 to 4 are priced at 500, 750, 1000 and 1500 diamonds.
		/// </summary>
		public static VirtualGood DAILYCHALLENGE_DAY1_GOOD = new SingleUseVG(
			"DailyChallenge_Day01",
			"",
			DAILYCHALLENGE_DAY1_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 500)
		);
		
		public static VirtualGood DAILYCHALLENGE_DAY2_GOOD = new SingleUseVG(
			"DailyChallenge_Day02",
			"",
			DAILYCHALLENGE_DAY2_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 750)
		);
		
		public static VirtualGood DAILYCHALLENGE_DAY3_GOOD = new SingleUseVG(
			"DailyChallenge_Day03",
			"",
			DAILYCHALLENGE_DAY3_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 1000)
		);
		
		public static VirtualGood DAILYCHALLENGE_DAY4_GOOD = new SingleUseVG(
			"DailyChallenge_Day04",
			"",
			DAILYCHALLENGE_DAY4_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 1500)
		);
		
		/// <summary>
		/// Day 5 carries a price of 0 diamonds, the only daily good with a zero price.
		/// </summary>
		public static VirtualGood DAILYCHALLENGE_DAY5_GOOD = new SingleUseVG(
			"DailyChallenge_Day05",
			"",
			DAILYCHALLENGE_DAY5_GOOD_ITEM_ID,
			new PurchaseWithVirtualItem(GEMS_CURRENCY_ITEM_ID, 0)
		);
		#endregion
		
		#region Categories
		/// <summary>
		/// Listing a good here groups it under the name "Characters". For the EquippableVG members,
		/// it also defines the set the CATEGORY model unequips when another member is equipped. A
		/// new character id left off this list would not be unequipped by, or unequip, the others.
		/// The three real-money lifetime goods at the end are members but cannot be equipped.
		/// </summary>
		public static VirtualCategory CHARACTERS_CATEGORY = new VirtualCategory("Characters", new List<string>(){
			AGENT_DASH_SWIMSUIT_GOOD_ITEM_ID,
			RILEY_BLOCKY_GOOD_ITEM_ID,
			BLOCKY_DASH_GOOD_ITEM_ID,
			
			RILEY_GOOD_ITEM_ID,
			RILEY_CAMO_GOOD_ITEM_ID,
			RILEY_RETRO_GOOD_ITEM_ID,

			DASH_JUNIOR_GOOD_ITEM_ID,
			DASH_JUNIOR_KUNGFU_GOOD_ITEM_ID,
			DASH_JUNIOR_FUTURE_GOOD_ITEM_ID,
			
			GOLDEN_GOODTUG_GOOD_ITEM_ID,
			GOLDEN_DASH_GOOD_ITEM_ID,
			THE_QUEEN_GOOD_ITEM_ID,
			
			JAWBONE_GOOD_ITEM_ID,
			JAWBONE_WRESTLER_GOOD_ITEM_ID,
			
			BOBAJOB_GOOD_ITEM_ID,
			BOBAJOB_FORMAL_GOOD_ITEM_ID,
			
			VISCOUNT_VOODOO_GOOD_ITEM_ID,
			DR__QUANTUMFINGER_GOOD_ITEM_ID,
			
			BIKINI_GOODTUG_GOOD_ITEM_ID,
			RETRO_GOODTUG_GOOD_ITEM_ID,
			CATGIRL_GOODTUG_GOOD_ITEM_ID,
			AVIATOR_GOODTUG_GOOD_ITEM_ID,
			JOANNA_GOODTUG_GOOD_ITEM_ID,
			
			SPY_GEAR_DASH_GOOD_ITEM_ID,
			DINNER_JACKET_DASH_GOOD_ITEM_ID,
			GROOVY_OUTFIT_DASH_GOOD_ITEM_ID,
			AGENT_DASH_GOOD_ITEM_ID,
			
			//Real money
			GOLDEN_GOODTUG_RMP_GOOD_ITEM_ID,
			GOLDEN_DASH_RMP_GOOD_ITEM_ID,
			DR__QUANTUMFINGER_RMP_GOOD_ITEM_ID,
		});

		/// <summary>
		/// Each gadget category lists only its base LifetimeVG id; none of the 30 UpgradeVG level
		/// ids appears in any category.
		/// </summary>
		public static VirtualCategory JETPACKS_CATEGORY = new VirtualCategory("Jetpacks", new List<string>(){
			JETPACK_GOOD_ITEM_ID, 
		});

		public static VirtualCategory MAGNETS_CATEGORY = new VirtualCategory("Magnets", new List<string>(){
			MAGNET_GOOD_ITEM_ID, 
		});
		
		public static VirtualCategory SLOMO_CATEGORY = new VirtualCategory("SloMo", new List<string>(){
			SLOWMO_GOOD_ITEM_ID, 
		});
		
		public static VirtualCategory CLOAK_CATEGORY = new VirtualCategory("Cloak", new List<string>(){
			CLOAK_GOOD_ITEM_ID, 
		});
		
		public static VirtualCategory MULTIPLIER_GADGET_CATEGORY = new VirtualCategory("Multiplier Gadget", new List<string>(){
			MULTIPLIER_GADGET_GOOD_ITEM_ID, 
		});

		/// <summary>
		/// Weapons form their own CATEGORY equipping group, so equipping the Golden Gun unequips
		/// the Silenced Gun and leaves the equipped character alone.
		/// </summary>
		public static VirtualCategory WEAPONS_CATEGORY = new VirtualCategory("Weapons", new List<string>(){
			SILENCED_GUN_GOOD_ITEM_ID,
			GOLDEN_GUN_GOOD_ITEM_ID
		});

		/// <summary>
		/// Special holds only the Diamond Doubler.
		/// </summary>
		public static VirtualCategory SPECIAL_CATEGORY = new VirtualCategory("Special", new List<string>(){
			GEM_CLONER_GOOD_ITEM_ID
		});

		public static VirtualCategory WALLPAPERS_CATEGORY = new VirtualCategory("Wallpapers", new List<string>(){
			SPY_DROP_GOOD_ITEM_ID,
			VILLIANS_GOOD_ITEM_ID,
			SNOW_GOOD_ITEM_ID
		});

		/// <summary>
		/// This category mixes three equippable area goods with three lifetime unlock goods; only
		/// the first three take part in CATEGORY equipping.
		/// </summary>
		public static VirtualCategory STARTINGAREAS_CATEGORY = new VirtualCategory("StartingAreas", new List<string>(){
			TOWN_GOOD_ITEM_ID,
			SNOW_AREA_GOOD_ITEM_ID,
			JUNGLE_GOOD_ITEM_ID,
			
			JUNGLE_UNLOCK_GOOD_ITEM_ID,	
			SNOW_UNLOCK_GOOD_ITEM_ID,
			TOWN_UNLOCK_GOOD_ITEM_ID
		});
		/// <summary>
		/// The Airdrop, Continue, Drones and Multipliers categories each hold one single-use good.
		/// The deal packs that grant airdrops and continues are placed in Deals instead.
		/// </summary>
		public static VirtualCategory AIRDROP_CATEGORY = new VirtualCategory("AirDrop", new List<string>(){
			AIRDROP_GOOD_ITEM_ID,
		});

		public static VirtualCategory CONTINUE_CATEGORY = new VirtualCategory("Continue", new List<string>(){
			CONTINUE_GOOD_ITEM_ID,
		});

		public static VirtualCategory DRONES_CATEGORY = new VirtualCategory("Drones", new List<string>(){
			STANDARD_DRONE_GOOD_ITEM_ID,
		});

		/// <summary>
		/// Holds the briefcase and all 26 prize goods, 27 ids in the same order as their
		/// declarations.
		/// </summary>
		public static VirtualCategory MYSTERY_BOX_CATEGORY = new VirtualCategory("MysteryBoxes", new List<string>(){
			MYSTERY_BOX_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_TIER1_GEMS_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_TIER2_GEMS_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_TIER3_GEMS_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_TIER4_GEMS_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_TIER5_GEMS_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_TIER6_GEMS_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_TIER7_GEMS_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_SMALL_MICROFILMS_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_MEDIUM_MICROFILMS_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_LARGE_MICROFILMS_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_SMALL_BLOCKYDASH_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_MEDIUM_BLOCKYDASH_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_LARGE_BLOCKYDASH_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_SMALL_BLOCKYRILEY_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_MEDIUM_BLOCKYRILEY_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_LARGE_BLOCKYRILEY_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_SMALL_SWIMSUIT_DASH_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_MEDIUM_SWIMSUIT_DASH_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_LARGE_SWIMSUIT_DASH_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_SMALL_SWIMSUIT_GOODTUG_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_MEDIUM_SWIMSUIT_GOODTUG_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_LARGE_SWIMSUIT_GOODTUG_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_FIVEX_MULTIPLIERS_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_AIRDROPS_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_WALLPAPERS_GOOD_ITEM_ID,
			MYSTERY_BOX_PRIZE_DRONES_GOOD_ITEM_ID
		});

		public static VirtualCategory MULTIPLIERS_CATEGORY = new VirtualCategory("Multipliers", new List<string>(){
			FIVEX_MULTIPLIER_GOOD_ITEM_ID
		});
		
		/// <summary>
		/// Deals groups every pack good, every value good and the four bundle lifetime goods, 27
		/// ids in all. The bargain bundle is listed beside its own deal goods rather than with the
		/// other three bundles.
		/// </summary>
		public static VirtualCategory DEALS_CATEGORY = new VirtualCategory("Deals", new List<string>(){
			DEALPREMIUM_GEMS_GOOD_ITEM_ID,
			DEALPREMIUM_GEM_VALUE_GOOD_ITEM_ID,
			DEALPREMIUM_MICROFILMS_GOOD_ITEM_ID,
			DEALPREMIUM_MICROFILMS_VALUE_GOOD_ITEM_ID,
			DEALPREMIUM_AIRDROP_GOOD_ITEM_ID,
			DEALPREMIUM_CONTINUES_GOOD_ITEM_ID,

			DEALVALUE_GEMS_GOOD_ITEM_ID,
			DEALVALUE_GEMS_VALUE_GOOD_ITEM_ID,
			DEALVALUE_MICROFILMS_GOOD_ITEM_ID,
			DEALVALUE_MICROFILMS_VALUE_GOOD_ITEM_ID,
			DEALVALUE_AIRDROP_GOOD_ITEM_ID,
			DEALVALUE_CONTINUES_GOOD_ITEM_ID,
			
			DEALSTARTER_GEMS_GOOD_ITEM_ID,
			DEALSTARTER_GEM_VALUE_GOOD_ITEM_ID,
			DEALSTARTER_MICROFILMS_GOOD_ITEM_ID,
			DEALSTARTER_MICROFILMS_VALUE_GOOD_ITEM_ID,
			DEALSTARTER_AIRDROP_GOOD_ITEM_ID,
			DEALSTARTER_CONTINUES_GOOD_ITEM_ID,
			
			STARTER_PACK_GOOD_ITEM_ID,
			VALUE_PACK_GOOD_ITEM_ID,
			PREMIUM_PACK_GOOD_ITEM_ID,
			
			BARGAIN_PACK_GOOD_ITEM_ID,
			DEALBARGAIN_CONTINUES_GOOD_ITEM_ID,
			DEALBARGAIN_MICROFILMS_GOOD_ITEM_ID,
			DEALBARGAIN_MICROFILMS_VALUE_GOOD_ITEM_ID,
			DEALBARGAIN_GEMS_GOOD_ITEM_ID,
			DEALBARGAIN_GEM_VALUE_GOOD_ITEM_ID
		});
		
		/// <summary>
		/// All 65 skip ids, from tier 65 down to tier 1.
		/// </summary>
		public static VirtualCategory MISSIONSKIP_CATEGORY = new VirtualCategory("MissionSkip", new List<string>(){
			MISSIONSKIP_TIER65_GOOD_ITEM_ID,
			MISSIONSKIP_TIER64_GOOD_ITEM_ID,
			MISSIONSKIP_TIER63_GOOD_ITEM_ID,
			MISSIONSKIP_TIER62_GOOD_ITEM_ID,
			MISSIONSKIP_TIER61_GOOD_ITEM_ID,
			MISSIONSKIP_TIER60_GOOD_ITEM_ID,
			MISSIONSKIP_TIER59_GOOD_ITEM_ID,
			MISSIONSKIP_TIER58_GOOD_ITEM_ID,
			MISSIONSKIP_TIER57_GOOD_ITEM_ID,
			MISSIONSKIP_TIER56_GOOD_ITEM_ID,
			MISSIONSKIP_TIER55_GOOD_ITEM_ID,
			MISSIONSKIP_TIER54_GOOD_ITEM_ID,
			MISSIONSKIP_TIER53_GOOD_ITEM_ID,
			MISSIONSKIP_TIER52_GOOD_ITEM_ID,
			MISSIONSKIP_TIER51_GOOD_ITEM_ID,
			MISSIONSKIP_TIER50_GOOD_ITEM_ID,
			MISSIONSKIP_TIER49_GOOD_ITEM_ID,
			MISSIONSKIP_TIER48_GOOD_ITEM_ID,
			MISSIONSKIP_TIER47_GOOD_ITEM_ID,
			MISSIONSKIP_TIER46_GOOD_ITEM_ID,
			MISSIONSKIP_TIER45_GOOD_ITEM_ID,
			MISSIONSKIP_TIER44_GOOD_ITEM_ID,
			MISSIONSKIP_TIER43_GOOD_ITEM_ID,
			MISSIONSKIP_TIER42_GOOD_ITEM_ID,
			MISSIONSKIP_TIER41_GOOD_ITEM_ID,
			MISSIONSKIP_TIER40_GOOD_ITEM_ID,
			MISSIONSKIP_TIER39_GOOD_ITEM_ID,
			MISSIONSKIP_TIER38_GOOD_ITEM_ID,
			MISSIONSKIP_TIER37_GOOD_ITEM_ID,
			MISSIONSKIP_TIER36_GOOD_ITEM_ID,
			MISSIONSKIP_TIER35_GOOD_ITEM_ID,
			MISSIONSKIP_TIER34_GOOD_ITEM_ID,
			MISSIONSKIP_TIER33_GOOD_ITEM_ID,
			MISSIONSKIP_TIER32_GOOD_ITEM_ID,
			MISSIONSKIP_TIER31_GOOD_ITEM_ID,
			MISSIONSKIP_TIER30_GOOD_ITEM_ID,
			MISSIONSKIP_TIER29_GOOD_ITEM_ID,
			MISSIONSKIP_TIER28_GOOD_ITEM_ID,
			MISSIONSKIP_TIER27_GOOD_ITEM_ID,
			MISSIONSKIP_TIER26_GOOD_ITEM_ID,
			MISSIONSKIP_TIER25_GOOD_ITEM_ID,
			MISSIONSKIP_TIER24_GOOD_ITEM_ID,
			MISSIONSKIP_TIER23_GOOD_ITEM_ID,
			MISSIONSKIP_TIER22_GOOD_ITEM_ID,
			MISSIONSKIP_TIER21_GOOD_ITEM_ID,
			MISSIONSKIP_TIER20_GOOD_ITEM_ID,
			MISSIONSKIP_TIER19_GOOD_ITEM_ID,
			MISSIONSKIP_TIER18_GOOD_ITEM_ID,
			MISSIONSKIP_TIER17_GOOD_ITEM_ID,
			MISSIONSKIP_TIER16_GOOD_ITEM_ID,
			MISSIONSKIP_TIER15_GOOD_ITEM_ID,
			MISSIONSKIP_TIER14_GOOD_ITEM_ID,
			MISSIONSKIP_TIER13_GOOD_ITEM_ID,
			MISSIONSKIP_TIER12_GOOD_ITEM_ID,
			MISSIONSKIP_TIER11_GOOD_ITEM_ID,
			MISSIONSKIP_TIER10_GOOD_ITEM_ID,
			MISSIONSKIP_TIER9_GOOD_ITEM_ID,
			MISSIONSKIP_TIER8_GOOD_ITEM_ID,
			MISSIONSKIP_TIER7_GOOD_ITEM_ID,
			MISSIONSKIP_TIER6_GOOD_ITEM_ID,
			MISSIONSKIP_TIER5_GOOD_ITEM_ID,
			MISSIONSKIP_TIER4_GOOD_ITEM_ID,
			MISSIONSKIP_TIER3_GOOD_ITEM_ID,
			MISSIONSKIP_TIER2_GOOD_ITEM_ID,
			MISSIONSKIP_TIER1_GOOD_ITEM_ID
		});
		
		/// <summary>
		/// Ten daily play ids, with day 10 first.
		/// </summary>
		public static VirtualCategory DAILYPLAY_CATEGORY = new VirtualCategory("DailyPlay", new List<string>(){
			DAILYPLAY_DAY10_GOOD_ITEM_ID,
			DAILYPLAY_DAY9_GOOD_ITEM_ID,
			DAILYPLAY_DAY8_GOOD_ITEM_ID,
			DAILYPLAY_DAY7_GOOD_ITEM_ID,
			DAILYPLAY_DAY6_GOOD_ITEM_ID,
			DAILYPLAY_DAY5_GOOD_ITEM_ID,
			DAILYPLAY_DAY4_GOOD_ITEM_ID,
			DAILYPLAY_DAY3_GOOD_ITEM_ID,
			DAILYPLAY_DAY2_GOOD_ITEM_ID,
			DAILYPLAY_DAY1_GOOD_ITEM_ID
		});
		
		/// <summary>
		/// Five daily challenge ids, with day 5 first.
		/// </summary>
		public static VirtualCategory DAILYCHALLENGE_CATEGORY = new VirtualCategory("DailyChallenge", new List<string>(){
			DAILYCHALLENGE_DAY5_GOOD_ITEM_ID,
			DAILYCHALLENGE_DAY4_GOOD_ITEM_ID,
			DAILYCHALLENGE_DAY3_GOOD_ITEM_ID,
			DAILYCHALLENGE_DAY2_GOOD_ITEM_ID,
			DAILYCHALLENGE_DAY1_GOOD_ITEM_ID
		});
		#endregion

		/// <summary>
		/// Returns the catalogue revision. Soomla compares this number with the one saved from an
		/// earlier run to decide whether to rebuild its stored catalogue. Any edit to ids, prices,
		/// packs or categories above should come with a higher number, or the previously stored
		/// catalogue may stay in use.
		/// </summary>
		public int GetVersion()
		{
			return 9;
		}

		/// <summary>
		/// Returns the six currencies. Leaving one out would leave every price and pack that names
		/// its id referring to an item the catalogue does not hold.
		/// </summary>
		public VirtualCurrency[] GetCurrencies()
		{
			return new[] {GEMS_CURRENCY, MICROFILMS_CURRENCY, BLOCKYDASH_CURRENCY, BLOCKYRILEY_CURRENCY, SWIMSUIT_DASH_CURRENCY, SWIMSUIT_GOODTUG_CURRENCY};
		}

		/// <summary>
		/// Returns all 215 goods declared above, each listed once. The value goods and boosts come
		/// ahead of the pack goods that reference them, and the five gadget bases come ahead of
		/// their thirty upgrade levels. A good declared as a field but not added here is not part
		/// of the catalogue the library receives.
		/// </summary>
		public VirtualGood[] GetGoods()
		{
			// A new array is built on each call, but its elements are the shared static objects,
			// so any change made to an element through the array is seen by every caller.
			return new[] {MYSTERY_BOX_GOOD, MYSTERY_BOX_PRIZE_TIER1_GEMS_GOOD, MYSTERY_BOX_PRIZE_TIER2_GEMS_GOOD, MYSTERY_BOX_PRIZE_TIER3_GEMS_GOOD, MYSTERY_BOX_PRIZE_TIER4_GEMS_GOOD, MYSTERY_BOX_PRIZE_TIER5_GEMS_GOOD, MYSTERY_BOX_PRIZE_TIER6_GEMS_GOOD, MYSTERY_BOX_PRIZE_TIER7_GEMS_GOOD, MYSTERY_BOX_PRIZE_SMALL_MICROFILMS_GOOD, MYSTERY_BOX_PRIZE_MEDIUM_MICROFILMS_GOOD, MYSTERY_BOX_PRIZE_LARGE_MICROFILMS_GOOD, MYSTERY_BOX_PRIZE_SMALL_BLOCKYDASH_GOOD, MYSTERY_BOX_PRIZE_MEDIUM_BLOCKYDASH_GOOD, MYSTERY_BOX_PRIZE_LARGE_BLOCKYDASH_GOOD, MYSTERY_BOX_PRIZE_SMALL_BLOCKYRILEY_GOOD, MYSTERY_BOX_PRIZE_MEDIUM_BLOCKYRILEY_GOOD, MYSTERY_BOX_PRIZE_LARGE_BLOCKYRILEY_GOOD, MYSTERY_BOX_PRIZE_SMALL_SWIMSUIT_DASH_GOOD, MYSTERY_BOX_PRIZE_MEDIUM_SWIMSUIT_DASH_GOOD, MYSTERY_BOX_PRIZE_LARGE_SWIMSUIT_DASH_GOOD, MYSTERY_BOX_PRIZE_SMALL_SWIMSUIT_GOODTUG_GOOD, MYSTERY_BOX_PRIZE_MEDIUM_SWIMSUIT_GOODTUG_GOOD, MYSTERY_BOX_PRIZE_LARGE_SWIMSUIT_GOODTUG_GOOD, MYSTERY_BOX_PRIZE_FIVEX_MULTIPLIERS_GOOD, MYSTERY_BOX_PRIZE_AIRDROPS_GOOD, MYSTERY_BOX_PRIZE_WALLPAPERS_GOOD, MYSTERY_BOX_PRIZE_DRONES_GOOD, DEALSTARTER_GEM_VALUE, DEALVALUE_GEM_VALUE, DEALPREMIUM_GEM_VALUE, DEALBARGAIN_GEM_VALUE, DEALSTARTER_MICROFILM_VALUE, DEALVALUE_MICROFILM_VALUE, DEALPREMIUM_MICROFILM_VALUE, DEALBARGAIN_MICROFILM_VALUE, AIRDROP_GOOD, FIVEX_MULTIPLIER_GOOD, STANDARD_DRONE_GOOD, CONTINUE_GOOD, DAILYCHALLENGE_DAY1_GOOD, DAILYCHALLENGE_DAY2_GOOD, DAILYCHALLENGE_DAY3_GOOD, DAILYCHALLENGE_DAY4_GOOD, DAILYCHALLENGE_DAY5_GOOD, DAILYPLAY_DAY1_GOOD, DAILYPLAY_DAY2_GOOD, DAILYPLAY_DAY3_GOOD, DAILYPLAY_DAY4_GOOD, DAILYPLAY_DAY5_GOOD, DAILYPLAY_DAY6_GOOD, DAILYPLAY_DAY7_GOOD, DAILYPLAY_DAY8_GOOD, DAILYPLAY_DAY9_GOOD, DAILYPLAY_DAY10_GOOD, MISSIONSKIP_TIER65_GOOD, MISSIONSKIP_TIER64_GOOD, MISSIONSKIP_TIER63_GOOD, MISSIONSKIP_TIER62_GOOD, MISSIONSKIP_TIER61_GOOD, MISSIONSKIP_TIER60_GOOD, MISSIONSKIP_TIER59_GOOD, MISSIONSKIP_TIER58_GOOD, MISSIONSKIP_TIER57_GOOD, MISSIONSKIP_TIER56_GOOD, MISSIONSKIP_TIER55_GOOD, MISSIONSKIP_TIER54_GOOD, MISSIONSKIP_TIER53_GOOD, MISSIONSKIP_TIER52_GOOD, MISSIONSKIP_TIER51_GOOD, MISSIONSKIP_TIER50_GOOD, MISSIONSKIP_TIER49_GOOD, MISSIONSKIP_TIER48_GOOD, MISSIONSKIP_TIER47_GOOD, MISSIONSKIP_TIER46_GOOD, MISSIONSKIP_TIER45_GOOD, MISSIONSKIP_TIER44_GOOD, MISSIONSKIP_TIER43_GOOD, MISSIONSKIP_TIER42_GOOD, MISSIONSKIP_TIER41_GOOD, MISSIONSKIP_TIER40_GOOD, MISSIONSKIP_TIER39_GOOD, MISSIONSKIP_TIER38_GOOD, MISSIONSKIP_TIER37_GOOD, MISSIONSKIP_TIER36_GOOD, MISSIONSKIP_TIER35_GOOD, MISSIONSKIP_TIER34_GOOD, MISSIONSKIP_TIER33_GOOD, MISSIONSKIP_TIER32_GOOD, MISSIONSKIP_TIER31_GOOD, MISSIONSKIP_TIER30_GOOD, MISSIONSKIP_TIER29_GOOD, MISSIONSKIP_TIER28_GOOD, MISSIONSKIP_TIER27_GOOD, MISSIONSKIP_TIER26_GOOD, MISSIONSKIP_TIER25_GOOD, MISSIONSKIP_TIER24_GOOD, MISSIONSKIP_TIER23_GOOD, MISSIONSKIP_TIER22_GOOD, MISSIONSKIP_TIER21_GOOD, MISSIONSKIP_TIER20_GOOD, MISSIONSKIP_TIER19_GOOD, MISSIONSKIP_TIER18_GOOD, MISSIONSKIP_TIER17_GOOD, MISSIONSKIP_TIER16_GOOD, MISSIONSKIP_TIER15_GOOD, MISSIONSKIP_TIER14_GOOD, MISSIONSKIP_TIER13_GOOD, MISSIONSKIP_TIER12_GOOD, MISSIONSKIP_TIER11_GOOD, MISSIONSKIP_TIER10_GOOD, MISSIONSKIP_TIER9_GOOD, MISSIONSKIP_TIER8_GOOD, MISSIONSKIP_TIER7_GOOD, MISSIONSKIP_TIER6_GOOD, MISSIONSKIP_TIER5_GOOD, MISSIONSKIP_TIER4_GOOD, MISSIONSKIP_TIER3_GOOD, MISSIONSKIP_TIER2_GOOD, MISSIONSKIP_TIER1_GOOD, JETPACK_ITEM_BASE, MAGNET_ITEM_BASE, SLOWMO_ITEM_BASE, CLOAK_ITEM_BASE, MULTIPLIER_GADGET_ITEM_BASE, GEM_CLONER_GOOD, SPY_DROP_GOOD, VILLIANS_GOOD, SNOW_GOOD, JUNGLE_UNLOCK_GOOD, SNOW_UNLOCK_GOOD, TOWN_UNLOCK_GOOD, STARTER_PACK_GOOD, VALUE_PACK_GOOD, PREMIUM_PACK_GOOD, BARGAIN_PACK_GOOD, GOLDEN_GOODTUG_RMP_GOOD, GOLDEN_DASH_RMP_GOOD, QUANTUM_FINGER_RMP_GOOD, AGENT_DASH_SWIMSUIT_GOOD, RILEY_BLOCKY_GOOD, BLOCKY_DASH_GOOD, RILEY_GOOD, RILEY_CAMO_GOOD, RILEY_RETRO_GOOD, DASH_JUNIOR_GOOD, DASH_JUNIOR_KUNGFU_GOOD, DASH_JUNIOR_FUTURE_GOOD, GOLDEN_GOODTUG_GOOD, GOLDEN_DASH_GOOD, THE_QUEEN_GOOD, JAWBONE_GOOD, JAWBONE_WRESTLER_GOOD, BOBAJOB_GOOD, BOBAJOB_FORMAL_GOOD, VISCOUNT_VOODOO_GOOD, DR__QUANTUMFINGER_GOOD, BIKINI_GOODTUG_GOOD, RETRO_GOODTUG_GOOD, CATGIRL_GOODTUG_GOOD, AVIATOR_GOODTUG_GOOD, JOANNA_GOODTUG_GOOD, SPY_GEAR_DASH_GOOD, DINNER_JACKET_DASH_GOOD, GROOVY_OUTFIT_DASH_GOOD, AGENT_DASH_GOOD, SILENCED_GUN_GOOD, GOLDEN_GUN_GOOD, TOWN_GOOD, SNOW_AREA_GOOD, JUNGLE_GOOD, DEALPREMIUM_GEMS_GOOD, DEALPREMIUM_MICROFILMS_GOOD, DEALPREMIUM_AIRDROP_GOOD, DEALPREMIUM_CONTINUES_GOOD, DEALVALUE_GEMS_GOOD, DEALVALUE_MICROFILMS_GOOD, DEALVALUE_AIRDROP_GOOD, DEALVALUE_CONTINUES_GOOD, DEALSTARTER_GEMS_GOOD, DEALSTARTER_MICROFILMS_GOOD, DEALSTARTER_AIRDROP_GOOD, DEALSTARTER_CONTINUES_GOOD, DEALBARGAIN_CONTINUES_GOOD, DEALBARGAIN_MICROFILMS_GOOD, DEALBARGAIN_GEMS_GOOD, JETPACK_ITEM_BASE_UPGRADE_1, JETPACK_ITEM_BASE_UPGRADE_2, JETPACK_ITEM_BASE_UPGRADE_3, JETPACK_ITEM_BASE_UPGRADE_4, JETPACK_ITEM_BASE_UPGRADE_5, JETPACK_ITEM_BASE_UPGRADE_6, MAGNET_ITEM_BASE_UPGRADE_1, MAGNET_ITEM_BASE_UPGRADE_2, MAGNET_ITEM_BASE_UPGRADE_3, MAGNET_ITEM_BASE_UPGRADE_4, MAGNET_ITEM_BASE_UPGRADE_5, MAGNET_ITEM_BASE_UPGRADE_6, SLOWMO_ITEM_BASE_UPGRADE_1, SLOWMO_ITEM_BASE_UPGRADE_2, SLOWMO_ITEM_BASE_UPGRADE_3, SLOWMO_ITEM_BASE_UPGRADE_4, SLOWMO_ITEM_BASE_UPGRADE_5, SLOWMO_ITEM_BASE_UPGRADE_6, CLOAK_ITEM_BASE_UPGRADE_1, CLOAK_ITEM_BASE_UPGRADE_2, CLOAK_ITEM_BASE_UPGRADE_3, CLOAK_ITEM_BASE_UPGRADE_4, CLOAK_ITEM_BASE_UPGRADE_5, CLOAK_ITEM_BASE_UPGRADE_6, MULTIPLIER_GADGET_ITEM_BASE_UPGRADE_1, MULTIPLIER_GADGET_ITEM_BASE_UPGRADE_2, MULTIPLIER_GADGET_ITEM_BASE_UPGRADE_3, MULTIPLIER_GADGET_ITEM_BASE_UPGRADE_4, MULTIPLIER_GADGET_ITEM_BASE_UPGRADE_5, MULTIPLIER_GADGET_ITEM_BASE_UPGRADE_6};
		}

		/// <summary>
		/// Returns the ten packs: the five diamond packs followed by the five microfilm packs.
		/// </summary>
		public VirtualCurrencyPack[] GetCurrencyPacks()
		{
			return new[] {BAG_OF_PACK, CASE_OF_PACK, PILE_OF_PACK, CRATE_OF_PACK, VAULT_OF_PACK, _BAG_OF_PACK, _CASE_OF_PACK, _PILE_OF_PACK, _CRATE_OF_PACK, _VAULT_OF_PACK};
		}

		/// <summary>
		/// Returns all 19 categories. The order here differs from their declaration order; only
		/// membership is set by the lists above.
		/// </summary>
		public VirtualCategory[] GetCategories()
		{
			return new[] {CHARACTERS_CATEGORY, JETPACKS_CATEGORY, WEAPONS_CATEGORY, SPECIAL_CATEGORY, WALLPAPERS_CATEGORY, MAGNETS_CATEGORY, STARTINGAREAS_CATEGORY, SLOMO_CATEGORY, CLOAK_CATEGORY, MULTIPLIER_GADGET_CATEGORY, AIRDROP_CATEGORY, CONTINUE_CATEGORY, DEALS_CATEGORY, MISSIONSKIP_CATEGORY, DAILYPLAY_CATEGORY, MYSTERY_BOX_CATEGORY, DAILYCHALLENGE_CATEGORY, MULTIPLIERS_CATEGORY, DRONES_CATEGORY};
		}
	}
}
