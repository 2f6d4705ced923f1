// The store's pages built in code, as the scene and its prefabs would hold them: categories, items, their popups and buttons (blank art), deal buttons, suggestion popups, mystery box prizes.
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using ElneRex;

/// <summary>
/// The store in "MainScene": the tab pages of the store group (gadgets, characters, starting
/// areas, goodies, deals, the gem and microfilm packs), the items on them with the inspector
/// values the game reads (item ids, category names, templates, text holders), and the store's
/// popups (packs offered when short of currency, deal purchase, mystery box, suggested
/// purchase). Buttons are named so that `press &lt;name&gt;` reaches them: an item's buttons
/// "Buy_&lt;item id&gt;" (and "Preview_..."), a page's "Store_Close"; the store's tabs are on the
/// store group (host/Menus.cs).
/// </summary>
public static class Store
{
    static readonly string[] Gadgets = { FatStore.JETPACK_GOOD_ITEM_ID, FatStore.MAGNET_GOOD_ITEM_ID, FatStore.SLOWMO_GOOD_ITEM_ID, FatStore.CLOAK_GOOD_ITEM_ID, FatStore.MULTIPLIER_GADGET_GOOD_ITEM_ID };
    static readonly string[] GadgetCategories = { "Jetpacks", "Magnets", "SloMo", "Cloak", "Multiplier Gadget" };

    /// <summary>
    /// Fills the store group of the UI (before the UI wakes, so the UI manager finds the pages)
    /// and adds the store's popups to the popup manager of the boot scene.
    /// </summary>
    public static void BuildPages(GameObject ui)
    {
        GameObject group = ui.transform.Find("StorePages").gameObject;

        GameObject gadgets = group.transform.Find("gadget").gameObject;
        GameObject characters = Build.Page(group, "characters");
        GameObject areas = Build.Page(group, "starting_areas");
        GameObject goodies = Build.Page(group, "goodies");
        GameObject deals = Build.Page(group, "deals");
        GameObject gems = group.transform.Find("Gradient_BG_Gems").gameObject;
        GameObject microfilms = group.transform.Find("Gradient_BG_Microfilms").gameObject;
        foreach (GameObject page in new GameObject[] { gadgets, characters, areas, goodies, deals, gems, microfilms })
        {
            CloseButton(page);
        }

        // Gadgets: a category per gadget, each with its one upgradable good.
        for (int i = 0; i < Gadgets.Length; i++)
        {
            Category<cStoreItemUpgrade>(gadgets, GadgetCategories[i], Gadgets[i]);
        }
        Category<cDroneStoreItem>(gadgets, "Drones", FatStore.STANDARD_DRONE_GOOD_ITEM_ID);
        Category<cStoreSpecialItem>(gadgets, "Special", FatStore.GEM_CLONER_GOOD_ITEM_ID);
        Item<cMysteryBoxStoreItem>(gadgets, FatStore.MYSTERY_BOX_GOOD_ITEM_ID, "Purchase");

        Characters(characters);

        // Starting areas: the jungle is free and equipped at first; the others unlock at a score
        // multiplier (the table of the starting area manager) or with their unlock item.
        StartingArea(areas, FatStore.JUNGLE_GOOD_ITEM_ID, FatStore.JUNGLE_UNLOCK_GOOD_ITEM_ID, true);
        StartingArea(areas, FatStore.TOWN_GOOD_ITEM_ID, FatStore.TOWN_UNLOCK_GOOD_ITEM_ID, false);
        StartingArea(areas, FatStore.SNOW_AREA_GOOD_ITEM_ID, FatStore.SNOW_UNLOCK_GOOD_ITEM_ID, false);
        cStartingAreaManager.GetInstance().m_StartingAreaUnlock = new cStartingAreaManager.cStartingAreaUnlock[] {
            Unlock(FatStore.JUNGLE_GOOD_ITEM_ID, 3), Unlock(FatStore.TOWN_GOOD_ITEM_ID, 5), Unlock(FatStore.SNOW_AREA_GOOD_ITEM_ID, 10) };

        // Goodies: wallpapers, previewed full screen and saved to the camera roll once bought.
        Wallpaper(goodies, FatStore.SPY_DROP_GOOD_ITEM_ID, "2D/Wallpapers/wallpaper_spydrop");
        Wallpaper(goodies, FatStore.VILLIANS_GOOD_ITEM_ID, "2D/Wallpapers/wallpaper_villians");
        Wallpaper(goodies, FatStore.SNOW_GOOD_ITEM_ID, "2D/Wallpapers/wallpaper_snow");
        cWallpaperPreview preview = cWallpaperPreview.GetInstance();
        preview.m_RawImageObject = Build.Child<RawImage>("WallpaperImage", preview.m_PreviewObject);
        Call(Build.Child<Button>("ClosePreview", preview.m_PreviewObject), Build.Add<cWallpaperCloseAndUnload>(preview.m_PreviewObject), "CloseAndUnload");

        // Deals: a card per pack opens the purchase popup for it.
        Transform popups = cPopupManager.GetInstance().m_PopupsAttachedTo;
        foreach (cDealsManager.cDealsManagerItem deal in cDealsManager.GetInstance().m_DealItemsEditor)
        {
            cDealsItem card = Item<cDealsItem>(deals, deal.m_SoomlaDealId, "PurchaseItem");
            card.m_ButtonAction = cDealsItem.eButtonAction.SHOW_INFO_POPUP;
            card.m_ShowInfoPopupAction.AddListener(() => cPopupManager.GetInstance().OpenPopup("popup_Deals_Purchase"));
        }
        GameObject dealPopup = popups.Find("popup_Deals_Purchase").gameObject;
        // The popup's item takes the deal shown (cPopupDealsPurchase).
        cDealsItem dealBuy = Item<cDealsItem>(dealPopup, string.Empty, "PurchaseItem", "Deal");
        dealBuy.m_ButtonAction = cDealsItem.eButtonAction.PURCHASE;
        dealPopup.GetComponent<cPopupDealsPurchase>().m_DealsItem = dealBuy;
        dealBuy.m_OnCompletedPurchase.AddListener(() => cPopupManager.GetInstance().ClosePopup("popup_Deals_Purchase"));
        // Each pack prompt sells its deal on the spot.
        cPopupsStarterPackPrompt starterPrompt = popups.Find("popup_StarterDeal").GetComponent<cPopupsStarterPackPrompt>();
        DealPrompt(starterPrompt, FatStore.STARTER_PACK_GOOD_ITEM_ID, starterPrompt.SuccessfulPurchase);
        cPopupsBargainPackPrompt bargainPrompt = popups.Find("popup_BargainDeal").GetComponent<cPopupsBargainPackPrompt>();
        DealPrompt(bargainPrompt, FatStore.BARGAIN_PACK_GOOD_ITEM_ID, bargainPrompt.SuccessfulPurchase);
        cPopupsValuePackPrompt valuePrompt = popups.Find("popup_ValueDeal").GetComponent<cPopupsValuePackPrompt>();
        DealPrompt(valuePrompt, FatStore.VALUE_PACK_GOOD_ITEM_ID, valuePrompt.SuccessfulPurchase);
        cPopupsPremiumPackPrompt premiumPrompt = popups.Find("popup_PremiumDeal").GetComponent<cPopupsPremiumPackPrompt>();
        DealPrompt(premiumPrompt, FatStore.PREMIUM_PACK_GOOD_ITEM_ID, premiumPrompt.SuccessfulPurchase);

        // Currency packs (real money).
        IAPCategory(gems, FatStore.GEMS_CURRENCY_ITEM_ID);
        IAPCategory(microfilms, FatStore.MICROFILMS_CURRENCY_ITEM_ID);

        // Short of currency: three pack slots in each "not enough" popup.
        PackSlots(popups.Find("popup_not_enough_gems").GetComponent<cPopupNotEnoughGems>());
        PackSlots(popups.Find("popup_not_enough_microfilms").GetComponent<cPopupNotEnoughGems>());

        UnlockedMessage(popups.Find("popup_unlocked_message").GetComponent<cPopupUnlockedMessage>());
        MysteryBoxPopup(popups.gameObject);
        SuggestedPurchases(popups.gameObject);
        OtherSuggestions(popups.gameObject);
        DealButtons(deals);
        MysteryBoxPrizes(gadgets, popups.gameObject);
        SingleUseItems(group, gadgets, ui);
    }

    #region Pages and buttons

    /// <summary>
    /// The page's close button (the store's tabs are on the store group, host/Menus.cs). It closes
    /// the store's background with the page (host/Scenes.cs shows it with the store).
    /// </summary>
    static void CloseButton(GameObject page)
    {
        string pageName = page.name;
        Build.Button(page, "Store_Close", () => { cUIManager.GetInstance().HidePage(pageName); cUIManager.GetInstance().HidePage("Store_White_Background_Bottom"); });
    }

    /// <summary>
    /// A button that calls a method of a component when clicked, as a persistent listener set in
    /// the inspector: on a prefab's copy it calls the copy's component.
    /// </summary>
    static void Call(Button button, Component target, string method)
    {
        StoreCall call = Build.Add<StoreCall>(button.gameObject);
        call.m_Target = target;
        call.m_Method = method;
    }

    static cTemporaryTextHolder Text(GameObject parent, string name)
    {
        cTemporaryTextHolder holder = new cTemporaryTextHolder();
        holder.m_TextMeshPro = Build.Child<TextMeshProUGUI>(name, parent);
        return holder;
    }

    /// <summary>
    /// The parts of a store item's view: name, price, amount owned, currency icon, and its buy
    /// button named after the item (press Buy_&lt;id&gt;) calling the given method.
    /// </summary>
    static void View(cStoreItem item, string id, string buyMethod)
    {
        GameObject go = item.gameObject;
        item.m_NameText = Text(go, "Name_" + id);
        item.m_PriceText = Text(go, "Price_" + id);
        item.m_LockedPriceText = new cTemporaryTextHolder();
        item.m_DescriptionText = new cTemporaryTextHolder();
        item.m_AmountOwned = Build.Child<TextMeshProUGUI>("Owned_" + id, go);
        item.m_CurrencyIcon = Build.Child<Image>("CurrencyIcon", go);
        Call(Build.Child<Button>("Buy_" + id, go), item, buyMethod);
    }

    /// <summary>
    /// A store item of the scene with its item id.
    /// </summary>
    static T Item<T>(GameObject parent, string id, string buyMethod, string viewName = null) where T : cStoreItem
    {
        string name = viewName != null ? viewName : id;
        GameObject go = Build.Child("Item_" + name, parent, false);
        T item = Build.Add<T>(go);
        item.m_SoomlaItemID = id;
        View(item, name, buyMethod);
        go.SetActive(true);
        return item;
    }

    /// <summary>
    /// A pack prompt's deal item: it buys its deal (its Soomla id kept) and a completed purchase
    /// goes to the prompt.
    /// </summary>
    static void DealPrompt(Component prompt, string dealId, UnityEngine.Events.UnityAction success)
    {
        cDealsItem buy = Item<cDealsItem>(prompt.gameObject, dealId, "PurchaseItem");
        buy.m_ButtonAction = cDealsItem.eButtonAction.PURCHASE;
        buy.m_RetainSoomlaID = true;
        buy.m_OnCompletedPurchase.AddListener(success);
    }

    /// <summary>
    /// A prefab (template) of a store item, whose copies the category makes per catalogue item.
    /// </summary>
    static GameObject Template<T>(string name, string itemId, string buyMethod) where T : cStoreItem
    {
        GameObject template = Build.Root(name);
        T item = Build.Add<T>(template);
        // The prefab is made for its gadget: a copy refreshes on waking, before the category
        // gives it its item.
        item.m_SoomlaItemID = itemId;
        View(item, name, buyMethod);
        PlayerLoopStandIn.MarkAsPrefab(template);
        template.SetActive(true);
        return template;
    }

    #endregion

    #region Categories

    /// <summary>
    /// A catalogue category of one item: the category makes the item from its prefab.
    /// </summary>
    static void Category<T>(GameObject page, string categoryName, string itemId) where T : cStoreItem
    {
        GameObject go = Build.Child(categoryName, page, false);
        Build.Add<RectTransform>(go);
        cStoreCategory category = Build.Add<cStoreCategory>(go);
        category.m_StoreCategory = categoryName;
        category.m_StoreType = cStoreCategory.eStoreType.TILE_VERTICAL;
        category.m_StoreItemTemplate = Template<T>(itemId, itemId, "PurchaseItem");
        go.SetActive(true);
    }

    /// <summary>
    /// The packs of a currency, made by the category from the catalogue's packs of that currency;
    /// each copy names its buy button after its pack (StoreItemNames).
    /// </summary>
    static void IAPCategory(GameObject page, string currencyId)
    {
        GameObject go = Build.Child("Packs_" + currencyId, page, false);
        Build.Add<RectTransform>(go);
        cStoreCategoryIAP category = Build.Add<cStoreCategoryIAP>(go);
        category.m_StoreCategory = currencyId;
        category.m_StoreType = cStoreCategory.eStoreType.TILE_VERTICAL;
        GameObject template = Build.Root("Pack");
        cStoreItemIAP item = Build.Add<cStoreItemIAP>(template);
        View(item, "Pack", "PurchaseItem");
        item.m_IAPImage = Build.Child<RawImage>("Icon", template);
        Build.Add<StoreItemNames>(template);
        PlayerLoopStandIn.MarkAsPrefab(template);
        template.SetActive(true);
        category.m_StoreItemTemplate = template;
        go.SetActive(true);
    }

    static void PackSlots(cPopupNotEnoughGems popup)
    {
        popup.m_StoreItems = new cStoreItemIAP[3];
        for (int i = 0; i < popup.m_StoreItems.Length; i++)
        {
            GameObject go = Build.Child("Slot_" + (i + 1), popup.gameObject, false);
            cStoreItemIAP item = Build.Add<cStoreItemIAP>(go);
            View(item, "Slot_" + (i + 1), "PurchaseItem");
            item.m_IAPImage = Build.Child<RawImage>("Icon", go);
            popup.m_StoreItems[i] = item;
        }
    }

    #endregion

    #region Items

    static void StartingArea(GameObject page, string id, string unlockId, bool byDefault)
    {
        GameObject go = Build.Child("Item_" + id, page, false);
        cStartingAreaItem item = Build.Add<cStartingAreaItem>(go);
        item.m_SoomlaItemID = id;
        item.m_AlternatePriceSoomlaItemID = unlockId;
        item.m_UnlockAndEquipByDefault = byDefault;
        // Its success handler does not close the wait popup (cStartingAreaItem.OnPurchaseSuccess).
        item.m_ShowWaitPopupOnStartPurchase = false;
        View(item, id, "PurchaseItem");
        item.m_PurchaseCostText = Build.Child("CostText", go, false);
        item.m_PurchaseEquipText = Build.Child("EquipText", go, false);
        go.SetActive(true);
    }

    static cStartingAreaManager.cStartingAreaUnlock Unlock(string id, int multiplier)
    {
        cStartingAreaManager.cStartingAreaUnlock unlock = new cStartingAreaManager.cStartingAreaUnlock();
        unlock.m_SoomlaId = id;
        unlock.m_UnlockAtMultiplier = multiplier;
        return unlock;
    }

    static void Wallpaper(GameObject page, string id, string path)
    {
        GameObject go = Build.Child("Item_" + id, page, false);
        cWallpaperItem item = Build.Add<cWallpaperItem>(go);
        item.m_SoomlaItemID = id;
        item.m_PathToWallPaperAsset = path;
        View(item, id, "PurchaseItem");
        Call(Build.Child<Button>("Preview_" + id, go), item, "ShowPreview");
        go.SetActive(true);
    }

    /// <summary>
    /// The character select: a carousel of the main characters (tap one: Character_&lt;runner&gt;),
    /// outfit buttons (Outfit_1..4), the 3D character and the buy / equip buttons of the one
    /// shown (Buy_Character, Equip_Character).
    /// </summary>
    static void Characters(GameObject page)
    {
        GameObject go = Build.Child("CharacterSelect", page, false);
        cCharacterChangeController controller = Build.Add<cCharacterChangeController>(go);
        cCharacterStoreItemManager items = Build.Art(Build.Add<cCharacterStoreItemManager>(go));
        controller.m_StoreItemManager = items;

        GameObject scroll = Build.Child("CharacterScroll", go, false);
        Build.Add<RectTransform>(scroll).sizeDelta = new Vector2(Screen.width, 300.0f);
        Build.Add<ScrollRect>(scroll);
        cScrollBoxSnap snap = Build.Add<cScrollBoxSnap>(scroll);
        snap.m_ScrollType = cScrollBoxSnap.eScrollType.SCROLL_HORIZONTAL;
        snap.m_OnScreenSelected.AddListener(controller.ChangedScrollCharacter);
        GameObject content = Build.Child("Content", scroll, false);
        Build.Add<RectTransform>(content);
        snap.m_ScreensContainer = content.transform;
        Build.Add<HorizontalLayoutGroup>(content);
        cScrollContentsCreator creator = Build.Add<cScrollContentsCreator>(content);
        creator.m_ScrollSnap = snap;
        creator.m_Layout = content.GetComponent<HorizontalLayoutGroup>();
        creator.m_CharacterChangeController = controller;
        creator.m_ScrollItem = ScrollCharacterTemplate();
        content.SetActive(true);
        scroll.SetActive(true);
        controller.m_ScrollSnap = snap;
        controller.m_ScrollcontentsCreator = creator;
        items.m_ScrollCharacters = creator;

        GameObject menuCharacter = Build.Child("MenuCharacter", go, false);
        Build.Add<CharacterSelectAnimationController>(menuCharacter);
        controller.m_3DMenuCharacter = Build.Add<c3DMenuCharacter>(menuCharacter);
        menuCharacter.SetActive(true);

        controller.OutfitButtonObjects = new GameObject[4];
        controller.m_OutfitButtons = new Button[4];
        controller.m_OutfitButtonForegrounds = new Image[4];
        for (int i = 0; i < 4; i++)
        {
            int index = i;
            Button outfit = Build.Child<Button>("Outfit_" + (i + 1), go);
            outfit.onClick.AddListener(() => controller.OnOutfitButtonClicked(index));
            controller.OutfitButtonObjects[i] = outfit.gameObject;
            controller.m_OutfitButtons[i] = outfit;
            controller.m_OutfitButtonForegrounds[i] = Build.Child<Image>("Foreground", outfit.gameObject);
        }
        controller.m_OutfitHighlight = Build.Child("OutfitHighlight", go, false);

        // The texts of the character shown, and its buttons (each shown by the manager as fits).
        foreach (TextMeshProUGUI text in new TextMeshProUGUI[] { items.m_TheNameText, items.m_ThePriceText, items.m_LockedText, items.m_CollectText, items.m_LockedPriceText })
        {
            text.gameObject.name = "Character" + text.gameObject.name.Substring(2).Replace("The", "").Replace("Text", "");
            text.gameObject.SetActive(true);
        }
        // The locked and collect texts are on their buttons.
        items.m_LockedText.transform.SetParent(items.m_LockedButton.transform, false);
        items.m_LockedPriceText.transform.SetParent(items.m_LockedButton.transform, false);
        items.m_CollectText.transform.SetParent(items.m_CollectButton.transform, false);
        Build.Add<Button>(items.m_PurchaseButton).onClick.AddListener(items.PurchaseItem);
        items.m_PurchaseButton.name = "Buy_Character";
        Build.Add<Button>(items.m_EquipButton).onClick.AddListener(() => items.EquipCurrentItem());
        items.m_EquipButton.name = "Equip_Character";
        items.m_EquippedButton.name = "Equipped";
        items.m_LockedButton.name = "Locked";
        items.m_CollectButton.name = "Collect";
        // Their labels: the one shown tells the state of the character shown.
        foreach (GameObject button in new GameObject[] { items.m_PurchaseButton, items.m_EquipButton, items.m_EquippedButton, items.m_LockedButton, items.m_CollectButton })
        {
            Build.Child<TextMeshProUGUI>("CharacterButton", button).text = button.name.Replace("_Character", "");
        }
        go.SetActive(true);
    }

    /// <summary>
    /// The carousel's entry prefab: the character's image, its ticks and "new" icon, and a button
    /// that picks it.
    /// </summary>
    static GameObject ScrollCharacterTemplate()
    {
        GameObject template = Build.Root("ScrollCharacter");
        Build.Add<RectTransform>(template).sizeDelta = new Vector2(200.0f, 300.0f);
        cScrollCharacter item = Build.Add<cScrollCharacter>(template);
        item.m_Image = Build.Child<Image>("Image", template);
        Build.Add<RectTransform>(item.m_Image.gameObject);
        Build.Child("Tick", template, false);
        Build.Child("Tick_Purchased", template, false);
        Build.Child("NewIcon", template);
        Call(Build.Add<Button>(template), item, "ItemClicked");
        Build.Add<StoreItemNames>(template);
        PlayerLoopStandIn.MarkAsPrefab(template);
        template.SetActive(true);
        return template;
    }

    #endregion

    #region Popups

    /// <summary>
    /// The "You unlocked" popup of a bought character or gadget: its background quad, the 3D
    /// gadget and 3D character it shows.
    /// </summary>
    static void UnlockedMessage(cPopupUnlockedMessage popup)
    {
        popup.m_BackgroundQuad.sharedMaterial = new Material((Shader)null);
        popup.m_Upgrade3DGadgetComponent = Build.Child<cUpgrade3DObject>("Gadget3D", popup.gameObject);
        GameObject character = Build.Child("Character3D", popup.gameObject, false);
        Build.Add<CharacterSelectAnimationController>(character);
        popup.m_3DMenuCharacter = Build.Add<c3DMenuCharacter>(character);
        character.SetActive(true);
        popup.m_UnlockedText.gameObject.name = "Unlocked";
        popup.m_UnlockedText.gameObject.SetActive(true);
    }

    /// <summary>
    /// The briefcase popup: tapping opens the briefcase, whose animation reveals the prize.
    /// </summary>
    static void MysteryBoxPopup(GameObject parent)
    {
        cPopupMysteryBox popup = Build.Popup<cPopupMysteryBox>(parent, "popup_MysteryBriefcase");
        GameObject briefcase = Build.Root("Briefcase");
        Build.Add<Animator>(briefcase);
        Build.Add<cMysteryBoxEvents>(briefcase);
        Build.Add<BriefcaseAnimator>(briefcase);
        PlayerLoopStandIn.MarkAsPrefab(briefcase);
        briefcase.SetActive(true);
        popup.m_3DBriefcase = Build.Child<cMysteryBox3DObject>("Briefcase3D", popup.gameObject, false);
        popup.m_3DBriefcase.m_BriefcasePrefab = briefcase;
        popup.m_3DBriefcase.gameObject.SetActive(true);
        popup.m_BackgroundQuad.sharedMaterial = new Material((Shader)null);
        popup.m_MessageText.gameObject.name = "Prize";
        popup.m_TapToContinueText.gameObject.name = "TapText";
    }

    /// <summary>
    /// After a run, every second run: a gadget upgrade that is not fully upgraded, in a popup
    /// that sells it (a category per gadget; the one suggested is shown).
    /// </summary>
    static void SuggestedPurchases(GameObject parent)
    {
        cPopupSuggestedPurchase_Upgrade popup = Build.Popup<cPopupSuggestedPurchase_Upgrade>(parent, "popup_Suggested_Purchase_Upgrade");
        popup.m_StoreUpgradeItems = new GameObject[Gadgets.Length];
        for (int i = 0; i < Gadgets.Length; i++)
        {
            GameObject holder = Build.Child(GadgetCategories[i], popup.gameObject, false);
            GameObject go = Build.Child("Suggested_" + GadgetCategories[i], holder, false);
            Build.Add<RectTransform>(go);
            cStoreCategory category = Build.Add<cStoreCategory>(go);
            category.m_StoreCategory = GadgetCategories[i];
            category.m_StoreType = cStoreCategory.eStoreType.TILE_VERTICAL;
            category.m_StoreItemTemplate = Template<cStoreItemUpgrade>("Suggested_" + Gadgets[i], Gadgets[i], "PurchaseItem");
            // Bought from the suggestion: reported, and the popup closes.
            UnityEngine.Events.UnityEvent bought = category.m_StoreItemTemplate.GetComponent<cStoreItemUpgrade>().m_Action_OnSuccess;
            bought.AddListener(popup.SuccessfulPurchase);
            bought.AddListener(() => popup.ClosePopup(false));
            go.SetActive(true);
            popup.m_StoreUpgradeItems[i] = holder;
        }
        Build.Button(popup.gameObject, "NoThanks", popup.IgnorePurchase);

        cSetupSuggestedPopup setupPopup = Build.Add<cSetupSuggestedPopup>(cPopupManager.GetInstance().gameObject);
        cSuggestedPurchaseManager manager = cSuggestedPurchaseManager.GetInstance();
        Suggest(manager.m_Action_SuggestJetpack, setupPopup, "Jetpacks");
        Suggest(manager.m_Action_SuggestMagnet, setupPopup, "Magnets");
        Suggest(manager.m_Action_SuggestSlowmo, setupPopup, "SloMo");
        Suggest(manager.m_Action_SuggestCloak, setupPopup, "Cloak");
        Suggest(manager.m_Action_SuggestMultiplierGadget, setupPopup, "Multiplier Gadget");

        // Few gems collected in the run: the magnet first; otherwise any gadget.
        cSuggestedPurchaseManager.cSuggestedPurchaseOptions fewGems = Option("Few gems", 2, cSuggestedPurchaseManager.eSuggestedPurchaseType.MAGNET);
        cSuggestedPurchaseManager.cSuggestedPurchaseRules rule = new cSuggestedPurchaseManager.cSuggestedPurchaseRules();
        rule.m_RuleType = cSuggestedPurchaseManager.eRuleType.GEMS_COLLECTED;
        rule.m_Comparison = cSuggestedPurchaseManager.eRuleComparison.LESS_THAN;
        rule.m_Value = 50;
        fewGems.m_Rules.Add(rule);
        cSuggestedPurchaseManager.cSuggestedPurchaseOptions gadgets = Option("Gadgets", 1, cSuggestedPurchaseManager.eSuggestedPurchaseType.JETPACK,
            cSuggestedPurchaseManager.eSuggestedPurchaseType.SLOWMO, cSuggestedPurchaseManager.eSuggestedPurchaseType.CLOAK, cSuggestedPurchaseManager.eSuggestedPurchaseType.MULTIPLIER_GADGET);
        // The manager woke in the boot scene (sorting its options by priority, lowest first).
        manager.m_PurchaseOptions.Add(gadgets);
        manager.m_PurchaseOptions.Add(fewGems);
    }

    /// <summary>
    /// The other suggestions, each in its own popup with its buy and ignore buttons: a starting
    /// area, the gem cloner, a character, a mission skip, and the placeholder (the airdrop). The
    /// double agent is not in the catalogue (FatStore.cs), so it is never suggested.
    /// </summary>
    static void OtherSuggestions(GameObject parent)
    {
        cSuggestedPurchaseManager manager = cSuggestedPurchaseManager.GetInstance();

        cPopupSuggestedPurchase_Area area = Build.Popup<cPopupSuggestedPurchase_Area>(parent, "popup_Suggested_Purchase_Area");
        area.m_Text.gameObject.name = "AreaText";
        area.m_Text.text = "Start your runs in [AREA]";
        area.m_Text.gameObject.SetActive(true);
        area.m_StringToReplace = "[AREA]";
        string[] areas = { FatStore.JUNGLE_GOOD_ITEM_ID, FatStore.TOWN_GOOD_ITEM_ID, FatStore.SNOW_AREA_GOOD_ITEM_ID };
        string[] unlocks = { FatStore.JUNGLE_UNLOCK_GOOD_ITEM_ID, FatStore.TOWN_UNLOCK_GOOD_ITEM_ID, FatStore.SNOW_UNLOCK_GOOD_ITEM_ID };
        area.m_StartingAreaOptions = new cStartingAreaItem[areas.Length];
        for (int i = 0; i < areas.Length; i++)
        {
            cStartingAreaItem item = Item<cStartingAreaItem>(area.gameObject, areas[i], "PurchaseItem", "Suggested_" + areas[i]);
            item.m_AlternatePriceSoomlaItemID = unlocks[i];
            // Its success handler does not close the wait popup (cStartingAreaItem.OnPurchaseSuccess).
            item.m_ShowWaitPopupOnStartPurchase = false;
            item.m_PurchaseCostText = Build.Child("CostText", item.gameObject, false);
            item.m_PurchaseEquipText = Build.Child("EquipText", item.gameObject, false);
            item.m_Action_OnSuccess.AddListener(area.SuccessfulPurchase);
            area.m_StartingAreaOptions[i] = item;
        }
        Build.Button(area.gameObject, "BuyArea", area.PurchaseArea);
        Build.Button(area.gameObject, "NoThanks", area.IgnorePurchase);
        Open(manager.m_Action_SuggestArea, "popup_Suggested_Purchase_Area");

        cPopupSuggestedPurchase_GemCloner cloner = Build.Popup<cPopupSuggestedPurchase_GemCloner>(parent, "popup_Suggested_Purchase_GemCloner");
        cStoreSpecialItem clonerItem = Item<cStoreSpecialItem>(cloner.gameObject, FatStore.GEM_CLONER_GOOD_ITEM_ID, "PurchaseItem", "Suggested_" + FatStore.GEM_CLONER_GOOD_ITEM_ID);
        clonerItem.m_Action_OnSuccess.AddListener(cloner.SuccessfulPurchase);
        Build.Button(cloner.gameObject, "NoThanks", cloner.IgnorePurchase);
        Open(manager.m_Action_SuggestGemCloner, "popup_Suggested_Purchase_GemCloner");

        cPopupSuggestedPurchase_Character character = Build.Popup<cPopupSuggestedPurchase_Character>(parent, "popup_Suggested_Purchase_Character");
        character.m_StoreItem = Item<cCharacterSuggestionItem>(character.gameObject, string.Empty, "PurchaseItem", "SuggestedCharacter");
        Build.Button(character.gameObject, "BuyCharacter", character.BuyCharacter);
        Build.Button(character.gameObject, "NoThanks", character.IgnorePurchase);
        Open(manager.m_Action_SuggestCharacter, "popup_Suggested_Purchase_Character");

        cPopupSuggestedPurchase_Mission mission = Build.Popup<cPopupSuggestedPurchase_Mission>(parent, "popup_Suggested_Purchase_Mission");
        mission.m_StoreItem = Item<cMissionSuggestedItem>(mission.gameObject, string.Empty, "PurchaseItem", "SuggestedMission");
        mission.m_MissionTitle.gameObject.name = "MissionTitle";
        mission.m_MissionTitle.gameObject.SetActive(true);
        mission.m_MissionDescription.gameObject.name = "MissionDescription";
        mission.m_MissionDescription.gameObject.SetActive(true);
        Build.Button(mission.gameObject, "BuyMission", mission.BuyMission);
        Build.Button(mission.gameObject, "NoThanks", mission.IgnorePurchase);
        Open(manager.m_Action_SuggestMissionObjective, "popup_Suggested_Purchase_Mission");

        cPopupSuggestedPurchase_Placeholder placeholder = Build.Popup<cPopupSuggestedPurchase_Placeholder>(parent, "popup_Suggested_Purchase_Placeholder");
        placeholder.m_PlaceholderType.gameObject.name = "Suggestion";
        placeholder.m_PlaceholderType.gameObject.SetActive(true);
        Open(manager.m_Action_Placeholder, "popup_Suggested_Purchase_Placeholder");

        // After some runs without a change, the matching offer comes first (higher priority than
        // the gadget options; the list stays sorted by priority, lowest first).
        manager.m_PurchaseOptions.Add(Rule(Option("Long run", 3, cSuggestedPurchaseManager.eSuggestedPurchaseType.GEM_CLONER, cSuggestedPurchaseManager.eSuggestedPurchaseType.AIRDROP),
            cSuggestedPurchaseManager.eRuleType.DISTANCE_RUN, 2000));
        manager.m_PurchaseOptions.Add(Rule(Option("Same area", 4, cSuggestedPurchaseManager.eSuggestedPurchaseType.AREAS),
            cSuggestedPurchaseManager.eRuleType.RUNS_SINCE_CHANGED_AREA, 10));
        manager.m_PurchaseOptions.Add(Rule(Option("Same character", 4, cSuggestedPurchaseManager.eSuggestedPurchaseType.BUY_CHARACTER),
            cSuggestedPurchaseManager.eRuleType.RUNS_SINCE_BOUGHT_CHARACTER, 10));
        manager.m_PurchaseOptions.Add(Rule(Option("Stuck on a mission", 5, cSuggestedPurchaseManager.eSuggestedPurchaseType.SKIP_OBJECTIVE),
            cSuggestedPurchaseManager.eRuleType.RUNS_SINCE_COMPLETED_OBJECTIVE, 5));
    }

    static void Open(UnityEngine.Events.UnityEvent action, string popupName)
    {
        action.AddListener(() => cPopupManager.GetInstance().OpenPopup(popupName));
    }

    /// <summary>
    /// The option's rule: the value at least this much.
    /// </summary>
    static cSuggestedPurchaseManager.cSuggestedPurchaseOptions Rule(cSuggestedPurchaseManager.cSuggestedPurchaseOptions option, cSuggestedPurchaseManager.eRuleType type, int atLeast)
    {
        cSuggestedPurchaseManager.cSuggestedPurchaseRules rule = new cSuggestedPurchaseManager.cSuggestedPurchaseRules();
        rule.m_RuleType = type;
        rule.m_Comparison = cSuggestedPurchaseManager.eRuleComparison.GREATER_THAN_OR_EQUAL_TO;
        rule.m_Value = atLeast;
        option.m_Rules.Add(rule);
        return option;
    }

    static void Suggest(UnityEngine.Events.UnityEvent action, cSetupSuggestedPopup setup, string category)
    {
        action.AddListener(() => cPopupManager.GetInstance().OpenPopup("popup_Suggested_Purchase_Upgrade"));
        action.AddListener(() => setup.SetupSuggestedPopup(category));
    }

    static cSuggestedPurchaseManager.cSuggestedPurchaseOptions Option(string name, int priority, params cSuggestedPurchaseManager.eSuggestedPurchaseType[] suggestions)
    {
        cSuggestedPurchaseManager.cSuggestedPurchaseOptions option = new cSuggestedPurchaseManager.cSuggestedPurchaseOptions();
        option.m_OptionName = name;
        option.m_Priority = priority;
        option.m_Suggestions.AddRange(suggestions);
        option.SetupSuggestions();
        return option;
    }

    /// <summary>
    /// On the deals page, beside the deal cards: a button per pack prompt (starter, bargain,
    /// value, premium).
    /// </summary>
    static void DealButtons(GameObject deals)
    {
        Build.GameButton(deals, "OpenStarterDeal", cButton.eButton.OPEN_STARTERPACK);
        Build.GameButton(deals, "OpenBargainDeal", cButton.eButton.OPEN_BARGAINPACK);
        Build.GameButton(deals, "OpenValueDeal", cButton.eButton.OPEN_VALUEPACK);
        Build.GameButton(deals, "OpenPremiumDeal", cButton.eButton.OPEN_PREMIUM_PACK);
    }

    /// <summary>
    /// The mystery box's prizes (a row each: icon, amount, name) and its jackpot, in a popup opened
    /// from the mystery box's store card.
    /// </summary>
    static void MysteryBoxPrizes(GameObject gadgets, GameObject parent)
    {
        cPopupMysteryBriefcase popup = Build.Popup<cPopupMysteryBriefcase>(parent, "popup_MysteryBriefcase_Prizes");
        popup.m_JackpotTitleText.gameObject.name = "JackpotTitle";
        popup.m_JackpotTitleText.gameObject.SetActive(true);
        popup.m_JackpotAmountText.gameObject.name = "JackpotAmount";
        popup.m_JackpotAmountText.gameObject.SetActive(true);
        // One row a prize the popup lists (cPopupMysteryBriefcase.m_PrizeList).
        popup.m_PrizeBoxes = new cMysteryBoxInfoBox[9];
        for (int i = 0; i < popup.m_PrizeBoxes.Length; i++)
        {
            GameObject row = Build.Child("Prize_" + (i + 1), popup.gameObject, false);
            cMysteryBoxInfoBox box = Build.Add<cMysteryBoxInfoBox>(row);
            box.m_Icon = Build.Child<Image>("Icon", row);
            box.m_Amount = Build.Child("Amount", row);
            box.m_AmountText = Build.Child<TextMeshProUGUI>("Prize" + (i + 1) + "Amount", box.m_Amount);
            box.m_TitleText = Build.Child<TextMeshProUGUI>("Prize" + (i + 1) + "Name", row);
            row.SetActive(true);
            popup.m_PrizeBoxes[i] = box;
        }

        GameObject card = gadgets.transform.Find("Item_" + FatStore.MYSTERY_BOX_GOOD_ITEM_ID).gameObject;
        GameObject button = Build.Child("MysteryBoxPrizes", card);
        cOpenPopup open = Build.Add<cOpenPopup>(button);
        Build.Add<Button>(button).onClick.AddListener(() => open.OpenPopup("popup_MysteryBriefcase_Prizes"));
    }

    /// <summary>
    /// The single-use items refreshed after a mystery box prize (drones, boxes, +5 and airdrops
    /// owned) and whose "new" banners the badges check: the mystery box card (with its banner) and
    /// the run's +5 and airdrop items. The store's drone item is made from its category's template
    /// when the page opens, so no scene object can name it.
    /// </summary>
    static void SingleUseItems(GameObject group, GameObject gadgets, GameObject ui)
    {
        cSingleUseStoreItemManager manager = Build.Child<cSingleUseStoreItemManager>("SingleUseItems", group);
        cMysteryBoxStoreItem box = gadgets.transform.Find("Item_" + FatStore.MYSTERY_BOX_GOOD_ITEM_ID).GetComponent<cMysteryBoxStoreItem>();
        TextMeshProUGUI banner = Build.Child<TextMeshProUGUI>("MysteryBoxNew", box.gameObject);
        banner.text = "NEW";
        box.m_NewBanner = banner.gameObject;
        manager.m_MysteryBoxItem = box;
        manager.m_MultiplierItem = ui.transform.Find("InGame/Plus5Multiplier").GetComponent<cStoreItem>();
        manager.m_AirdropItem = ui.transform.Find("InGame/AirDrop").GetComponent<cStoreItem>();
        cNewItemNotificationManager.GetInstance().m_SingleUseItemsManager = manager;
    }

    #endregion
}

/// <summary>
/// A persistent listener of a button, as the inspector stores it (target and method name): the
/// button of a prefab's copy calls the copy's component.
/// </summary>
public class StoreCall : MonoBehaviour
{
    public Component m_Target;
    public string m_Method = string.Empty;

    void Awake()
    {
        GetComponent<Button>().onClick.AddListener(Click);
    }

    void Click()
    {
        MethodInfo method = m_Target.GetType().GetMethod(m_Method, BindingFlags.Instance | BindingFlags.Public, null, System.Type.EmptyTypes, null);
        method.Invoke(m_Target, null);
    }
}

/// <summary>
/// On a copy made from a prefab, once it is given what it shows: a currency pack names its
/// texts and buy button after the pack (press Buy_&lt;pack id&gt;), a carousel entry itself
/// after its runner (press Character_&lt;runner&gt;).
/// </summary>
public class StoreItemNames : MonoBehaviour
{
    void Start()
    {
        cScrollCharacter character = GetComponent<cScrollCharacter>();
        if (character != null)
        {
            name = "Character_" + character.m_ScrollRunner;
            return;
        }
        string id = GetComponent<cStoreItem>().m_SoomlaItemID;
        foreach (Transform child in GetComponentsInChildren<Transform>(true))
        {
            if (child != transform && child.name.EndsWith("_Pack"))
            {
                child.name = child.name.Substring(0, child.name.Length - "Pack".Length) + id;
            }
        }
    }
}

/// <summary>
/// Stands in for the briefcase's animator controller (an art asset): the open trigger plays the
/// opening, whose animation event spawns the prize after its length.
/// </summary>
public class BriefcaseAnimator : MonoBehaviour
{
    public float m_fOpenTime = 1.0f;
    private Animator m_Animator;
    private float m_fTimer = -1.0f;

    void Awake()
    {
        m_Animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (m_fTimer < 0.0f && m_Animator.GetBool("mystery_briefcase_open"))
        {
            m_Animator.ResetTrigger("mystery_briefcase_open");
            m_fTimer = 0.0f;
        }
        else if (m_fTimer >= 0.0f)
        {
            m_fTimer += Time.deltaTime;
            if (m_fTimer >= m_fOpenTime)
            {
                m_fTimer = -1.0f;
                GetComponent<cMysteryBoxEvents>().SpawnPrizeObject();
            }
        }
    }
}
