/*
 * Runs one quest. BeginQuest stages the adventurer and camera. GenerateQuestEncounters queues a
 * random enemy for each encounter from the resume point. RunAdventureSequence then resolves every
 * battle up front, grants unlocks, records the furthest milestone, replays the turns and shows the
 * defeat or completion screen. CurrentQuest.LastMilestoneEncounter carries over between runs and
 * sets where the next run begins. ExitQuest clears the run's visuals and hands control back to
 * SmithingHandler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class QuestHandler : MonoSingleton<QuestHandler>
{
    [Header("Quest Details")]
    public Quest CurrentQuest;
    
    [Header("Required Components (Read-Only)")]
    public Transform AdventurerStart;
    public Transform AdventurerWalkStop;
    public Transform QuestStartCameraAnchor;
    public Transform QuestViewCameraAnchor;
    public GameObject CaveBG;

    public float CameraMoveDuration = 5f;
    public float QuestTeleportZoom = 5f;
    public float QuestBeginZoom = 4f;
    [Header("Cinematics (Read-Only)")]
    public float AdventurerMoveTime;

    [Header("Battle Sounds")]
    public AudioClip VictoryFanfare;
    public AudioClip DefeatFanfare;

    [Header("Unlock Sounds")]
    public AudioClip ItemSpawnSound;

    [Header("UI")]
    public Canvas AdventurerDefeatModal;
    public TextMeshProUGUI DefeatHeader;
    public GameObject EmptyHandedObject;
    public GameObject AcquiredItemsObject;
    public Canvas QuestCompleteModal;

    public RectTransform UnlockHolder;
    public GameObject UnlockIconPrefab;
    public RectTransform ChestIcon;
    public Vector3 ChestPosition;
    public float XSpacing = 10;
    public float ItemSpawnDelay = 1;
    public float MoveTime = .5f;
    public float UnlockWidth = 96;
    /// <summary>
    /// Hidden icons for this run's new unlocks, in the order they were granted; the chest animation
    /// reveals them in that same order.
    /// </summary>
    List<GameObject> UnlockVisuals = new List<GameObject>();

    public DeadAdventurerUI DeadAdventurerUI;

    public void BeginQuest()
    {
        if(CurrentQuest == null)
        {
            return;
        }

        GameManager.Instance.ActiveAdventurer.transform.position = AdventurerStart.position;

        CameraManager.Instance.VirtualCamera.transform.position = QuestStartCameraAnchor.position;
        CameraManager.Instance.VirtualCamera.m_Lens.OrthographicSize = QuestTeleportZoom;

        GameManager.Instance.FadeOut();
        CameraManager.Instance.MoveCamera(CameraMoveDuration, LeanTweenType.easeInOutSine, QuestViewCameraAnchor.position, LeanTweenType.easeInOutSine, QuestBeginZoom);
        AudioManager.Instance.TransitionMusicSource(AudioManager.BGMTrack.BATTLE, 0);
        // This also starts the adventure coroutine, whose opening 4 s wait overlaps the camera
        // move and the walk started below.
        GenerateQuestEncounters();

        // A positive start index means the run resumes past a milestone, so the cave background
        // stays hidden until ExitQuest turns it back on.
        if(GetQuestStartIndex() > 0)
        {
            CaveBG.SetActive(false);
        }

        LeanTween.move(GameManager.Instance.ActiveAdventurer.gameObject, AdventurerWalkStop.position, AdventurerMoveTime).setEase(LeanTweenType.easeInOutSine);
    }

    public void GenerateQuestEncounters()
    {
        BattleHandler.Instance.ClearBattleData();

        int startingIndex = GetQuestStartIndex();

        // Encounters before the start index are skipped; for example, a start of 3 with 6
        // encounters queues indices 3, 4 and 5.
        for (int i = startingIndex; i < CurrentQuest.Encounters.Count; i++)
        {
            BattleHandler.Instance.AddBattle(CollectionUtility.GetRandomElement(CurrentQuest.Encounters[i].PossibleEnemies));
        }

        StartCoroutine(RunAdventureSequence(startingIndex));
    }

    /// <summary>
    /// Returns the index a run begins at: 0 with no milestone, otherwise one past it, so a
    /// milestone at index 2 gives 3. A milestone absent from the list gives IndexOf's -1 plus 1,
    /// which is 0.
    /// </summary>
    public int GetQuestStartIndex()
    {
        int retVal;
        if (CurrentQuest.LastMilestoneEncounter == null)
        {
            retVal = 0;
        }
        else
        {
            retVal = CurrentQuest.Encounters.IndexOf(CurrentQuest.LastMilestoneEncounter) + 1;
        }

        return retVal;
    }


    IEnumerator RunAdventureSequence(int _encounterStartPoint)
    {
        BattleProgressUI.Instance.ShowUI();

        // This needs at least one battle with at least one turn, because the background below
        // reads battleEncounters[0][0]. The replay loop pairs battleEncounters[bdx] with
        // BattleHandler's Battles[bdx] by index.
        List<List<TurnDetails>> battleEncounters = BattleHandler.Instance.RunAutoBattle();

        // setting the initial BG to the top battle BG
        BattleHandler.Instance.BattleBGController.SetMainBG(battleEncounters[0][0].Defender.RPGCharacter.BGImage);
        
        yield return new WaitForSeconds(4f);

        // Rewards are granted before any turn is shown; the result only chooses which panel the
        // defeat modal shows.
        bool newUnlocksAvailable = UnlockCraftingChoices(battleEncounters, _encounterStartPoint);

        // have to search for milestone starting from bottom so that we don't overwrite better milestones from previous attempts
        for (int i = battleEncounters.Count - 2; i >= 0; i--)
        {
            // -2 bc last battle will always be a fallback (never milestone)
            if (CurrentQuest.Encounters[i + _encounterStartPoint].IsMilestone)
            {
                // Example: a start of 3 with 4 battles checks encounters 5, 4 and 3 and keeps the
                // furthest won milestone. With a single battle the loop never runs and the old
                // milestone stays.
                CurrentQuest.LastMilestoneEncounter = CurrentQuest.Encounters[i + _encounterStartPoint];
                break;
            }
        }

        int bdx = 0;
        while (bdx < battleEncounters.Count)
        {
            yield return BattleHandler.Instance.SpawnEnemyCombatant(BattleHandler.Instance.Battles[bdx].Enemy);
            BattleProgressUI.Instance.UpdateEncountedNumber(_encounterStartPoint + bdx);
            List<TurnDetails> currentBattle = battleEncounters[bdx];
            for (int tdx = 0; tdx < currentBattle.Count; tdx++)
            {
                yield return StartCoroutine(BattleHandler.Instance.AttackVisual(currentBattle[tdx]));
            }
            bdx++;
        }

        // Win or loss is judged from the final battle's turns alone.
        List<TurnDetails> lastBattle = battleEncounters[battleEncounters.Count - 1];

        AudioManager.Instance.TransitionMusicSource(AudioManager.BGMTrack.NONE, .2f);

        if (BattleHandler.DidActiveAdventurerLose(lastBattle))
        {
            AudioManager.Instance.PlayOneShot(DefeatFanfare);

            yield return new WaitForSeconds(1);

            DefeatHeader.text = GameManager.Instance.ActiveAdventurer.RPGCharacter.CharacterName + " has Fallen...";

            AdventurerDefeatModal.gameObject.SetActive(true);

            if (newUnlocksAvailable)
            {
                AcquiredItemsObject.SetActive(true);
                EmptyHandedObject.SetActive(false);
                // This is started, not yielded, so the sequence coroutine ends while the icons
                // keep flying out of the chest.
                StartCoroutine(MoveUnlockedItemFromChestCR(UnlockVisuals));
            }
            else
            {
                AcquiredItemsObject.SetActive(false);
                EmptyHandedObject.SetActive(true);
            }

        }
        else
        {
            AudioManager.Instance.TransitionMusicSource(AudioManager.BGMTrack.ENDING, 0);
            yield return new WaitForSeconds(1.5f);

            StartCoroutine(OnQuestCompleted());
        }
    }

    /// <summary>
    /// The modal is activated before the search because FindObjectOfType skips inactive objects, so
    /// a QuestResults under the modal is only found afterwards.
    /// </summary>
    IEnumerator OnQuestCompleted()
    {
        yield return null;

        QuestCompleteModal.gameObject.SetActive(true);
        
        QuestResults questResults = FindObjectOfType<QuestResults>();
        questResults.GenerateQuestResults();
    }

    public void ExitQuest()
    {
        // The list empties at once, but the icon objects are destroyed later, inside the fade
        // callback, by walking UnlockHolder's children.
        UnlockVisuals.Clear();
        GameManager.Instance.FadeIn(() => {
            foreach (Transform child in UnlockHolder)
            {
                Destroy(child.gameObject);
            }

            CaveBG.SetActive(true);
            BattleProgressUI.Instance.HideUI();
            // If ActiveAdventurer is still set, BeginSmithingSequence walks it back from the cave;
            // otherwise it spawns new customers.
            SmithingHandler.Instance.BeginSmithingSequence();

            GameManager.Instance.FadeOut();

            AdventurerDefeatModal.gameObject.SetActive(false);

            GameObject enemyDelete = BattleHandler.Instance.EnemyInstance.gameObject;

            if (enemyDelete != null)
            {
                Destroy(enemyDelete);
            }
        });
    }

    /// <summary>
    /// Grants the rewards of every battle but the last, mapping battle i to Encounters[i +
    /// startingFrom]. Each material or weapon not yet owned is added to GameManager and gets a
    /// hidden icon in UnlockVisuals. A reward repeated by a later encounter is granted only once.
    /// Returns true if anything new was granted.
    /// </summary>
    public bool UnlockCraftingChoices(List<List<TurnDetails>> battleEncounters, int startingFrom)
    {
        bool retVal = false;
        for (int i = 0; i < battleEncounters.Count - 1; i++)
        {
            // -1 bc last battle will always be a fallback (never generous)
            Encounter currentEncounter = CurrentQuest.Encounters[i + startingFrom];

            foreach (WeaponMaterialData material in currentEncounter.MaterialsUnlockedOnWin)
            {
                if (!GameManager.Instance.WeaponMaterials.Contains(material))
                {
                    retVal = true;
                    GameManager.Instance.WeaponMaterials.Add(material);
                    Image newIcon = Instantiate(UnlockIconPrefab, UnlockHolder).GetComponent<Image>();
                    newIcon.sprite = material.WeaponMaterial.Appearance;
                    newIcon.gameObject.SetActive(false);
                    UnlockVisuals.Add(newIcon.gameObject);

                }
            }

            foreach (WeaponData wt in currentEncounter.WeaponStylesUnlockedOnWin)
            {

                if (!GameManager.Instance.WeaponRoster.Contains(wt))
                {
                    retVal = true;
                    GameManager.Instance.WeaponRoster.Add(wt);

                    // Weapon icons spawn at the chest's world position, then are reparented, reset
                    // to scale 1 and placed at ChestPosition.
                    Image newIcon = Instantiate(UnlockIconPrefab, ChestIcon.position, Quaternion.identity).GetComponent<Image>();

                    newIcon.transform.SetParent(UnlockHolder);
                    newIcon.rectTransform.localScale = Vector3.one;
                    newIcon.sprite = wt.Weapon.CraftingIcon;
                    newIcon.rectTransform.anchoredPosition = ChestPosition;
                    newIcon.gameObject.SetActive(false);
                    UnlockVisuals.Add(newIcon.gameObject);
                }
            }
        }
        return retVal;
    }

    /// <summary>
    /// Centres the row on x = 0, with itemCount being the number of gaps. For example, 3 icons with
    /// UnlockWidth 96 and XSpacing 10 start at -(2*96 + 2*10)/2 = -106 and land at -106, 0 and 106.
    /// An empty list reveals nothing.
    /// </summary>
    public IEnumerator MoveUnlockedItemFromChestCR(List<GameObject> _unlockVisuals)
    {
        yield return new WaitForSeconds(1.5f);
        int itemCount = _unlockVisuals.Count - 1;
        float yPos = 0;
        float xPos = (-itemCount * UnlockWidth - itemCount * XSpacing) / 2.0f;
        Vector3 finalPos = new Vector3(xPos, yPos, 0);
        foreach (GameObject _go in _unlockVisuals)
        {
            _go.gameObject.SetActive(true);
            RectTransform rect = _go.GetComponent<RectTransform>();
            AudioManager.Instance.PlayOneShot(ItemSpawnSound);
            StartCoroutine(LerpItemScaleAndPosition(rect, finalPos));
            xPos += (UnlockWidth + XSpacing);
            finalPos = new Vector3(xPos, yPos);
            yield return new WaitForSeconds(ItemSpawnDelay);
        }
    }

    /// <summary>
    /// Grows an icon from scale 0 at ChestPosition to scale 1 at _finalPos over MoveTime, advancing
    /// by frame time. It then snaps to the end, because the loop exits before the fraction reaches
    /// 1. A MoveTime of 0 or less snaps at once.
    /// </summary>
    public IEnumerator LerpItemScaleAndPosition(RectTransform _rect, Vector3 _finalPos)
    {
        _rect.transform.localScale = Vector3.zero;
        _rect.GetComponent<RectTransform>().anchoredPosition = ChestPosition;
        float elapsedTime = 0;

        while (elapsedTime < MoveTime)
        {
            float lerpVal = elapsedTime / MoveTime;
            _rect.anchoredPosition = Vector3.Lerp(ChestPosition, _finalPos, lerpVal);
            _rect.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, lerpVal);
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        _rect.anchoredPosition = _finalPos;
        _rect.transform.localScale = Vector3.one;
    }
}
