/*
 * Builds the DreamVillage canvas in code and connects its widgets to DreamVillageUIController and
 * the panel components. Build creates every element, stores each widget in a controller or panel
 * field and binds buttons to their methods, leaving most panels inactive. Wire must follow Build
 * once the world exists: it reads fields set by Build's helpers, takes dvc.spawnPoints[0] and
 * finds both cameras by name. List-entry templates are made on first use and kept in static
 * fields, so later builds reuse them.
 */
using System.Collections.Generic;
using CnControls;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The canvas "UI" of scene "DreamVillage": HUD, joystick, skills, quick bar, shop and the other panels, with the
/// fields and button bindings the Unity editor set. Build() makes it, Wire() sets what points at world objects.
/// </summary>
public static class DreamVillageUI
{
    /// <summary>
    /// Filled by Template and SkillButtonPrefab on first use; being static, they outlive a single
    /// Build call.
    /// </summary>
    static GameObject slotPrefab, shopSlotPrefab, categoryPrefab, itemPrefab, skillButtonPrefab;

    public static DreamVillageUIController Build()
    {
        GameObject canvas = SceneKit.Canvas("UI");
        Transform root = canvas.transform;
        // The controller sits on the canvas root, so Wire's GetComponentInChildren(true) calls on
        // it search the whole UI, inactive panels included.
        var ui = canvas.AddComponent<DreamVillageUIController>();

        // 视角拖动 (Character.Start finds "Panel")
        SceneKit.Ui("Panel", root, 0, 0, Screen.width, Screen.height).AddComponent<ChangeViewPanel>();
        // Created after Panel, so every HUD element comes later among the canvas children and
        // Unity UI draws it above the full-screen drag panel.
        Hud(ui, root);

        var joystick = SceneKit.Ui("Joystick", root, -460, -200, 200, 200);
        // The Image gives the joystick area a graphic that UI raycasts can hit.
        joystick.AddComponent<Image>();
        ui.sj = joystick.AddComponent<SensitiveJoystick>();
        // GuideUI writes into the first Text it finds under this object, inactive ones included,
        // and GuideText is the only label created here.
        ui.gu = SceneKit.Picture("Guide", root, -460, -60, null, 320, 60);
        ui.gu.gameObject.AddComponent<GuideUI>();
        SceneKit.Label("GuideText", ui.gu.transform, 0, 0);
        // Hidden at start; GuideUI.Show activates it and GuideUI.Update deactivates it once the
        // shown time runs out.
        ui.gu.gameObject.SetActive(false);

        Skills(ui, root);

        var bar = SceneKit.Ui("QuickBar", root, 0, -320, 420, 70);
        // The same bar object is handed to Shop below, so the quick bar, the controller and
        // ShopPanel.equipmentContentOutside all refer to one GameObject.
        bar.AddComponent<PropContractionPanel>().equipmentPrefabs = SlotPrefab();
        ui.equipmentContentOutside = bar;

        // 商店按钮: shown and placed by StoreButton; DreamVillageUIController.OnEnable binds it to Shop
        ui.shop = SceneKit.Btn("Shop", root, 0, 0, null, "113");
        // shop and storeButton hold one Button, so a change made through either field shows in
        // both.
        ui.storeButton = ui.shop;
        ui.set = SceneKit.Btn("Set", root, 590, 50, null, "102");   // OnEnable binds Set

        // Created before the panels below, so they draw above it; Build does not deactivate it.
        ui.shadowMask = SceneKit.Picture("ShadowMask", root, 0, 0, null, Screen.width, Screen.height);
        // Shop needs the quick bar made above, so these two steps cannot swap.
        ui.shopPanel = Shop(ui, root, bar);
        ui.heroicInformationPanel = HeroInfo(root);
        ui.LongPressSkillInformationPanel = SkillInfo(root);
        ui.setPanel = Settings(ui, root);
        ui.screenShotPanel = Screenshot(root);
        // Strategy returns nothing: Wire later reaches its StrategyPanel through
        // GetComponentInChildren(true), which also finds inactive panels.
        Strategy(root);
        Mercenaries(ui, root);
        // Notices sets ui.sharePanel, ui.advertisingPanel and ui.strangeControl, which Wire
        // dereferences, so Wire needs a controller that went through this Build.
        Notices(ui, root);
        return ui;
    }

    /// <summary>Sets the UI fields that point at the world (the controller, cameras, spawn point).</summary>
    public static void Wire(DreamVillageUIController ui, DreamVillageController dvc)
    {
        ui.dvc = dvc;
        ui.drv = dvc;
        // spawnPoints[0] is the first point in the array DreamVillageScene builds (SpawnPoint1);
        // an empty array would throw here.
        ui.spawnPoint = dvc.spawnPoints[0];
        ui.heroicInformationPanel.GetComponent<HeroInformationPanel>().drv = dvc;
        ui.LongPressSkillInformationPanel.GetComponent<SkillIntroduction>().drv = dvc;
        ui.sharePanel.dvc = dvc;
        ui.advertisingPanel.dvc = dvc;
        ui.strangeControl.GetComponent<StrangeControl>().dvc = dvc;
        // Build creates exactly one StrategyPanel, FollowPanel, ChangeViewPanel and MapClickArea,
        // so each of these searches has a single match.
        ui.GetComponentInChildren<StrategyPanel>(true).dvc = dvc;
        ui.GetComponentInChildren<FollowPanel>(true).dvc = dvc;
        // GameObject.Find returns only active objects, so both cameras must exist and be active
        // before Wire runs; without MinimapCamera the GetComponent call throws.
        ui.GetComponentInChildren<ChangeViewPanel>(true).cameraBaseObject = GameObject.Find("Main Camera");
        ui.GetComponentInChildren<MapClickArea>(true).mapClickAreaCamera = GameObject.Find("MinimapCamera").GetComponent<Camera>();

        // 金币/木材文本: Property sits on the Controller next to DreamVillageController
        var property = dvc.gameObject.AddComponent<Property>();
        // gold and wood are the HUD counters made in Hud; goldPanel and woodPanel are the ShopGold
        // and ShopWood labels made in Shop.
        property.gold = ui.coinOutside;
        property.wood = ui.woodOutside;
        property.goldPanel = ui.coin;
        property.woodPanel = ui.wood;
    }

    /// <summary>
    /// Creates the top HUD: hero and goddess bars, resources, wave and countdown labels, the
    /// minimap and the health-bar toggle, storing each in the controller.
    /// </summary>
    static void Hud(DreamVillageUIController ui, Transform root)
    {
        SceneKit.Btn("HeroInfo", root, -580, 310, ui.HeroicInformation, "137");
        ui.heroLevel = SceneKit.Label("HeroLevel", root, -580, 275, "1");
        ui.heroBlood = SceneKit.Bar("HeroHP", root, -400, 320);
        ui.heroBloodText = SceneKit.Label("HeroHPText", root, -400, 320);
        ui.heroBlue = SceneKit.Bar("HeroMP", root, -400, 298);
        ui.heroBlueText = SceneKit.Label("HeroMPText", root, -400, 298);
        // Filled with Horizontal fill, so fillAmount from 0 to 1 sets how much shows: 0.25 draws
        // the left quarter with the default origin.
        ui.heroExprienceBar = SceneKit.Picture("HeroExp", root, -400, 280, null, 200, 8);
        ui.heroExprienceBar.type = Image.Type.Filled;
        ui.heroExprienceBar.fillMethod = Image.FillMethod.Horizontal;

        SceneKit.Btn("GoddessInfo", root, -580, 230, ui.GoddessInformation, "136");
        ui.goddessBlood = SceneKit.Bar("GoddessHP", root, -400, 240);
        ui.goddessBloodText = SceneKit.Label("GoddessHPText", root, -400, 240);
        ui.goddessBlue = SceneKit.Bar("GoddessMP", root, -400, 218);
        ui.goddessBlueText = SceneKit.Label("GoddessMPText", root, -400, 218);
        // full until the code first writes them (Goddess sets the MP bar only when MP changes)
        ui.heroBlood.value = ui.heroBlue.value = ui.goddessBlood.value = ui.goddessBlue.value = 1;

        SceneKit.Label("GoldCaption", root, -120, 330, "", "152");
        ui.coinOutside = SceneKit.Label("Gold", root, -40, 330, "0");
        SceneKit.Label("WoodCaption", root, 40, 330, "", "153");
        ui.woodOutside = SceneKit.Label("Wood", root, 120, 330, "0");
        ui.enemyNumber = SceneKit.Label("Wave", root, 0, 300);
        ui.countdownFailure = SceneKit.Label("FailureCountdown", root, 0, 270);
        // Starts hidden, while ReviveCountdown below stays active.
        ui.countdownFailure.gameObject.SetActive(false);
        ui.resurrectionCountdown = SceneKit.Label("ReviveCountdown", root, 0, 60);

        // 小地图: MapClickArea takes presses in the canvas's top-right block (inset 40, 250×240)
        var map = SceneKit.Ui("Minimap", root, 475, 200, 250, 240);
        // The Image gives the minimap a raycast target, so pointer presses in that area reach this
        // object and its MapClickArea.
        map.AddComponent<Image>();
        map.AddComponent<MapClickArea>();
        var blood = SceneKit.Check("HealthBars", root, 300, 330);
        // isOn is set before the listener exists, so the initial value does not call DisplayBlood;
        // later changes call it and the new isOn value is dropped.
        blood.isOn = ui.displayBlood;
        blood.onValueChanged.AddListener(on => ui.DisplayBlood());
        // A child of the toggle, 60 units to its right, so it moves and hides with it.
        SceneKit.Label("Text", blood.transform, 60, 0, "", "156");
    }

    // 攻击和技能面板: children with AbilityPanelItem are the four skill slots (ID 3 = the ultimate)
    static void Skills(DreamVillageUIController ui, Transform root)
    {
        var go = SceneKit.Ui("AbilityPanel", root, 480, -230, 300, 250);
        var panel = go.AddComponent<AttackAndAbilityPanel>();
        ui.attackAndAbilityPanel = go;
        SceneKit.Btn("Attack", go.transform, 60, -50, ui.Attack, "119");

        // Read pairwise by slot: SkillSlot1 sits at (-100, -60) and SkillSlot4 at (80, 100),
        // around the Attack button at (60, -50).
        float[] xs = { -100, -80, 0, 80 };
        float[] ys = { -60, 40, 90, 100 };
        panel.abilityPanelItems = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            // Names are 1-based while item.ID is 0-based: SkillSlot1 gets ID 0.
            string n = (i + 1).ToString();
            var slot = SceneKit.Ui("SkillSlot" + n, go.transform, xs[i], ys[i], 70, 70);
            var item = slot.AddComponent<AbilityPanelItem>();
            item.ID = i;
            // no onClick: AbilityPanelItem adds a LongPressOrClickEventTrigger to it (click = cast, hold = info)
            item.abilityButton = SceneKit.Btn("Skill" + n, slot.transform, 0, 0);
            item.icon = SceneKit.Picture("Icon", slot.transform, 0, 0, null, 64, 64);
            item.bg = SceneKit.Picture("Locked", slot.transform, 0, 0, null, 64, 64);
            // Children stack in creation order, so the cooling overlay draws over the icon and the
            // Locked picture, with the level label above it.
            item.coolingImage = CoolingOverlay(slot.transform, 64);
            item.skillLevel = SceneKit.Label("Level", slot.transform, 30, -30, "0");
            item.levelUpButton = SceneKit.Btn("SkillUp" + n, slot.transform, 0, 50, null, "161");
            item.levelUpButton.onClick.AddListener(item.levelUpButtonClick);
            // Hidden at start, with its click already bound to levelUpButtonClick.
            item.levelUpButton.gameObject.SetActive(false);
            // The list holds the slot GameObjects, not the AbilityPanelItem components, in ID
            // order 0 to 3.
            panel.abilityPanelItems.Add(slot);
        }
    }

    // 冷却遮罩: active from the start so CoolingImage.Awake finds its Image; fill 0 until Show
    static Image CoolingOverlay(Transform parent, float size)
    {
        var image = SceneKit.Picture("Cooling", parent, 0, 0, null, size, size);
        image.type = Image.Type.Filled;
        image.fillAmount = 0;
        // AddComponent on an active object runs Awake at once, so the Image has to be added before
        // CoolingImage.
        image.gameObject.AddComponent<CoolingImage>();
        return image;
    }

    static GameObject Shop(DreamVillageUIController ui, Transform root, GameObject bar)
    {
        var go = SceneKit.Ui("ShopPanel", root, 0, 0, 900, 560);
        go.AddComponent<Image>();
        var shop = go.AddComponent<ShopPanel>();
        Transform t = go.transform;
        shop.dui = ui;
        shop.shopName = SceneKit.Label("ShopName", t, 0, 250);
        shop.buttonShopContent = SceneKit.Ui("Categories", t, -380, 0, 120, 400);
        shop.commodityContent = SceneKit.Ui("Items", t, -120, 0, 360, 400);
        shop.equipmentContent = SceneKit.Ui("ShopSlots", t, -120, -230, 420, 70);
        // The HUD quick bar from Build, so the shop holds both its own ShopSlots row and the bar
        // shown outside the shop.
        shop.equipmentContentOutside = bar;
        shop.buttonShopPrefabs = CategoryPrefab();
        shop.commodityPrefabs = ItemPrefab();
        shop.equipmentPanelPrefabs = ShopSlotPrefab();
        shop.commodityName = SceneKit.Label("ItemName", t, 280, 180);
        shop.commodityInformation = SceneKit.Label("ItemInfo", t, 280, 100);
        // Caption, gold and wood are children of this group at x -100, 0 and 100, so moving the
        // group moves all three.
        shop.price = SceneKit.Ui("Price", t, 280, 20);
        SceneKit.Label("PriceCaption", shop.price.transform, -100, 0, "", "173");
        shop.goldNumber = SceneKit.Label("PriceGold", shop.price.transform, 0, 0);
        shop.woodNumber = SceneKit.Label("PriceWood", shop.price.transform, 100, 0);
        shop.purchaseButton = SceneKit.Btn("Buy", t, 220, -120, shop.PurchaseEquipment, "114");
        shop.sellButton = SceneKit.Btn("Sell", t, 340, -120, shop.SellEquipment, "115");
        SceneKit.Btn("CloseShop", t, 400, 250, shop.CloseButton, "116");
        ui.coin = SceneKit.Label("ShopGold", t, 220, -230, "0");
        ui.wood = SceneKit.Label("ShopWood", t, 340, -230, "0");
        // Starts inactive, with every child and template reference already set.
        go.SetActive(false);
        return go;
    }

    static GameObject HeroInfo(Transform root)
    {
        var go = SceneKit.Ui("HeroInfoPanel", root, 0, 0, 800, 520);
        go.AddComponent<Image>();
        var panel = go.AddComponent<HeroInformationPanel>();
        Transform t = go.transform;
        panel.nameHero = SceneKit.Label("InfoName", t, 0, 230);
        panel.information = SceneKit.Label("InfoStats", t, -250, 40);
        // SkillInformation finds the panel as its parent's parent: the list is a direct child
        panel.buttonSkillContent = SceneKit.Ui("InfoSkills", t, 150, 150, 440, 80);
        panel.ButtonSkill = SkillButtonPrefab();
        // The summary and full text are children of informationGroup, so toggling that group shows
        // or hides both.
        panel.informationGroup = SceneKit.Ui("InfoSkillText", t, 150, -50, 440, 300);
        panel.skillSummary = SceneKit.Label("SkillSummary", panel.informationGroup.transform, 0, 80);
        panel.skillIntroduction = SceneKit.Label("SkillText", panel.informationGroup.transform, 0, -40);
        SceneKit.Btn("CloseInfo", t, 360, 230, panel.CloseButton, "116");
        go.SetActive(false);
        return go;
    }

    // 长按技能信息
    static GameObject SkillInfo(Transform root)
    {
        var go = SceneKit.Ui("SkillInfo", root, 200, 60, 400, 240);
        go.AddComponent<Image>();
        var info = go.AddComponent<SkillIntroduction>();
        Transform t = go.transform;
        info.skillIcon = SceneKit.Picture("SkillInfoIcon", t, -150, 80, null, 64, 64);
        info.skillName = SceneKit.Label("SkillInfoName", t, 0, 90);
        info.SkillLeve = SceneKit.Label("SkillInfoLevel", t, 120, 90);
        info.skillIntroduction = SceneKit.Label("SkillInfoText", t, 0, 30);
        info.skillSummary = SceneKit.Label("SkillInfoSummary", t, 0, -60);
        go.SetActive(false);
        return go;
    }

    // 设置 (暂停) 面板
    static GameObject Settings(DreamVillageUIController ui, Transform root)
    {
        var go = SceneKit.Ui("SetPanel", root, 0, 0, 500, 460);
        go.AddComponent<Image>();
        var set = go.AddComponent<SetPanel>();
        Transform t = go.transform;
        SceneKit.Label("SetTitle", t, 0, 190, "", "150");
        SceneKit.Btn("Resume", t, 0, 130, set.CloseButton, "151");
        set.sveProgress = SceneKit.Btn("Save", t, 0, 75, set.SaveProgess, "117");
        set.signOut = SceneKit.Btn("BackTitle", t, 0, 20, null, "118");   // SetPanel.OnEnable binds SignOut
        // Restart and LoadGame are bound to controller methods; the other buttons here go to
        // SetPanel.
        SceneKit.Btn("Restart", t, 0, -35, ui.Restart, "127");
        SceneKit.Btn("LoadGame", t, 0, -90, ui.LoadProgress, "128");
        SceneKit.Btn("Screenshot", t, 0, -145, set.ScreenCaptureClick, "129");
        go.SetActive(false);
        return go;
    }

    // 截图面板 (ScreenCaptureCoroutine opens it)
    static GameObject Screenshot(Transform root)
    {
        var go = SceneKit.Ui("ScreenshotPanel", root, 0, 0, 700, 460);
        go.AddComponent<Image>();
        var panel = go.AddComponent<ScreenShotPanel>();
        go.AddComponent<CaptureScreenshotUtils>();
        panel.screenShotImage = SceneKit.Picture("ScreenshotImage", go.transform, 0, 30, null, 600, 340);
        SceneKit.Btn("SaveImage", go.transform, -100, -190, panel.SaveImage, "160");
        SceneKit.Btn("CloseScreenshot", go.transform, 100, -190, panel.ClosePanel, "116");
        go.SetActive(false);
        return go;
    }

    // 攻略面板: six bosses (images[i] = bossTips[i]), the tips page, and the HUD button that opens it
    static void Strategy(Transform root)
    {
        var go = SceneKit.Ui("StrategyPanel", root, 0, 0, 800, 500);
        go.AddComponent<Image>();
        var panel = go.AddComponent<StrategyPanel>();
        panel.choice = SceneKit.Ui("StrategyChoice", go.transform, 0, 0, 800, 400);
        for (int i = 0; i < 6; i++)
        {
            // A fresh copy per iteration: the lambda captures id, so each button passes its own
            // index; capturing i would hand 6 to all of them after the loop.
            int id = i;
            // Three per row: x = -250 + (i % 3) × 250 gives -250, 0 or 250, and y is 90 for i < 3,
            // else -40; Boss5 (i = 4) lands at (0, -40).
            var boss = SceneKit.Btn("Boss" + (i + 1), panel.choice.transform, -250 + i % 3 * 250, i < 3 ? 90 : -40, () => panel.SelectionStrategy(id), (167 + i).ToString());
            // Added in index order, so images[id] is the Image of the button that passes id.
            panel.images.Add(boss.GetComponent<Image>());
        }
        SceneKit.Btn("ShowTips", panel.choice.transform, 0, -160, panel.OpenAds, "144");
        panel.tips = SceneKit.Ui("StrategyTips", go.transform, 0, 0, 800, 400);
        panel.bossTipsText = SceneKit.Label("StrategyText", panel.tips.transform, 0, 0);
        panel.tips.SetActive(false);
        SceneKit.Btn("CloseStrategy", go.transform, 370, 220, panel.ClosePanel, "116");
        go.SetActive(false);
        // Placed on the canvas root, outside the inactive panel, so this opening button stays
        // active; it is created after the panel, so it draws above it.
        SceneKit.Btn("Strategy", root, 590, -5, panel.OpenPanel, "143");
    }

    // 雇佣兵头像: a tap opens the info panel, its follow button the follow choice (hero or goddess)
    static void Mercenaries(DreamVillageUIController ui, Transform root)
    {
        var go = SceneKit.Ui("Mercenaries", root, -580, 100, 100, 200);
        var follow = go.AddComponent<FollowPanel>();
        string[] names = { "StoneGiant", "Priest", "Elf" };
        // Parallel to names and choose: index 0 StoneGiant, 1 Priest with the RighteousSacrifices
        // methods, 2 Elf with the Dryads methods.
        UnityAction[] info = { ui.StoneGiantInformation, ui.RighteousSacrificesInformation, ui.DryadsInformation };
        UnityAction[] choose = { follow.StoneGiantInformation, follow.RighteousSacrificesInformation, follow.DryadsInformation };
        ui.mercenary = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // y = 60 - i × 60 stacks the avatars at 60, 0 and -60.
            var avatar = SceneKit.Btn(names[i], go.transform, 0, 60 - i * 60, info[i], (147 + i).ToString());
            // A child of its avatar, so it is shown and hidden with it.
            SceneKit.Btn("Follow" + names[i], avatar.transform, 100, 0, choose[i]);
            // Avatars start inactive; ui.mercenary keeps them in the same order as names.
            avatar.gameObject.SetActive(false);
            ui.mercenary[i] = avatar.gameObject;
        }
        follow.followPanel = SceneKit.Picture("FollowChoice", go.transform, 260, 0, null, 200, 120);
        SceneKit.Btn("FollowHero", follow.followPanel.transform, 0, 30, follow.TargetCharacter, "145");
        SceneKit.Btn("FollowGoddess", follow.followPanel.transform, 0, -30, follow.TargetGoddess, "146");
        follow.followPanel.gameObject.SetActive(false);
    }

    // 结束面板, 狂暴倒计时, 分享, 广告, 奖励
    static void Notices(DreamVillageUIController ui, Transform root)
    {
        ui.endPanelDisplayPanel = SceneKit.Picture("EndPanel", root, 0, 120, null, 600, 160).gameObject;
        ui.gameResult = SceneKit.Label("GameResult", ui.endPanelDisplayPanel.transform, 0, 0);

        var rage = SceneKit.Ui("Rage", root, 0, 230, 320, 60);
        var strange = rage.AddComponent<StrangeControl>();
        strange.display = SceneKit.Label("RageText", rage.transform, -70, 0);
        strange.strange = SceneKit.Btn("RageButton", rage.transform, 90, 0, strange.StrangeButton, "142");
        rage.SetActive(false);
        // Wire reaches StrangeControl through this field, so it must point at the Rage object that
        // carries it.
        ui.strangeControl = rage;

        var share = SceneKit.Picture("SharePanel", root, 0, 0, null, 500, 300);
        ui.sharePanel = share.gameObject.AddComponent<SharePanel>();
        SceneKit.Btn("CloseShare", share.transform, 0, -110, ui.sharePanel.ClosePanel, "116");
        share.gameObject.SetActive(false);

        var ad = SceneKit.Picture("AdPanel", root, 0, 0, null, 500, 300);
        ui.advertisingPanel = ad.gameObject.AddComponent<AdvertisingPanel>();
        ui.advertisingPanel.tetx = SceneKit.Label("AdText", ad.transform, 0, 60);
        SceneKit.Btn("WatchAd", ad.transform, -90, -100, ui.advertisingPanel.ClickPanel, "126");
        SceneKit.Btn("CloseAd", ad.transform, 90, -100, ui.advertisingPanel.ClosePanel, "116");
        ad.gameObject.SetActive(false);

        var reward = SceneKit.Ui("RewardPanel", root, 0, 0, 500, 360);
        var rewards = reward.AddComponent<RewardsPanelController>();
        // The visible content sits in innerPanel; the outer RewardPanel object gets no Image in
        // this code.
        rewards.innerPanel = SceneKit.Picture("RewardInner", reward.transform, 0, 0, null, 460, 320).gameObject;
        Transform inner = rewards.innerPanel.transform;
        rewards.titleText = SceneKit.Label("RewardTitle", inner, 0, 120);
        rewards.tipText = SceneKit.Label("RewardTip", inner, 0, 60);
        rewards.rewardImage = SceneKit.Picture("RewardImage", inner, 0, -20, null, 80, 80);
        rewards.btnContinue = SceneKit.Btn("Continue", inner, 0, -120, rewards.onOkClicked);
        reward.SetActive(false);
    }

    // ---------- list-entry prefabs (built once, kept as assets) ----------

    static GameObject Template(ref GameObject cache, string name, string prefix, System.Action<GameObject> build)
    {
        // Unity's == also counts a destroyed template as null, so it is rebuilt instead of reused.
        if (cache == null)
        {
            cache = Engine.Prefab(name, go =>
            {
                // Every template starts 64 × 64; the RectTransform is added first so children
                // built later attach to a RectTransform parent.
                go.AddComponent<RectTransform>().sizeDelta = new Vector2(64, 64);
                // Each caller gives its own prefix: Slot, ShopSlot, Category or Item.
                go.AddComponent<SiblingName>().prefix = prefix;
                // build runs last, on the prepared object, and adds the caller's components and
                // children.
                build(go);
            });
        }
        return cache;
    }

    // 快捷栏格子 (PropContractionPanel.equipmentPrefabs): the icon is child 0, the slot itself takes the presses
    static GameObject SlotPrefab()
    {
        return Template(ref slotPrefab, "QuickSlot", "Slot", go =>
        {
            go.AddComponent<Image>();
            var slot = go.AddComponent<PropContractionPanelItem>();
            slot.icon = SceneKit.Picture("Icon", go.transform, 0, 0, null, 60, 60);
            slot.txtCount = SceneKit.Label("Count", go.transform, 20, -20);
            slot.coolingImage = CoolingOverlay(go.transform, 60);
            slot.btnPress = go;
        });
    }

    // 商店里的格子 (ShopPanel.equipmentPanelPrefabs)
    static GameObject ShopSlotPrefab()
    {
        return Template(ref shopSlotPrefab, "ShopSlot", "ShopSlot", go =>
        {
            var slot = go.AddComponent<ShopPanelPropPanelItem>();
            // bg is the root's own Image, which also serves as the raycast target for the Button
            // added below.
            slot.bg = go.AddComponent<Image>();
            slot.defaultBgTexure = SceneKit.Asset<Sprite>("UI/SlotBg");
            slot.selectBgTexure = SceneKit.Asset<Sprite>("UI/SlotBgSelected");
            slot.bg.sprite = slot.defaultBgTexure;
            go.AddComponent<Button>().onClick.AddListener(slot.EquipmentButton);
            slot.icon = SceneKit.Picture("Icon", go.transform, 0, 0, null, 60, 60);
            slot.txtCount = SceneKit.Label("Count", go.transform, 20, -20);
        });
    }

    // 商店分类按钮 (ShopPanel.buttonShopPrefabs)
    static GameObject CategoryPrefab()
    {
        return Template(ref categoryPrefab, "ShopCategory", "Category", go =>
        {
            go.AddComponent<Image>();
            var category = go.AddComponent<ShopPanelLeftButton>();
            go.AddComponent<Button>().onClick.AddListener(category.LeftButtonClick);
            category.txtTitle = SceneKit.Label("Title", go.transform, 0, 0);
        });
    }

    // 商品按钮 (ShopPanel.commodityPrefabs)
    static GameObject ItemPrefab()
    {
        return Template(ref itemPrefab, "ShopItem", "Item", go =>
        {
            var item = go.AddComponent<ShopPanelCommodityButton>();
            item.bg = go.AddComponent<Image>();
            item.defaultBgTexure = SceneKit.Asset<Sprite>("UI/ItemBg");
            item.selectBgTexure = SceneKit.Asset<Sprite>("UI/ItemBgSelected");
            item.bg.sprite = item.defaultBgTexure;
            go.AddComponent<Button>().onClick.AddListener(item.CommodityButton);
            item.icon = SceneKit.Picture("Icon", go.transform, 0, 0, null, 60, 60);
        });
    }

    // 信息面板的技能按钮 (HeroInformationPanel.ButtonSkill): children 0 selection, 1 title, 2 icon, 3 the button
    static GameObject SkillButtonPrefab()
    {
        // Built without Template: it is 80 × 80 and its SiblingName sits on the Select child, with
        // byParent set, instead of on the root.
        if (skillButtonPrefab == null)
        {
            skillButtonPrefab = Engine.Prefab("InfoSkill", go =>
            {
                go.AddComponent<RectTransform>().sizeDelta = new Vector2(80, 80);
                var info = go.AddComponent<SkillInformation>();
                info.shadowPanel = SceneKit.Picture("Selected", go.transform, 0, 0, null, 80, 80).gameObject;
                SceneKit.Label("Title", go.transform, 0, -50);
                SceneKit.Picture("Icon", go.transform, 0, 0, null, 64, 64);
                // Created last, so it draws over the other children and is the first to receive
                // presses.
                var select = SceneKit.Btn("Select", go.transform, 0, 0);
                var naming = select.gameObject.AddComponent<SiblingName>();
                naming.prefix = "InfoSkill";
                naming.byParent = true;
            });
        }
        return skillButtonPrefab;
    }
}
