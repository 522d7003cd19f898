/*
 * Plays the game through Play and its text commands (wait, click, key, hover, leave), then checks
 * the scene's objects, texts and the play log. Play.Find, Play.Get and Play.Text look objects up
 * by name or by a path from a root such as "== UI ==". play.Log gathers lines such as "one-shot
 * Sfx_…" and "plays Music_…". Tests search the log for presence, compare IndexOf positions for
 * order, or take a Substring from an earlier length so that only lines logged after a step are
 * read. Some tests also call the game's handlers directly to set up cases the menus cannot reach.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game's jobs, each run in frames on the example's scene as a player types them.</summary>
public class GameTests
{
    /// <summary>
    /// A Graphic's color alpha is the fade check: 1 means fully shown.
    /// </summary>
    static float Alpha(string path) { return Play.Get<Graphic>(path).color.a; }

    [Fact]
    public void OpeningOpensTheFaderAndFadesTheMenuIn()
    {
        new Play().Do("wait 0.5");
        // Half a second in, the first title word is further along its fade than the second.
        Assert.True(Alpha("TitleWord1") > Alpha("TitleWord2"));

        new Play().Do("wait 3");
        // Precision 1 compares to one decimal place; the mask has grown to 1000 on x.
        Assert.Equal(1000, Play.Find("ParentMask").transform.localScale.x, 1);
        Assert.All(new[] { "TitleWord1", "TitleWord2", "PlayButton", "CreditsButton" }, path => Assert.Equal(1, Alpha(path)));
        Assert.True(Play.Get<Button>("PlayButton").interactable);
    }

    [Fact]
    public void CreditsComeInAndBackReturnsToTheMenu()
    {
        // Once credits open, MainMenu is switched off and every credits element ends fully opaque.
        new Play().Do("wait 2", "click CreditsButton", "wait 3.5");
        Assert.False(Play.Find("== UI ==/MainMenuUI/MainMenu").activeSelf);
        Assert.All(new[] { "CreditsPanel", "CreditsTitle", "BackButton" }, path => Assert.Equal(1, Alpha(path)));

        // This run repeats the same steps, then presses Back and waits again. CreditsMenu is then
        // off and the title is back at full alpha.
        new Play().Do("wait 2", "click CreditsButton", "wait 3.5", "click BackButton", "wait 3.5");
        Assert.False(Play.Find("== UI ==/MainMenuUI/CreditsMenu").activeSelf);
        Assert.Equal(1, Alpha("TitleWord2"));
    }

    [Fact]
    public void PlayBringsThreeCustomersAndOpensTheCraftingPanel()
    {
        new Play().ToCrafting();

        CraftingUI crafting = Play.Get<CraftingUI>("CraftingUICanvas");
        // Distinct on RPGCharacterData counts three different characters, not one character
        // offered three times.
        Assert.Equal(3, crafting.AdventurerChoices.Select(a => a.RPGCharacterData).Distinct().Count());
        Assert.True(Play.Find("== UI ==/CraftingUICanvas/ContainerPanel").activeSelf);
        RPGCharacterHandler customer = GameManager.Instance.ActiveAdventurer;
        // Positions are compared through Vector3's text, so the check is only as exact as that
        // text.
        Assert.Equal(new Vector3(-9, -2, 0).ToString(), customer.transform.position.ToString());
        // A localScale.x of -1 mirrors the customer horizontally.
        Assert.Equal(-1, customer.transform.localScale.x);
        // Orthographic size 3, compared to two decimal places.
        Assert.Equal(3, CameraManager.Instance.VirtualCamera.m_Lens.OrthographicSize, 2);
    }

    [Fact]
    public void ChoicesUpdateTheCraftingPanelsNumbers()
    {
        Play play = new Play().ToCrafting().Do("click Material_Gold", "click Style_Longsword", "click Adventurer2");

        Assert.Equal(("Gold", "Longsword", "3-5"), (Play.Text("MaterialSelectionNameTMP"), Play.Text("StyleSelectionNameTMP"), Play.Text("BaseDmgPanel/ValueTextTMP")));
        // True Strike turns the 10% crit rate into +2 damage, then Gold adds +2 max damage and 10%.
        Assert.Equal(("Crit (x2):", "10%", "Medium"), (Play.Text("CritRatePanel/LabelTextTMP"), Play.Text("CritRatePanel/ValueTextTMP"), Play.Text("WeightPanel/ValueTextTMP")));
        Assert.Equal(("Extravagance", "True Strike"), (Play.Text("MaterialQualityInfoPanel/NameTextTMP"), Play.Text("StyleQualityInfoPanel/NameTextTMP")));
        // Corvin: STR 3 and DEX 3 at medium weight add 2 each (1.5 rounds to even).
        Assert.Equal(("Corvin", "38", "3", "3", "9-13"), (Play.Text("AdventurerNameHeaderTextTMP"), Play.Text("HPInfoPanel/ValueTextTMP"),
            Play.Text("StrInfoPanel/ValueTextTMP"), Play.Text("DexInfoPanel/ValueTextTMP"), Play.Text("TotalDmgPanel/ValueTextTMP")));
        Assert.Equal(("Compensator", "A minimum roll deals double damage"), (Play.Get<TooltipTrigger>("TalentInfoPanel").Header, Play.Get<TooltipTrigger>("TalentInfoPanel").Content));
        Assert.Equal("InHand_Weapon_Longsword_Gold", GameManager.Instance.ActiveAdventurer.WeaponHolder.sprite.name);
        // Choosing plays the choose sound once.
        Assert.Contains("one-shot Sfx_Choose", play.Log);

        // Obsidian is still locked: its toggle is not interactable, its tooltip header reads
        // "???", and clicking it leaves Gold selected.
        Assert.False(Play.Get<Toggle>("Material_Obsidian").interactable);
        Assert.Equal("???", Play.Get<TooltipTrigger>("Material_Obsidian").Header);
        play.Do("click Material_Obsidian");
        Assert.Equal("Gold", Play.Text("MaterialSelectionNameTMP"));

        // Reopened, the panel turns the first adventurer on, and he takes the display spot back.
        CraftingUI crafting = Play.Get<CraftingUI>("CraftingUICanvas");
        RPGCharacterHandler first = crafting.AdventurerChoices[0], second = crafting.AdventurerChoices[1];
        Vector3 spot = second.transform.position;
        crafting.HideUI();
        crafting.ShowUI();
        // Expected: the first adventurer stands where the second stood, with his weapon shown and
        // the second's hidden.
        Assert.Equal((spot, true, false), (first.transform.position, first.WeaponHolder.enabled, second.WeaponHolder.enabled));
        Assert.Same(first, GameManager.Instance.ActiveAdventurer);
    }

    [Fact]
    public void CtrlUUnlocksEveryMaterialAndStyleWithItsNewBanner()
    {
        // A plain U and then Ctrl+U are both sent, and the counts are checked only after both.
        Play play = new Play().ToCrafting().Do("key U", "key LeftControl U");

        // 7 materials and 6 styles are owned afterwards.
        Assert.Equal(7, GameManager.Instance.WeaponMaterials.Count);
        Assert.Equal(6, GameManager.Instance.WeaponRoster.Count);
        Assert.True(Play.Get<Toggle>("Style_Cleaver").interactable);
        Assert.Equal("Cleaver", Play.Get<TooltipTrigger>("Style_Cleaver").Header);
        // Only a newly unlocked entry shows the New banner; Longsword was already selectable
        // before.
        Assert.True(Play.Find("Style_Cleaver/BannerNewImage").activeSelf);
        Assert.False(Play.Find("Style_Longsword/BannerNewImage").activeSelf);

        play.Do("click Style_Cleaver");
        // Choosing the style clears its banner.
        Assert.False(Play.Find("Style_Cleaver/BannerNewImage").activeSelf);
    }

    [Fact]
    public void TooltipsShowAfterTheDelayAndHideOnLeave()
    {
        // As in a new game, where the pointer leaves before it has entered anything.
        typeof(TooltipTrigger).GetField("delayedShow", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // The pointer leaves Gold before ever hovering it, then hovers. 0.3 seconds later the
        // tooltip is still hidden.
        Play play = new Play().ToCrafting().Do("leave Material_Gold", "hover Material_Gold", "wait 0.3");
        // Asserting Null on the "shown" text makes a failure report that the tooltip appeared too
        // early.
        Assert.Null(Commands.Find("== UI ==/TooltipSystem/Tooltip").activeSelf ? "shown" : null);

        play.Do("wait 0.3");
        // Another 0.3 later, the tooltip shows Gold's header and content.
        Assert.Equal(("Gold", "Shiny: +2 max damage and +10% crit rate."), (Play.Text("HeaderTMP"), Play.Text("ContentTMP")));
        // It is still scaling up at that point, and reaches full size a second later with its pop
        // sound logged.
        Assert.True(Play.Find("Tooltip").transform.localScale.x < 1);
        play.Do("wait 1");
        Assert.Equal(1, Play.Find("Tooltip").transform.localScale.x);
        Assert.Contains("one-shot Sfx_TooltipPop", play.Log);

        play.Do("leave Material_Gold");
        // Leaving the toggle hides the tooltip.
        Assert.False(Commands.Find("== UI ==/TooltipSystem/Tooltip").activeSelf);

        // With both header and content empty, hovering shows nothing even after a full second.
        Play.Get<TooltipTrigger>("Material_Gold").Header = "";
        Play.Get<TooltipTrigger>("Material_Gold").Content = "";
        play.Do("hover Material_Gold", "wait 1");
        Assert.False(Commands.Find("== UI ==/TooltipSystem/Tooltip").activeSelf);
    }

    [Fact]
    public void CraftReplaysTheQuestUntilTheAdventurerFalls()
    {
        // Crafting hides the panel and starts the quest walk and fights.
        Play play = new Play().ToCrafting().Do("click CraftButton", "wait 10");
        Assert.False(Play.Find("== UI ==/CraftingUICanvas/ContainerPanel").activeSelf);
        Transform nodes = Play.Find("ProgressNodeHolder").transform;
        Assert.Equal(6, nodes.childCount);
        // Of the six progress nodes, only 1 and 3 hold a chest, and node 5 is the boss.
        Assert.Equal(new[] { 1, 3 }, Enumerable.Range(0, 6).Where(i => nodes.GetChild(i).GetComponentInChildren<ChestUI>() != null));
        Assert.True(nodes.GetChild(5).GetComponent<BattleProgressNode>().IsBoss);
        Assert.Contains("Cave Rat appears", play.Log);
        // At AdventurerWalkStop, or lunging from it at the enemy.
        Assert.InRange(GameManager.Instance.ActiveAdventurer.transform.position.x, QuestHandler.Instance.AdventurerWalkStop.position.x, BattleHandler.Instance.EnemySpawn.position.x);

        // 80 seconds in all: the log shows the encounters in order, the battle music, a practice
        // talent, enemy damage, a milestone reward and the defeat fanfare.
        play.Do("wait 70");
        string log = play.Log;
        Assert.True(log.IndexOf("Cave Rat appears") < log.IndexOf("Goblin appears"));
        Assert.Contains("plays Music_Battle_Intro", log);
        Assert.Contains("Brenna: Practice Min Dmg +1", log);
        Assert.Contains("Cave Rat: 7 Dmg", log);
        Assert.Contains("one-shot Sfx_MilestoneReward", log);
        Assert.Contains("one-shot Sfx_DefeatFanfare", log);
        // The background texture has moved on to the lair by the end of the run.
        Assert.Equal("BG_Lair", Play.Get<MeshRenderer>("BGMain").material.mainTexture.name);

        Assert.Equal("Brenna has Fallen...", Play.Text("DefeatHeader"));
        Assert.True(Play.Find("AcquiredItemsObject").activeSelf);
        // Nine unlock entries are shown, and Wyrmsong Steel has joined the owned materials.
        Assert.Equal(9, Play.Find("UnlockHolder").transform.childCount);
        Assert.Contains(GameManager.Instance.WeaponMaterials, m => m.MaterialName == "Wyrmsong Steel");
        // The quest records Troll Bridge as its last milestone encounter.
        Assert.Equal("Troll Bridge", QuestHandler.Instance.CurrentQuest.LastMilestoneEncounter.EncounterName);
        // Her death is recorded in the quest results as the single dead adventurer.
        Assert.Equal("Brenna", Play.Get<QuestResults>("== UI ==/QuestCompleteModal/QuestResults").DeadAdventurerData.Single().AdventurerName);
    }

    [Fact]
    public void TheProgressRowIsRebuiltForOtherEncounters()
    {
        Play play = new Play().Do("wait 0.1");
        BattleProgressUI row = BattleProgressUI.Instance;
        List<Encounter> quest = QuestHandler.Instance.CurrentQuest.Encounters;
        Transform nodes = row.transform.Find("ProgressNodeHolder");
        GameObject marker = row.transform.Find("AdventurerIcon").gameObject;
        // The row is first built for the quest's own encounters, shown, and moved on to encounter
        // 4.
        row.InitializeForAdventurer(null, 0, quest);
        row.ShowUI();
        row.UpdateEncountedNumber(4);

        // Fewer: the marker leaves the node taken away, and a chest opened ahead of the start is new.
        row.HideUI();
        row.InitializeForAdventurer(null, 0, new List<Encounter> { quest[0], quest[1], quest[2] });
        play.Do("wait 0.1");
        // Object's bool conversion is true, so the marker was not destroyed along with the removed
        // node.
        Assert.True(marker);
        Assert.False(nodes.GetChild(1).GetComponentInChildren<ChestUI>().IsOpened);

        // More: only the last node is the boss, and a node that is no milestone now has no chest.
        row.InitializeForAdventurer(null, 0, new List<Encounter> { quest[0], quest[0], quest[2], quest[0], quest[0] });
        play.Do("wait 0.1");
        Assert.Equal(new[] { false, false, false, false, true }, Enumerable.Range(0, 5).Select(i => nodes.GetChild(i).GetComponent<BattleProgressNode>().IsBoss));
        Assert.Null(nodes.GetChild(1).GetComponentInChildren<ChestUI>());
    }

    [Fact]
    public void WonUnlocksAreAddedOnce()
    {
        new Play();
        // Two battles won and the third, the last fought, never unlocks.
        List<List<TurnDetails>> battles = new List<List<TurnDetails>> { null, null, null };
        int owned = GameManager.Instance.WeaponMaterials.Count + GameManager.Instance.WeaponRoster.Count;

        // The first call unlocks and adds three choices. The second finds them owned, returns
        // false and changes nothing.
        Assert.True(QuestHandler.Instance.UnlockCraftingChoices(battles, 0));
        Assert.Equal(owned + 3, GameManager.Instance.WeaponMaterials.Count + GameManager.Instance.WeaponRoster.Count);
        Assert.False(QuestHandler.Instance.UnlockCraftingChoices(battles, 0));
        Assert.Equal(owned + 3, GameManager.Instance.WeaponMaterials.Count + GameManager.Instance.WeaponRoster.Count);
        // One UnlockHolder entry for each added choice, even after the second call.
        Assert.Equal(3, QuestHandler.Instance.UnlockHolder.childCount);
    }

    [Fact]
    public void ReturnBringsNewCustomersAndResumesAfterTheMilestone()
    {
        // 80 seconds after crafting the adventurer has fallen. He is kept so the next offer can be
        // checked not to include him.
        Play play = new Play().ToCrafting().Do("click CraftButton", "wait 80");
        RPGCharacterHandler fallen = GameManager.Instance.ActiveAdventurer;
        play.Do("click ReturnButton", "wait 16");

        Assert.False(Play.Find("== UI ==/AdventurerDefeatModal").activeSelf);
        CraftingUI crafting = Play.Get<CraftingUI>("CraftingUICanvas");
        Assert.Equal(3, crafting.AdventurerChoices.Count);
        Assert.DoesNotContain(fallen, crafting.AdventurerChoices);
        // The Wyrmsong Steel won in that run is now selectable and marked new.
        Assert.True(Play.Get<Toggle>("Material_Wyrmsong Steel").interactable);
        Assert.True(Play.Find("Material_Wyrmsong Steel/BannerNewImage").activeSelf);
        // The next run starts at encounter 4, after the milestone.
        Assert.Equal(4, QuestHandler.Instance.GetQuestStartIndex());

        // Log length before the new run, so only lines logged after it are searched.
        int before = play.Log.Length;
        play.Do("click CraftButton", "wait 20");
        // The first enemy to appear in the new run is the Wraith.
        Assert.StartsWith("Wraith appears", play.Log.Substring(before).Split('\n').First(l => l.Contains("appears")));
    }

    [Fact]
    public void WinningTheQuestShowsTheResultsScroll()
    {
        Play play = new Play();
        // CharacterToTest is set before ToCrafting, to the first adventurer in Play's data.
        GameManager.Instance.CharacterToTest = play.Data.Adventurers[0];
        // Ctrl+U makes Wyrmsong Steel available for the weapon the run is won with.
        play.ToCrafting().Do("key LeftControl U", "click Material_Wyrmsong Steel", "click Style_Longsword", "click CraftButton", "wait 100");

        Assert.True(Play.Find("== UI ==/QuestCompleteModal").activeSelf);
        Transform cards = Play.Find("ResultsContainer").transform;
        // The results cards are a spacer, the living adventurer and the swordsmith, in that order,
        // each a clone.
        Assert.Equal(new[] { "Spacer(Clone)", "LivingAdventurerCard(Clone)", "SwordsmithCard(Clone)" }, Enumerable.Range(0, 3).Select(i => cards.GetChild(i).name));
        LivingAdventurerUI living = cards.GetChild(1).GetComponent<LivingAdventurerUI>();
        Assert.Equal("Aldric", living.AdventurerName.text);
        Assert.Equal("Sprite_Character_Hero_UI_18x18_Human", living.AdventurerIcon.sprite.name);
        Assert.Equal("InHand_Weapon_Longsword_WyrmsongSteel", living.WeaponSprite.sprite.name);
        // The weapon sprite's pivot y is .23.
        Assert.Equal(.23f, living.WeaponSprite.rectTransform.pivot.y);
        Assert.True(Play.Find("ShortcutText").activeSelf);
        // The results row has a negative left padding.
        Assert.True(cards.GetComponent<HorizontalLayoutGroup>().padding.left < 0);
        Assert.Contains("plays Music_Ending", play.Log);
        Assert.Contains("one-shot Sfx_Unlock", play.Log);
    }

    [Fact]
    public void MusicPlaysItsPartsInOrderAndButtonsPlayTheirSounds()
    {
        Play play = new Play().Do("wait 0.5");
        // Half a second in, the music is mid fade, strictly between 0 and 1.
        Assert.InRange(AudioManager.Instance.MusicSource.volume, 0.001f, .999f);
        play.Do("wait 7", "click CreditsButton", "wait 3.5", "click BackButton");

        string log = play.Log;
        // The title intro is played before the looping title part.
        Assert.True(log.IndexOf("plays Music_Title_Intro") < log.IndexOf("plays Music_Title_Loop (loop)"));
        Assert.Contains("one-shot Sfx_Page", log);
        // Either of two click sounds may be logged.
        Assert.Matches("one-shot Sfx_Click_[12]", log);
        // Volume has reached full by the end of these steps.
        Assert.Equal(1, AudioManager.Instance.MusicSource.volume);

        // From the title's loop, long played, straight to the battle's three parts.
        play.Do("wait 8");
        AudioManager.Instance.TransitionMusicSource(AudioManager.BGMTrack.BATTLE, 1);
        play.Do("wait 6");
        // Only lines logged since the earlier check are read.
        log = play.Log.Substring(log.Length);
        Assert.True(log.IndexOf("plays Music_Battle_Intro") < log.IndexOf("plays Music_Battle_Build"));
        // Six seconds after the transition, the battle intro and build have played but not the
        // loop.
        Assert.DoesNotContain("Music_Battle_Loop", log);
    }
}
