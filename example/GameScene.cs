// The host's part: the game's scene and prefabs as its scripts find them, with blank placeholder art and
// silent clips, and events wired as the inspector would.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Cinemachine;
using TMPro;

/// <summary>
/// Builds the full game scene. It creates GameData, stores placeholder sprites under the Resources
/// paths scripts load from, and then makes three roots: a UI canvas, managers and world. Each
/// manager component gets its fields filled with anchors, clips, sprites and child objects. UI
/// panels, modals and templates follow, with templates kept out of the scene as prefabs and buttons
/// wired to script methods and click sounds. Last, a GameManager receives the character prefab, the
/// adventurer roster, the starting two materials and styles, and the fader. EndScene closes the
/// scene, and the data is returned for the caller to inspect.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Drives both the stored UI icons and the three adventurer toggles, so its length sets how
    /// many adventurer choices exist.
    /// </summary>
    static readonly string[] Races = { "Human", "Elf", "Dwarf" };

    public static GameData Build()
    {
        Engine.BeginScene();
        GameData data = new GameData();
        // GameData must come first, because StoreArt builds one weapon sprite name from each style
        // and material it holds.
        StoreArt(data);

        Transform ui = Make.At("== UI ==", typeof(Canvas)).transform;
        Transform managers = Make.At("== Managers ==").transform;
        Transform world = Make.At("== World ==").transform;

        // Managers
        AudioManager audio = Make.Add<AudioManager>(managers, "AudioManager");
        // Three separate sources as children of the manager, one each for one-shots, music and
        // ambience.
        audio.OneShotSource = Make.Add<AudioSource>(audio.transform, "OneShotSource");
        audio.MusicSource = Make.Add<AudioSource>(audio.transform, "MusicSource");
        audio.AmbienceSource = Make.Add<AudioSource>(audio.transform, "AmbienceSource");
        // Music collections are looked up by name. Title has two clips, Battle three and Ending
        // one, stored in list order.
        audio.BGMClips.Add(new AudioClipCollection { Name = "Title", Clips = new List<AudioClip> { Make.Clip("Music_Title_Intro", 6), Make.Clip("Music_Title_Loop", 12) } });
        audio.BGMClips.Add(new AudioClipCollection { Name = "Battle", Clips = new List<AudioClip> { Make.Clip("Music_Battle_Intro", 4), Make.Clip("Music_Battle_Build", 8), Make.Clip("Music_Battle_Loop", 16) } });
        audio.BGMClips.Add(new AudioClipCollection { Name = "Ending", Clips = new List<AudioClip> { Make.Clip("Music_Ending", 30) } });
        audio.AudioCollections.Add(new AudioClipCollection { Name = "ButtonClick", Clips = new List<AudioClip> { Make.Clip("Sfx_Click_1", .2f), Make.Clip("Sfx_Click_2", .2f) } });
        AudioClip choose = Make.Clip("Sfx_Choose", .3f);

        CameraManager cameras = Make.Add<CameraManager>(managers, "CameraManager");
        Make.Add<Camera>(cameras.transform, "Main Camera");
        cameras.VirtualCamera = Make.Add<CinemachineVirtualCamera>(cameras.transform, "VirtualCamera");
        // The virtual camera sits at (0, 10, -10) with orthographic size 5, which `show` prints as
        // zoom=5.
        cameras.VirtualCamera.transform.position = new Vector3(0, 10, -10);
        cameras.VirtualCamera.m_Lens.OrthographicSize = 5;

        SmithingHandler smithy = Make.Add<SmithingHandler>(managers, "SmithingHandler");
        // Anchor numbers match the explicit positions set below: ShopViewCameraAnchor's -8, -1
        // equals ShopFront's (-8, -1), and QuestViewCameraAnchor's 35, 0 equals CaveBG's (35, 0).
        smithy.AreaOverview = Make.Anchor(smithy.transform, "AreaOverview", 0, 0);
        smithy.ShopViewCameraAnchor = Make.Anchor(smithy.transform, "ShopViewCameraAnchor", -8, -1);
        smithy.CaveViewCameraAnchor = Make.Anchor(smithy.transform, "CaveViewCameraAnchor", 10, 0);
        smithy.CustomerSpawn = Make.Anchor(smithy.transform, "CustomerSpawn", -16, -2);
        smithy.ShopEntrance = Make.Anchor(smithy.transform, "ShopEntrance", -9, -2);
        smithy.CaveEntrance = Make.Anchor(smithy.transform, "CaveEntrance", 12, -2);
        // The walk to the cave ends before the camera gets there (CaveViewZoomTime) and the quest begins.
        smithy.AdventurerTravelTimeCave = 3.5f;
        smithy.ShopFront = Make.Add<SpriteRenderer>(world, "ShopFront");
        smithy.ShopFront.sprite = Make.Sprite("Sprite_ShopFront");
        smithy.ShopFront.transform.position = new Vector3(-8, -1, 0);

        QuestHandler quest = Make.Add<QuestHandler>(managers, "QuestHandler");
        // The handler gets what GetQuestCopy returns, not the asset's own Quest object.
        quest.CurrentQuest = data.Quest.GetQuestCopy();
        quest.AdventurerStart = Make.Anchor(quest.transform, "AdventurerStart", 30, -2);
        quest.AdventurerWalkStop = Make.Anchor(quest.transform, "AdventurerWalkStop", 33, -2);
        quest.QuestStartCameraAnchor = Make.Anchor(quest.transform, "QuestStartCameraAnchor", 30, 0);
        quest.QuestViewCameraAnchor = Make.Anchor(quest.transform, "QuestViewCameraAnchor", 35, 0);
        quest.CaveBG = Make.At(world, "CaveBG", typeof(SpriteRenderer));
        quest.CaveBG.GetComponent<SpriteRenderer>().sprite = Make.Sprite("Sprite_CaveBG");
        quest.CaveBG.transform.position = new Vector3(35, 0, 0);
        quest.AdventurerMoveTime = 2;
        quest.VictoryFanfare = Make.Clip("Sfx_VictoryFanfare", 3);
        quest.DefeatFanfare = Make.Clip("Sfx_DefeatFanfare", 3);
        quest.ItemSpawnSound = Make.Clip("Sfx_ItemSpawn", .5f);
        // The chest is placed far below every anchor, at y = -40.
        quest.ChestPosition = new Vector3(0, -40, 0);

        BattleHandler battles = Make.Add<BattleHandler>(managers, "BattleHandler");
        battles.EnemySpawn = Make.Anchor(battles.transform, "EnemySpawn", 37, -2);
        // The battle background shares x = 35 with CaveBG. Its two mesh renderer children are
        // listed by `show` with texture and alpha.
        battles.BattleBGController = Make.Add<BattleBGScrollFadeController>(world, "BattleBG");
        battles.BattleBGController.transform.position = new Vector3(35, 0, 0);
        Make.Add<MeshRenderer>(battles.BattleBGController.transform, "BGMain");
        Make.Add<MeshRenderer>(battles.BattleBGController.transform, "BGSecondary");

        WeightedRandomTile floor = ScriptableObject.CreateInstance<WeightedRandomTile>();
        floor.sprite = Make.Sprite("Tile_CaveFloor");
        // The weights total 10, so Plain has 6 of 10, Pebbles 3 and Crack 1.
        floor.Sprites = new[]
        {
            new WeightedSprite { Sprite = Make.Sprite("Tile_CaveFloor_Plain"), Weight = 6 },
            new WeightedSprite { Sprite = Make.Sprite("Tile_CaveFloor_Pebbles"), Weight = 3 },
            new WeightedSprite { Sprite = Make.Sprite("Tile_CaveFloor_Crack"), Weight = 1 },
        };
        Tilemap cave = Make.Add<Tilemap>(world, "CaveFloor");
        cave.transform.position = new Vector3(30, -3, 0);
        // Paints 2 rows of 8 cells, 16 in all, from local cell (0, 0), all with the same tile
        // asset. `show` lists each cell with the sprite the map reports.
        for (int y = 0; y < 2; y++)
            for (int x = 0; x < 8; x++)
                cave.SetTile(new Vector3Int(x, y, 0), floor);

        // UI
        SilhouetteFader fader = BuildFader(ui);
        BuildCraftingUI(ui, data, choose);
        BuildMainMenu(ui);

        TooltipSystem tooltips = Make.Add<TooltipSystem>(ui, "TooltipSystem");
        // The tooltip waits half a second and wraps at 40 characters.
        tooltips.DelaySeconds = .5f;
        tooltips.PopInClip = Make.Clip("Sfx_TooltipPop", .2f);
        GameObject tooltip = Make.At(tooltips.transform, "Tooltip", typeof(Image), typeof(LayoutElement), typeof(Tooltip));
        tooltip.GetComponent<Tooltip>().CharacterWrapLimit = 40;
        Make.Text(tooltip.transform, "HeaderTMP", "");
        Make.Text(tooltip.transform, "ContentTMP", "");

        BattleProgressUI progress = Make.Add<BattleProgressUI>(ui, "BattleProgressUI");
        // Prefab keeps these templates out of the scene, so they appear in `show` only once
        // instantiated.
        progress.NodePrefab = Prefab("ProgressNode", typeof(RawImage), typeof(BattleProgressNode));
        progress.ChestPrefab = Prefab("Chest", typeof(Image), typeof(ChestUI));
        ChestUI chest = progress.ChestPrefab.GetComponent<ChestUI>();
        // The chest starts with the closed sprite. The open sprite is held separately.
        chest.GetComponent<Image>().sprite = Make.Sprite("Sprite_Chest_Closed");
        chest.OpenSprite = Make.Sprite("Sprite_Chest_Open");
        chest.MilestoneRewardSound = Make.Clip("Sfx_MilestoneReward", 1);
        Make.Text(chest.transform, "CheckpointText", "Checkpoint!", 0);
        Make.Image(progress.transform, "AdventurerIcon", null);
        Make.At(progress.transform, "ProgressNodeHolder");

        Canvas defeat = Make.Add<Canvas>(ui, "AdventurerDefeatModal");
        // The modal is filled while still active and hidden at the end of the block. Its children
        // then still resolve by full path through Find, but `show` omits them.
        quest.AdventurerDefeatModal = defeat;
        quest.DefeatHeader = Make.Text(defeat.transform, "DefeatHeader", "");
        quest.EmptyHandedObject = Make.Text(defeat.transform, "EmptyHandedObject", "You return empty-handed...").gameObject;
        quest.AcquiredItemsObject = Make.Text(defeat.transform, "AcquiredItemsObject", "Found in the chest:").gameObject;
        quest.ChestIcon = Make.Image(defeat.transform, "ChestIcon", Make.Sprite("Sprite_Chest_Open")).rectTransform;
        quest.UnlockHolder = (RectTransform)Make.At(defeat.transform, "UnlockHolder").transform;
        quest.UnlockIconPrefab = Prefab("UnlockIcon", typeof(Image));
        Button exit = Make.Button(defeat.transform, "ReturnButton", "Return to the Smithy");
        // The return button both exits the quest and plays a ButtonClick sound, each through its
        // own listener.
        exit.onClick.AddListener(quest.ExitQuest);
        Sound(exit, "ButtonClick");
        defeat.gameObject.SetActive(false);

        Canvas complete = Make.Add<Canvas>(ui, "QuestCompleteModal");
        quest.QuestCompleteModal = complete;
        QuestResults results = Make.Add<QuestResults>(complete.transform, "QuestResults");
        // The same QuestResults object is shared by the complete modal and the battle handler.
        battles.QuestResults = results;
        results.ResultsContainer = Make.At(results.transform, "ResultsContainer", typeof(HorizontalLayoutGroup)).transform;
        results.ShortcutText = Make.Text(results.transform, "ShortcutText", "Press Ctrl+U in the smithy to unlock every material and style").gameObject;
        // The unlock shortcut hint starts hidden inside the results.
        results.ShortcutText.SetActive(false);
        results.UnlockSound = Make.Clip("Sfx_Unlock", 1);
        // The dead adventurer card has a weapon icon, the adventurer's name and the killer's name.
        // The living card below has two images and a name.
        results.DefeatedAdventurerUIPrefab = Prefab("DeadAdventurerCard", typeof(Image), typeof(DeadAdventurerUI));
        DeadAdventurerUI dead = results.DefeatedAdventurerUIPrefab.GetComponent<DeadAdventurerUI>();
        dead.WeaponIcon = Make.Image(dead.transform, "WeaponIcon", null);
        dead.AdventurerName = Make.Text(dead.transform, "AdventurerName", "");
        dead.KillerName = Make.Text(dead.transform, "KillerName", "");
        results.LivingAdventurerPrefab = Prefab("LivingAdventurerCard", typeof(Image), typeof(LivingAdventurerUI));
        LivingAdventurerUI living = results.LivingAdventurerPrefab.GetComponent<LivingAdventurerUI>();
        living.AdventurerIcon = Make.Image(living.transform, "AdventurerIcon", null);
        living.WeaponSprite = Make.Image(living.transform, "WeaponSprite", null);
        living.AdventurerName = Make.Text(living.transform, "AdventurerName", "");
        results.SwordsmithUIPrefab = Prefab("SwordsmithCard", typeof(Image));
        Make.Text(results.SwordsmithUIPrefab.transform, "Name", "The Swordsmith");
        results.SpacerPrefab = Prefab("Spacer", typeof(LayoutElement));
        complete.gameObject.SetActive(false);

        // The character prefab: customers, the adventurer and enemies
        GameObject character = new GameObject("Character");
        RPGCharacterHandler handler = character.AddComponent<RPGCharacterHandler>();
        handler.SpriteRenderer = character.AddComponent<SpriteRenderer>();
        handler.SpriteRenderer.sprite = Make.Sprite("Sprite_Character_Enemy");
        handler.WeaponHandler = character.AddComponent<WeaponHandler>();
        handler.WeaponHolder = Make.Add<SpriteRenderer>(character.transform, "WeaponHolder");
        // The weapon holder starts disabled, so `show` marks it hidden.
        handler.WeaponHolder.enabled = false;
        handler.CharacterUI = Make.Add<UI_RPGCharacter>(character.transform, "CharacterUI");
        // The character UI sits one unit above the body. Its health bar is a slider whose
        // background, fill and border are three child images.
        handler.CharacterUI.transform.localPosition = new Vector3(0, 1, 0);
        UI_Bar bar = Make.At(handler.CharacterUI.transform, "HealthBar", typeof(Slider), typeof(UI_Bar)).GetComponent<UI_Bar>();
        bar.SliderUI = bar.GetComponent<Slider>();
        bar.Background = Make.Image(bar.transform, "Background", null);
        bar.Fill = Make.Image(bar.transform, "Fill", null);
        bar.Border = Make.Image(bar.transform, "Border", null);
        handler.CharacterUI.HealthBar = bar;
        Engine.MakePrefab(character);

        GameObject banner = Prefab("Banner", typeof(TextMeshProUGUI));
        // Banners spawn 1.5 units above their parent.
        banner.transform.localPosition = new Vector3(0, 1.5f, 0);
        battles.BannerPrefab = banner;

        GameManager game = Make.Add<GameManager>(managers, "GameManager");
        game.CharacterPrefab = character;
        game.RPGCharacterRoster.AddRange(data.Adventurers);
        // The game starts with only Iron, Gold, Dagger and Longsword. The other materials and
        // styles come only from quest unlocks.
        game.WeaponMaterials.AddRange(new[] { data.Material("Iron"), data.Material("Gold") });
        game.WeaponRoster.AddRange(new[] { data.Style("Dagger"), data.Style("Longsword") });
        game.SilhouetteFader = fader;

        Engine.EndScene();
        return data;
    }

    /// <summary>The blank art the scripts load from Resources.</summary>
    static void StoreArt(GameData data)
    {
        // Keys are the Resources paths the scripts load from, each paired with a blank sprite of
        // the same short name.
        Resources.Store("Sprites/Characters/Sprite_Character_Hero_Red", Make.Sprite("Sprite_Character_Hero_Red"));
        foreach (string race in Races)
            Resources.Store("Sprites/UI/Sprite_Character_Hero_UI_18x18_" + race, Make.Sprite("Sprite_Character_Hero_UI_18x18_" + race));
        // One in-hand sprite per style and material pair, 6 times 7 = 42, with spaces removed:
        // "InHand_Weapon_Dagger_FrostIron".
        foreach (WeaponData style in data.Styles)
        {
            foreach (WeaponMaterialData material in data.Materials)
            {
                string name = "InHand_Weapon_" + style.WeaponName.Replace(" ", "") + "_" + material.MaterialName.Replace(" ", "");
                Resources.Store("Sprites/Weapons/" + name, Make.Sprite(name));
            }
        }
    }

    /// <summary>A UI prefab: an asset outside the scene until it is instantiated.</summary>
    static GameObject Prefab(string name, params System.Type[] components)
    {
        // The RectTransform is added at creation because these are UI templates.
        GameObject prefab = new GameObject(name, typeof(RectTransform));
        foreach (System.Type type in components) prefab.AddComponent(type);
        Engine.MakePrefab(prefab);
        return prefab;
    }

    static void Sound(Button button, string collection)
    {
        // The collection name must match one added to AudioManager, such as "ButtonClick". The
        // play method runs on every click.
        TriggerOneShotCollection sound = button.gameObject.AddComponent<TriggerOneShotCollection>();
        sound.Name = collection;
        button.onClick.AddListener(sound.PlayFromCollection);
    }

    static SilhouetteFader BuildFader(Transform ui)
    {
        SilhouetteFader fader = Make.Add<SilhouetteFader>(ui, "SilhouetteFader");
        fader.FadeInDuration = 1;
        fader.FadeOutDuration = 1.5f;
        // Fading in eases out and takes 1 second. Fading out eases in and takes 1.5 seconds.
        fader.FadeInEase = LeanTweenType.easeOutQuad;
        fader.FadeOutEase = LeanTweenType.easeInQuart;
        ImageCutoutMask mask = Make.Add<ImageCutoutMask>(fader.transform, "ParentMask");
        mask.sprite = Make.Sprite("Sprite_Silhouette");
        Image cover = Make.Image(mask.transform, "Cover", null);
        cover.color = new Color(0, 0, 0, 1);
        fader.ParentMask = mask.transform;
        fader.Cover = cover.transform;
        // The cover is a child of the mask, so the inverse scale cancels: a visible scale of 20
        // gives the mask 20, the cover 0.05, and the cover a net scale of 1.
        fader.ParentMask.localScale = Vector3.one * fader.FaderVisibleScale;
        fader.Cover.localScale = Vector3.one * (1 / fader.FaderVisibleScale);
        return fader;
    }

    static void BuildMainMenu(Transform ui)
    {
        MainMenuUI menu = Make.Add<MainMenuUI>(ui, "MainMenuUI");
        menu.MainMenu = Make.At(menu.transform, "MainMenu");
        // The title words are registered for the menu's animations. Making them with a 0 argument
        // follows the same pattern as the credits words.
        menu.TitleWords = new[] { Make.Text(menu.MainMenu.transform, "TitleWord1", "The", 0), Make.Text(menu.MainMenu.transform, "TitleWord2", "Smithy", 0) };
        Button play = Make.Button(menu.MainMenu.transform, "PlayButton", "Play");
        Button credits = Make.Button(menu.MainMenu.transform, "CreditsButton", "Credits");
        play.onClick.AddListener(menu.MainMenuTransitionOut_ToGame);
        credits.onClick.AddListener(menu.MainMenuTransitionOut_ToCredits);
        Sound(play, "ButtonClick");
        // Credits plays one fixed clip instead of a collection, through its own component.
        TriggerOneShotSound creditsSound = credits.gameObject.AddComponent<TriggerOneShotSound>();
        creditsSound.Clip = Make.Clip("Sfx_Page", .3f);
        credits.onClick.AddListener(creditsSound.PlayAudioClip);
        menu.MainMenuButtons.AddRange(new[] { play, credits });

        menu.CreditsMenu = Make.At(menu.transform, "CreditsMenu");
        Make.Image(menu.CreditsMenu.transform, "CreditsPanel", Make.Sprite("Sprite_Parchment"), 0);
        menu.CreditsWords = new[]
        {
            Make.Text(menu.CreditsMenu.transform, "CreditsTitle", "Credits", 0),
            Make.Text(menu.CreditsMenu.transform, "CreditsTeam", "Made by the smithy's developers", 0),
        };
        Button back = Make.Button(menu.CreditsMenu.transform, "BackButton", "Back");
        back.onClick.AddListener(menu.CreditsMenuTransitionOut);
        Sound(back, "ButtonClick");
        menu.CreditsButtons.Add(back);
        // All three menu buttons start non-interactable, so a `click` on them does nothing until a
        // script enables them.
        foreach (Button button in new[] { play, credits, back }) button.interactable = false;
    }

    static void BuildCraftingUI(Transform ui, GameData data, AudioClip choose)
    {
        CraftingUI crafting = Make.Add<CraftingUI>(ui, "CraftingUICanvas");
        crafting.CraftButtonClickSound = Make.Clip("Sfx_Craft", 1);
        // Each panel below is created under the "ContainerPanel/SectionsPanel" path, so all
        // sections share one parent.
        Transform sections = Make.At(crafting.transform, "ContainerPanel/SectionsPanel").transform;

        Transform materials = Make.At(sections, "MaterialAndStylePanel/MaterialSelectPanel", typeof(ToggleGroup)).transform;
        Make.Text(materials, "MaterialSelectionNameTMP", "");
        for (int i = 0; i < data.Materials.Count; i++)
        {
            // Only the first material starts on. Toggle names keep spaces, giving "Material_Frost
            // Iron". Each toggle is linked to its asset and shows that asset's icon.
            CraftingMaterialToggle toggle = ChoiceToggle<CraftingMaterialToggle>(materials, "MaterialChoicesPanel/Material_" + data.Materials[i].MaterialName, i == 0);
            toggle.OnValueChangedSound = choose;
            toggle.LinkedObject = data.Materials[i];
            toggle.GetComponent<Image>().sprite = data.Materials[i].WeaponMaterial.Appearance;
        }

        Transform styles = Make.At(sections, "MaterialAndStylePanel/StyleSelectPanel", typeof(ToggleGroup)).transform;
        Make.Text(styles, "StyleSelectionNameTMP", "");
        for (int i = 0; i < data.Styles.Count; i++)
        {
            // The same pattern for styles: only the first starts on, and each shows its crafting
            // icon.
            CraftingStyleToggle toggle = ChoiceToggle<CraftingStyleToggle>(styles, "StyleChoicesPanel/Style_" + data.Styles[i].WeaponName, i == 0);
            toggle.OnValueChangedSound = choose;
            toggle.LinkedObject = data.Styles[i];
            toggle.GetComponent<Image>().sprite = data.Styles[i].Weapon.CraftingIcon;
        }

        Transform stats = Make.At(sections, "ResultsPanel/SwordStatsInfoPanel").transform;
        Make.Text(stats, "BaseDmgPanel/LabelTextTMP", "Base Dmg:");
        Make.Text(stats, "CritRatePanel/LabelTextTMP", "Crit:");
        Make.Text(stats, "WeightPanel/LabelTextTMP", "Weight:");
        Make.Text(stats, "TotalDmgPanel/LabelTextTMP", "Total Dmg:");
        // The four value texts start empty, next to their fixed labels.
        foreach (string panel in new[] { "BaseDmgPanel", "CritRatePanel", "WeightPanel", "TotalDmgPanel" }) Make.Text(stats, panel + "/ValueTextTMP", "");
        foreach (string panel in new[] { "MaterialQualityInfoPanel", "StyleQualityInfoPanel" })
        {
            // Each quality info panel holds a tooltip trigger, an icon and a name text.
            Make.At(stats, panel, typeof(Image), typeof(TooltipTrigger));
            Make.Image(stats, panel + "/IconImage", null);
            Make.Text(stats, panel + "/NameTextTMP", "");
        }

        Transform adventurers = Make.At(sections, "AdventurerPanel", typeof(ToggleGroup)).transform;
        for (int i = 0; i < Races.Length; i++)
        {
            // Named Adventurer1 to Adventurer3. Their sprites, such as
            // "Sprite_Character_Hero_Human", are made directly here rather than stored under
            // Resources.
            CraftingAdventurerToggle toggle = ChoiceToggle<CraftingAdventurerToggle>(adventurers, "AdventurerChoicesPanel/Adventurer" + (i + 1), i == 0);
            toggle.OnValueChangedSound = choose;
            toggle.CharacterSprite = Make.Sprite("Sprite_Character_Hero_" + Races[i]);
            toggle.GetComponent<Image>().sprite = toggle.CharacterSprite;
        }
        Make.At(adventurers, "AdventurerNameHeaderPanel", typeof(Image), typeof(TooltipTrigger));
        Make.Text(adventurers, "AdventurerNameHeaderPanel/AdventurerNameHeaderTextTMP", "");
        foreach (string panel in new[] { "HPInfoPanel", "StrInfoPanel", "DexInfoPanel" }) Make.Text(adventurers, "AdventurerInfoPanel/" + panel + "/ValueTextTMP", "");
        Make.At(adventurers, "AdventurerInfoPanel/TalentInfoPanel", typeof(Image), typeof(TooltipTrigger));
        Make.Image(adventurers, "AdventurerInfoPanel/TalentInfoPanel/IconImage", null);
        Make.Text(adventurers, "AdventurerInfoPanel/TalentInfoPanel/NameTextTMP", "");
        // The craft button gets a tooltip but no click sound here. The crafting canvas holds its
        // own craft sound.
        Button craft = Make.Button(adventurers, "CraftButtonPanel/CraftButton", "Craft");
        TooltipTrigger craftTip = craft.gameObject.AddComponent<TooltipTrigger>();
        craftTip.Header = "Craft";
        craftTip.Content = "Forge this weapon and send the adventurer to the cave";
    }

    /// <summary>A toggle as the crafting panel's prefabs hold one: a tooltip and a hidden "new" banner.</summary>
    static T ChoiceToggle<T>(Transform under, string path, bool on) where T : Component
    {
        // One object carries the Image, the Toggle, the tooltip trigger and the crafting script T,
        // so GetComponent finds each on the same object.
        GameObject go = Make.At(under, path, typeof(Image), typeof(Toggle), typeof(TooltipTrigger), typeof(T));
        go.GetComponent<Toggle>().isOn = on;
        go.GetComponent<TooltipTrigger>().OffsetFlags = new Vector2(0, 1);
        // The "new" banner exists in every toggle but starts inactive.
        Make.Image(go.transform, "BannerNewImage", Make.Sprite("Sprite_Banner_New")).gameObject.SetActive(false);
        return go.GetComponent<T>();
    }
}
