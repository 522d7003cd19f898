/*
 * Drives the shop side of the loop. BeginSmithingSequence snaps the camera to the area overview,
 * fades the shop front out and zooms to the shop. When that move ends, it either spawns new
 * customers or brings the returning adventurer back from the cave, then walks it in and opens the
 * crafting UI. TransitionToQuesting walks the adventurer to the cave and, after a fade, calls
 * QuestHandler.BeginQuest. Start must have found CraftingUI before either runs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SmithingHandler : MonoSingleton<SmithingHandler>
{
    [Header("Cinematics & Motion (Read-Only)")]
    public Transform CustomerSpawn;
    public Transform CaveEntrance;
    public Transform ShopEntrance;
    public Transform AreaOverview;
    public Transform ShopViewCameraAnchor;
    public Transform CaveViewCameraAnchor;
    public SpriteRenderer ShopFront;
    public float AdventurerTravelTimeEnter = 5f;
    public float AdventurerTravelTimeCave = 8f;
    public float AreaOverviewZoom = 8f;
    public float ShopViewZoomTime = 3f;
    public float ShopViewZoom = 3f;
    public float CaveViewZoomTime = 4f;
    public float CaveViewZoom = 6f;
    public float ShopFrontFadeDuration = 2f;
    public float ShopFrontFadeDelay = 2f;

    CraftingUI CraftingUI;

    public void Start()
    {
        CraftingUI = transform.Find("/== UI ==/CraftingUICanvas").GetComponent<CraftingUI>();
    }

    /// <summary>
    /// Creates CraftingUI.AdventurerCount characters at the spawn point. With CharacterToTest set,
    /// every character uses it. Otherwise each is drawn from the roster, retrying until it differs
    /// from earlier picks, so the roster needs at least that many distinct entries. The first
    /// character becomes the active adventurer, so the count must be at least 1.
    /// </summary>
    public void SpawnCustomersInUI()
    {
        List<RPGCharacterHandler> newAdventurers = new List<RPGCharacterHandler>();

        List<RPGCharacterData> copyFillPool = new List<RPGCharacterData>();
        for (int i = 0; i < CraftingUI.AdventurerCount; i++)
        {
            RPGCharacterHandler newChar =
                Instantiate(GameManager.Instance.CharacterPrefab, CustomerSpawn.position, Quaternion.identity).GetComponent<RPGCharacterHandler>();
            RPGCharacterData rpgData;
            if (GameManager.Instance.CharacterToTest)
            {
                rpgData = GameManager.Instance.CharacterToTest;
            }
            else
            {
                do
                {
                    rpgData = CollectionUtility.GetRandomElement(GameManager.Instance.RPGCharacterRoster);
                } while (copyFillPool.Contains(rpgData));
                copyFillPool.Add(rpgData);
            }

            

            newChar.RPGCharacterData = rpgData;
            newChar.GetComponentInChildren<UI_Bar>().HideBar();
            newChar.BuildCharacter();

            newAdventurers.Add(newChar);
        }

        GameManager.Instance.ActiveAdventurer = newAdventurers[0];
        GameManager.Instance.ActiveAdventurer.SpriteRenderer.sprite = Resources.Load<Sprite>("Sprites/Characters/Sprite_Character_Hero_Red");
        CraftingUI.SetAdventurers(newAdventurers);
    }

    /// <summary>
    /// Destroys the GameObject holding each previous choice's SpriteRenderer, skipping any choice
    /// without one.
    /// </summary>
    void ClearOldAdventurerSprites()
    {
        foreach (RPGCharacterHandler _rpg in CraftingUI.AdventurerChoices)
        {
            if (_rpg.SpriteRenderer)
            {
                Destroy(_rpg.SpriteRenderer.gameObject);
            }
        }
    }

    public void BeginSmithingSequence()
    {
        AudioManager.Instance.TransitionMusicSource(AudioManager.BGMTrack.TITLE, 1.0f);

        ClearOldAdventurerSprites();

        CameraManager.Instance.VirtualCamera.transform.position = AreaOverview.position;
        CameraManager.Instance.VirtualCamera.m_Lens.OrthographicSize = AreaOverviewZoom;
        // The camera is set directly, then given a near-instant move to the same pose before the
        // shop zoom starts.
        CameraManager.Instance.MoveCamera(.01f, LeanTweenType.linear, AreaOverview.position, LeanTweenType.linear, AreaOverviewZoom);

        // The shop front fades to fully transparent during the zoom; TransitionToQuesting fades it
        // back to opaque white.
        LeanTween.color(ShopFront.gameObject, new Color(1, 1, 1, 0), ShopFrontFadeDuration);

            CameraManager.Instance.MoveCamera(ShopViewZoomTime, LeanTweenType.easeOutQuad, ShopViewCameraAnchor.position, LeanTweenType.easeInOutSine, ShopViewZoom, () =>
            {

                // Unity's bool check treats a missing or destroyed adventurer as false, which
                // spawns a new batch. A live adventurer is returned from the cave at full health.
                if (!GameManager.Instance.ActiveAdventurer)
                {
                    SpawnCustomersInUI();
                }

                else
                {
                    GameManager.Instance.ActiveAdventurer.transform.position = CaveEntrance.position;
                    GameManager.Instance.ActiveAdventurer.HealToFullHP();
                }

                LeanTween.move(GameManager.Instance.ActiveAdventurer.gameObject, ShopEntrance.position, AdventurerTravelTimeEnter).setEase(LeanTweenType.easeInOutSine).setOnComplete(() =>
                {
                    
                    // After reaching the shop, the adventurer is mirrored on X over 0.5 s, and
                    // only then are its weapon and the crafting UI shown.
                    LeanTween.scaleX(GameManager.Instance.ActiveAdventurer.gameObject, -1, .5f).setOnComplete(() =>
                    {
                        GameManager.Instance.ActiveAdventurer.SetEnabledCarriedWeaponSprite(true);
                        CraftingUI.ShowUI();
                    });
                });
            });
    }

    void OnToQuestingCameraFinished()
    {
        AudioManager.Instance.TransitionMusicSource(AudioManager.BGMTrack.NONE, .5f);
        
        GameManager.Instance.FadeIn(() =>
        {
            QuestHandler.Instance.BeginQuest();
        });
    }

    public void TransitionToQuesting()
    {
        CraftingUI.HideUI();

        // The progress bar uses the same start index that GenerateQuestEncounters will use, so
        // both skip encounters up to the last milestone.
        BattleProgressUI.Instance.InitializeForAdventurer(GameManager.Instance.ActiveAdventurer.SpriteRenderer.sprite, 
                                                            QuestHandler.Instance.GetQuestStartIndex(), 
                                                            QuestHandler.Instance.CurrentQuest.Encounters);

        LeanTween.color(ShopFront.gameObject, Color.white, 1);

        CameraManager.Instance.MoveCamera(CaveViewZoomTime, LeanTweenType.easeInOutSine, CaveViewCameraAnchor.position, LeanTweenType.easeInOutSine, CaveViewZoom, OnToQuestingCameraFinished);
        
        // The adventurer is unflipped to scale 1 before walking to the cave; BeginQuest later
        // teleports it to the quest start.
        LeanTween.scaleX(GameManager.Instance.ActiveAdventurer.gameObject, 1, .5f).setOnComplete(() =>
        {
            LeanTween.move(GameManager.Instance.ActiveAdventurer.gameObject, CaveEntrance.position, AdventurerTravelTimeCave).setEase(LeanTweenType.linear);
        });
    }
}
