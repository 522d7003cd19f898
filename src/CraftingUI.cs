/*
 * Runs the crafting screen, where the player picks one weapon material, one weapon style and one
 * adventurer through toggle groups, and the screen shows the crafted weapon's stats next to that
 * adventurer's stats. Start stores the first child as the container and hides it. The first ShowUI
 * runs Initialize, which finds every widget by hierarchy path, wires the toggle listeners, takes
 * the toggles that start on as the first selections, and then refreshes. Each setter stores its
 * value and calls UpdateFromData, which builds the weapon on the selected adventurer first and
 * then fills every label from it. SetAdventurers must run before the first ShowUI, because the
 * adventurer panel setup reads AdventurerChoices.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class CraftingUI : MonoBehaviour
{
    [Header("Linked Assets")]
    public AudioClip CraftButtonClickSound;

    [Header("Configuration")]
    [Range(1, 4)]
    public uint AdventurerCount = 3;

    [Header("Debug Info (Don't assign here)")]
    public List<RPGCharacterHandler> AdventurerChoices;
    /// <summary>
    /// The adventurer whose WeaponHandler receives the crafted weapon and whose stats are shown. It
    /// starts as the first adventurer passed to SetAdventurers.
    /// </summary>
    public RPGCharacterHandler SelectedAdventurerHandler;
    public WeaponMaterialData SelectedMaterialData;
    public WeaponData SelectedStyleData;

    /// <summary>
    /// Gives null when no adventurer is selected, so the stat updaters can fall back to their
    /// placeholder text.
    /// </summary>
    public RPGCharacterData SelectedAdventurerData
    { get { return (SelectedAdventurerHandler == null) ? null : SelectedAdventurerHandler.RPGCharacterData; } }

    // UI fields
    private GameObject ContainerPanel;

    private GameObject MaterialChoicesPanel;
    private TextMeshProUGUI MaterialTMP;

    private GameObject StyleChoicesPanel;
    private TextMeshProUGUI StyleTMP;

    private TextMeshProUGUI BaseDmgValueTMP;
    private TextMeshProUGUI CritRateLabelTMP;
    private TextMeshProUGUI CritRateValueTMP;
    private TextMeshProUGUI WeightTMP;
    private TooltipTrigger MaterialQualityTooltip;
    private Image MaterialQualityIcon;
    private TextMeshProUGUI MaterialQualityNameTMP;
    private TooltipTrigger StyleQualityTooltip;
    private Image StyleQualityIcon;
    private TextMeshProUGUI StyleQualityNameTMP;
    private TextMeshProUGUI TotalDmgValueTMP;

    private GameObject AdventurerChoicesPanel;
    private TooltipTrigger AdvNameTooltip;
    private TextMeshProUGUI AdvNameTMP;
    private TextMeshProUGUI AdvHPValueTMP;
    private TextMeshProUGUI AdvSTRValueTMP;
    private TextMeshProUGUI AdvDEXValueTMP;
    private TooltipTrigger AdvTalentTooltip;
    private Image AdvTalentIcon;
    private TextMeshProUGUI AdvTalentNameTMP;
    private TooltipTrigger CraftButtonTooltip;

    private bool IsInitialized = false;

    // FUNCTIONS

    public void Start()
    {
        // The first child must be the container panel, because every Find path below is resolved
        // from it. It is hidden straight away, so the screen appears only through ShowUI.
        ContainerPanel = transform.GetChild(0).gameObject;
        HideUI();
    }

    public void Update()
    {
        // Runs every frame but acts only after initialization; see DebugCheckUnlockKey.
        DebugCheckUnlockKey();
    }

    /// <summary>
    /// Order matters here: the four setups cache widget references and pick up the starting
    /// selections. UpdateFromData comes last because it writes to those widgets.
    /// </summary>
    public void Initialize()
    {
        SetupMaterialsPanel();
        SetupStylesPanel();
        SetupResultsPanel();
        SetupAdventurerPanel();

        UpdateFromData();
    }

    /// <summary>
    /// Reached from a material toggle's listener, which only calls it when the toggle turns on, so
    /// turning one off never clears the selection.
    /// </summary>
    public void SetSelectedMaterialData(WeaponMaterialData newValue)
    {
        SelectedMaterialData = newValue;
        UpdateFromData();
    }

    public void SetSelectedStyleData(WeaponData newValue)
    {
        SelectedStyleData = newValue;
        UpdateFromData();
    }

    /// <summary>
    /// Swaps position and scale between the previous and the new adventurer, so the chosen one
    /// takes the display spot the previous one held. Only the chosen one shows a carried weapon.
    /// The previous handler is read without a null check, so a selection must already exist.
    /// Passing the current handler leaves positions unchanged.
    /// </summary>
    public void SetSelectedAdventurerHandler(RPGCharacterHandler newValue)
    {
        // I'm honestly not sure why it can't change the 'Transform' reference for the sprite's parent when
        // set from the CraftingUI, but it causes issues ONLY with the value the GameManager stores. The corrective
        // function below will resolve that for the GameManager without causing issues for the CraftingUI usage.

        // While in the CraftingUI, I can't seem to assign a new Transform reference without causing issues with the display,
        // so I can't move anything to another adventurer easily. Have to change the properties of the object only then.

        // Apply copy of the current position and scale, then turn off the carried weapon (we only want the selected one visible)
        RPGCharacterHandler oldHandler = SelectedAdventurerHandler;
        Vector3 oldPos = oldHandler.transform.position;
        Vector3 oldScale = oldHandler.transform.localScale;
        oldHandler.transform.position = newValue.transform.position;
        oldHandler.transform.localScale = newValue.transform.localScale;
        oldHandler.SetEnabledCarriedWeaponSprite(false);

        // Apply copy of old position and scale, then turn on the carried weapon
        newValue.transform.position = oldPos;
        newValue.transform.localScale = oldScale;
        SelectedAdventurerHandler = newValue;
        SelectedAdventurerHandler.SetEnabledCarriedWeaponSprite(true);

        // Band-aid to fix a bug with asynchronously setting the value in the GameManager
        GameManager.Instance.ActiveAdventurer = SelectedAdventurerHandler;
        UpdateFromData();
    }

    /// <summary>
    /// Index 0 is read directly, so an empty list throws. The first adventurer becomes the
    /// selection. Before Initialize has chosen a material and a style, the refresh stops at its
    /// guard.
    /// </summary>
    public void SetAdventurers(List<RPGCharacterHandler> newValue)
    {
        SelectedAdventurerHandler = newValue[0];
        AdventurerChoices = newValue;
        UpdateFromData();
    }

    public void ShowUI()
    {
        ContainerPanel.SetActive(true);
        // The flag makes the setup run once, since each run of Initialize adds another listener to
        // every toggle and to the craft button.
        if (!IsInitialized)
        {
            Initialize();
            IsInitialized = true;
        }

        // Refresh the buttons with the latest unlocked options
        foreach (Transform child in MaterialChoicesPanel.transform)
        {
            CraftingMaterialToggle childLogic = child.GetComponent<CraftingMaterialToggle>();
            // Only unlocks. Options that have since been added to the GameManager's lists become
            // usable, and nothing is locked again here.
            if (GameManager.Instance.WeaponMaterials.Contains(childLogic.LinkedObject))
                childLogic.UnlockIfLocked();  
        }

        foreach (Transform child in StyleChoicesPanel.transform)
        {
            CraftingStyleToggle childLogic = child.GetComponent<CraftingStyleToggle>();
            if (GameManager.Instance.WeaponRoster.Contains(childLogic.LinkedObject))
                childLogic.UnlockIfLocked();
        }

        // Reset selected adventurer by turning on the first one
        AdventurerChoicesPanel.transform.GetChild(0).GetComponent<Toggle>().isOn = true;
    }

    public void HideUI()
    {
        ContainerPanel.SetActive(false);
    }

    // Helper functions
    private void SetupMaterialsPanel()
    {
        // Link function to buttons, initialize buttons
        MaterialChoicesPanel = ContainerPanel.transform.Find("SectionsPanel/MaterialAndStylePanel/MaterialSelectPanel/MaterialChoicesPanel").gameObject;
        foreach (Transform child in MaterialChoicesPanel.transform)
        {
            CraftingMaterialToggle matTog = child.GetComponent<CraftingMaterialToggle>();
            matTog.onValueChanged.AddListener(delegate (bool value) { if (value) SetSelectedMaterialData(matTog.LinkedObject); });
            if (!GameManager.Instance.WeaponMaterials.Contains(matTog.LinkedObject))
                matTog.LockIfUnlocked();
            else if (matTog.isOn)
                SelectedMaterialData = matTog.LinkedObject;
        }

        // Store needed UI components for later
        MaterialTMP = MaterialChoicesPanel.transform.parent.Find("MaterialSelectionNameTMP").GetComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// Works like SetupMaterialsPanel, but checks against GameManager.WeaponRoster and sets the
    /// style selection.
    /// </summary>
    private void SetupStylesPanel()
    {
        // Link function to buttons, initialize buttons
        StyleChoicesPanel = ContainerPanel.transform.Find("SectionsPanel/MaterialAndStylePanel/StyleSelectPanel/StyleChoicesPanel").gameObject;
        foreach (Transform child in StyleChoicesPanel.transform)
        {
            CraftingStyleToggle styTog = child.GetComponent<CraftingStyleToggle>();
            styTog.onValueChanged.AddListener(delegate (bool value) { if (value) SetSelectedStyleData(styTog.LinkedObject); });
            if (!GameManager.Instance.WeaponRoster.Contains(styTog.LinkedObject))
                styTog.LockIfUnlocked();
            else if (styTog.isOn)
                SelectedStyleData = styTog.LinkedObject;
        }

        // Store needed UI components for later
        StyleTMP = StyleChoicesPanel.transform.parent.Find("StyleSelectionNameTMP").GetComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// Only caches the stat widgets of the results panel; no listeners are added here.
    /// </summary>
    private void SetupResultsPanel()
    {
        GameObject resultsPanel = ContainerPanel.transform.Find("SectionsPanel/ResultsPanel").gameObject;
        
        // Sword Stats Panel
        BaseDmgValueTMP = resultsPanel.transform.Find("SwordStatsInfoPanel/BaseDmgPanel/ValueTextTMP").GetComponent<TextMeshProUGUI>();
        CritRateLabelTMP = resultsPanel.transform.Find("SwordStatsInfoPanel/CritRatePanel/LabelTextTMP").GetComponent<TextMeshProUGUI>();
        CritRateValueTMP = resultsPanel.transform.Find("SwordStatsInfoPanel/CritRatePanel/ValueTextTMP").GetComponent<TextMeshProUGUI>();
        WeightTMP = resultsPanel.transform.Find("SwordStatsInfoPanel/WeightPanel/ValueTextTMP").GetComponent<TextMeshProUGUI>();
        MaterialQualityTooltip = resultsPanel.transform.Find("SwordStatsInfoPanel/MaterialQualityInfoPanel").GetComponent<TooltipTrigger>();
        MaterialQualityIcon = resultsPanel.transform.Find("SwordStatsInfoPanel/MaterialQualityInfoPanel/IconImage").GetComponent<Image>();
        MaterialQualityNameTMP = resultsPanel.transform.Find("SwordStatsInfoPanel/MaterialQualityInfoPanel/NameTextTMP").GetComponent<TextMeshProUGUI>();
        StyleQualityTooltip = resultsPanel.transform.Find("SwordStatsInfoPanel/StyleQualityInfoPanel").GetComponent<TooltipTrigger>();
        StyleQualityIcon = resultsPanel.transform.Find("SwordStatsInfoPanel/StyleQualityInfoPanel/IconImage").GetComponent<Image>();
        StyleQualityNameTMP = resultsPanel.transform.Find("SwordStatsInfoPanel/StyleQualityInfoPanel/NameTextTMP").GetComponent<TextMeshProUGUI>();
        TotalDmgValueTMP = resultsPanel.transform.Find("SwordStatsInfoPanel/TotalDmgPanel/ValueTextTMP").GetComponent<TextMeshProUGUI>();
    }

    /// <summary>
    /// Links one adventurer to each choice toggle, in child order.
    /// </summary>
    private void SetupAdventurerPanel()
    {
        GameObject advPanel = ContainerPanel.transform.Find("SectionsPanel/AdventurerPanel").gameObject;

        // Don't need to link listeners here to show new Advs- it'll be handled within a general function

        // Pass Adventurer Handlers to toggles and init listener
        AdventurerChoicesPanel = advPanel.transform.Find("AdventurerChoicesPanel").gameObject;

        // Adventurer Name and Info Panel components
        AdvNameTooltip = advPanel.transform.Find("AdventurerNameHeaderPanel").GetComponent<TooltipTrigger>();
        AdvNameTMP = advPanel.transform.Find("AdventurerNameHeaderPanel/AdventurerNameHeaderTextTMP").GetComponent<TextMeshProUGUI>();
        AdvHPValueTMP = advPanel.transform.Find("AdventurerInfoPanel/HPInfoPanel/ValueTextTMP").GetComponent<TextMeshProUGUI>();
        AdvSTRValueTMP = advPanel.transform.Find("AdventurerInfoPanel/StrInfoPanel/ValueTextTMP").GetComponent<TextMeshProUGUI>();
        AdvDEXValueTMP = advPanel.transform.Find("AdventurerInfoPanel/DexInfoPanel/ValueTextTMP").GetComponent<TextMeshProUGUI>();
        AdvTalentTooltip = advPanel.transform.Find("AdventurerInfoPanel/TalentInfoPanel").GetComponent<TooltipTrigger>();
        AdvTalentIcon = advPanel.transform.Find("AdventurerInfoPanel/TalentInfoPanel/IconImage").GetComponent<Image>();
        AdvTalentNameTMP = advPanel.transform.Find("AdventurerInfoPanel/TalentInfoPanel/NameTextTMP").GetComponent<TextMeshProUGUI>();

        // Add listener to choose the selected adventurer and the proper graphic for it
        int index = 0;
        foreach (Transform child in AdventurerChoicesPanel.transform)
        {
            CraftingAdventurerToggle advTog = child.GetComponent<CraftingAdventurerToggle>();
            // index moves up once per child, so AdventurerChoices needs at least as many entries
            // as the panel has children.
            advTog.SetLinkedObject(AdventurerChoices[index++]);
            advTog.onValueChanged.AddListener(delegate (bool value) { if (value) SetSelectedAdventurerHandler(advTog.LinkedObject); });
            // A toggle that starts on sets the selection directly, without the position swap done
            // by SetSelectedAdventurerHandler.
            if (advTog.isOn)
                SelectedAdventurerHandler = advTog.LinkedObject;
        }

        // Craft Button Panel stuff
        Button craftButton = advPanel.transform.Find("CraftButtonPanel/CraftButton").GetComponent<Button>();
        craftButton.onClick.AddListener(OnCraftButtonClicked);
        CraftButtonTooltip = craftButton.GetComponent<TooltipTrigger>();
    }

    /// <summary>
    /// Does nothing while no adventurer is selected. The sound and the tooltip hide are each
    /// skipped when their reference is missing. The hand-off to questing is done by
    /// SmithingHandler.
    /// </summary>
    private void OnCraftButtonClicked()
    {
        if (SelectedAdventurerHandler != null)
        {
            if (CraftButtonClickSound != null)
                AudioManager.Instance.PlayOneShot(CraftButtonClickSound);

            if (CraftButtonTooltip != null)
                CraftButtonTooltip.ForceHideTooltip();

            SmithingHandler.Instance.TransitionToQuesting();
        }
    }

    private void UpdateMaterialName()
    {
        MaterialTMP.text = (SelectedMaterialData == null) ? "(Select one)" : SelectedMaterialData.MaterialName;
    }

    private void UpdateStyleName()
    {
        StyleTMP.text = (SelectedStyleData == null) ? "(Select one)" : SelectedStyleData.WeaponName;
    }

    /// <summary>
    /// Base damage comes from the unmodified style weapon, so the material has no effect on it. For
    /// example, a style of 3 to 7 shows "3-7", and no style shows "0-0".
    /// </summary>
    private void UpdateBaseDmg()
    {
        int minDmg = 0;
        int maxDmg = 0;

        if (SelectedStyleData != null)
        {
            minDmg = SelectedStyleData.Weapon.MinDamage;
            maxDmg = SelectedStyleData.Weapon.MaxDamage;
        }

        BaseDmgValueTMP.text = string.Format("{0}-{1}", minDmg, maxDmg);
    }

    /// <summary>
    /// The chance is stored as a fraction and shown as a percent with at most one decimal, so 0.125
    /// shows "12.5%" and 0.15 shows "15%". The multiplier is shown with no decimals, so 2 gives
    /// "Crit (x2):". With no weapon it shows 0% and x2.
    /// </summary>
    private void UpdateCritRate(Weapon moddedWeapon)
    {
        float critRate = 0f;
        float critDmgMod = 2f;

        if (moddedWeapon != null)
        {
            critRate = moddedWeapon.CriticalStrikeChance * 100f;
            critDmgMod = moddedWeapon.CriticalDamageModifier;
        }

        CritRateLabelTMP.text = "Crit (x" + critDmgMod.ToString("#") + "):";
        CritRateValueTMP.text = critRate.ToString("0.#") + "%";
    }

    /// <summary>
    /// Each threshold is an exclusive upper bound for its band: a weight below WEIGHT_LIGHT is
    /// "Lightest", below WEIGHT_MEDIUM is "Light", and so on. Anything at or above WEIGHT_HEAVIEST
    /// is "Heaviest".
    /// </summary>
    private void UpdateWeight(Weapon moddedWeapon)
    {
        string weightStr = "Unknown";

        if (moddedWeapon != null)
        {
            if (moddedWeapon.Weight < Weapon.WEIGHT_LIGHT)
                weightStr = "Lightest";
            else if (moddedWeapon.Weight < Weapon.WEIGHT_MEDIUM)
                weightStr = "Light";
            else if (moddedWeapon.Weight < Weapon.WEIGHT_HEAVY)
                weightStr = "Medium";
            else if (moddedWeapon.Weight < Weapon.WEIGHT_HEAVIEST)
                weightStr = "Heavy";
            else
                weightStr = "Heaviest";
        }

        WeightTMP.text = weightStr;
    }

    /// <summary>
    /// Shows only the first quality of the material and the first quality of the style. The info
    /// panel for each is hidden when its list is empty. Both selections are used without null
    /// checks, which depends on the guard in UpdateFromData.
    /// </summary>
    private void UpdateQualities()
    {
        // Only one material quality available for now
        List<WeaponQuality> matQs = SelectedMaterialData.GetWeaponMaterialCopy().WeaponQualities;
        string matQName = "";
        string matQDesc = "";
        Sprite matQIcon = null;

        if (0 < matQs.Count)
        {
            matQName = matQs[0].Name;
            matQDesc = matQs[0].Description;
            matQIcon = matQs[0].QualityIcon;
            MaterialQualityIcon.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            MaterialQualityIcon.transform.parent.gameObject.SetActive(false);
        }

        MaterialQualityNameTMP.text = matQName;
        MaterialQualityTooltip.Header = matQName;
        MaterialQualityTooltip.Content = matQDesc;
        MaterialQualityIcon.sprite = matQIcon;

        // Only one style quality available for now
        List<WeaponQuality> styQs = SelectedStyleData.GetWeaponCopy().WeaponQualities;
        string styQName = "";
        string styQDesc = "";
        Sprite styQIcon = null;

        if (0 < styQs.Count)
        {
            styQName = styQs[0].Name;
            styQDesc = styQs[0].Description;
            styQIcon = styQs[0].QualityIcon;
            StyleQualityIcon.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            StyleQualityIcon.transform.parent.gameObject.SetActive(false);
        }

        StyleQualityNameTMP.text = styQName;
        StyleQualityTooltip.Header = styQName;
        StyleQualityTooltip.Content = styQDesc;
        StyleQualityIcon.sprite = styQIcon;
    }

    /// <summary>
    /// The same weight bonus is added to both ends of the range. For example, a 4 to 9 weapon with
    /// a bonus of 2 shows "6-11". The bonus is only applied when adventurer data exists.
    /// </summary>
    private void UpdateTotalDmg(Weapon moddedWeapon)
    {
        string dmgString = "0-0";

        if (moddedWeapon != null)
        {
            int weightBonus = 0;
            int minDamage = moddedWeapon.MinDamage;
            int maxDamage = moddedWeapon.MaxDamage;

            if (SelectedAdventurerData != null)
                weightBonus = moddedWeapon.GetWeightBonusDamage(SelectedAdventurerData.RPGCharacter);
            
            dmgString = string.Format("{0}-{1}", weightBonus + minDamage, weightBonus + maxDamage);
        }

        TotalDmgValueTMP.text = dmgString;
    }

    private void UpdateAdvName()
    {
        string advName = "No Adventurer";

        // The condition fails when the adventurer data is missing, and the name falls back to "No
        // Adventurer".
        if (SelectedAdventurerData)
        {
            advName = SelectedAdventurerData.RPGCharacter.CharacterName;
        }
        AdvNameTooltip.Header = advName;
        AdvNameTMP.text = advName;
    }

    private void UpdateAdvHP()
    {
        string advHP = "0";

        if (SelectedAdventurerData)
        {
            advHP = SelectedAdventurerData.RPGCharacter.MaxHP.ToString();
        }
        AdvHPValueTMP.text = advHP;
    }

    private void UpdateAdvSTR()
    {
        string advSTR = "0";

        if (SelectedAdventurerData)
        {
            advSTR = SelectedAdventurerData.RPGCharacter.Strength.ToString();
        }
        AdvSTRValueTMP.text = advSTR;
    }

    private void UpdateAdvDEX()
    {
        string advDEX = "0";

        if (SelectedAdventurerData)
        {
            advDEX = SelectedAdventurerData.RPGCharacter.Dexterity.ToString();
        }
        AdvDEXValueTMP.text = advDEX;
    }

    /// <summary>
    /// Only the first entry of TalentData is shown, so an adventurer with data must have at least
    /// one talent. With no adventurer, the tooltip, label and icon are cleared.
    /// </summary>
    private void UpdateTalent()
    {
        string talentName = "";
        string talentDesc = "";
        Sprite talentIcon = null;

        if (SelectedAdventurerData)
        {
            talentName = SelectedAdventurerData.RPGCharacter.TalentData[0].GetTalent().Name;
            talentDesc = SelectedAdventurerData.RPGCharacter.TalentData[0].GetTalent().GetDescription();
            talentIcon = SelectedAdventurerData.RPGCharacter.TalentData[0].GetTalent().TalentIcon;
        }
        AdvTalentTooltip.Header = talentName;
        AdvTalentTooltip.Content = talentDesc;
        AdvTalentNameTMP.text = talentName;
        AdvTalentIcon.sprite = talentIcon;
    }

    /// <summary>
    /// Spaces are removed from both names to build the resource path. For example, style "Long
    /// Sword" with material "Iron" loads "Sprites/Weapons/InHand_Weapon_LongSword_Iron". If no
    /// sprite is found there, Resources.Load gives null and the carried sprite is cleared.
    /// </summary>
    private void UpdateCarriedWeaponSprite()
    {
        Sprite weaponSprite = null;

        if (SelectedStyleData != null && SelectedMaterialData)
        {
            string materialStr = SelectedMaterialData.MaterialName.Replace(" ", ""); // Needed since Wyrmsong Steel has a space
            string styleStr = SelectedStyleData.WeaponName.Replace(" ", "");

            // Weapon sprites are loaded from a resources folder
            weaponSprite = Resources.Load<Sprite>("Sprites/Weapons/InHand_Weapon_" + styleStr + "_" + materialStr);
        }
        
        SelectedAdventurerHandler.SetCarriedWeaponSprite(weaponSprite);
    }

    /// <summary>
    /// Called on every refresh. Each call builds a fresh weapon from a copy of the style with the
    /// selected material, and gives the handler a new Weapon made from that copy.
    /// </summary>
    private void SetWeaponOnAdventurer()
    {
        if (SelectedAdventurerHandler == null)
            return;

        // Create a modded weapon with the selected components so other parts of the UI can look at it
        Weapon moddedWeapon = SelectedStyleData.GetWeaponCopy();
        moddedWeapon.WeaponMaterialData = SelectedMaterialData;
        SelectedAdventurerHandler.WeaponHandler.Weapon = new Weapon(moddedWeapon);

        // Put it into a WeaponData instance so that it can pass into the GameManager later on
        SelectedAdventurerHandler.WeaponHandler.WeaponData = ScriptableObject.CreateInstance<WeaponData>();
        SelectedAdventurerHandler.WeaponHandler.WeaponData.Weapon = SelectedAdventurerHandler.WeaponHandler.Weapon;

        // Set the handler's reference to the weapon for logic to access (mostly applicable to the perks)
        SelectedAdventurerHandler.WeaponHandler.Weapon.ActivateQualityEffects(TriggerType.OnCraft, SelectedAdventurerHandler.RPGCharacter, SelectedAdventurerHandler.WeaponHandler.Weapon);

        UpdateCarriedWeaponSprite();
    }

    /// <summary>
    /// Pushes each of the first AdventurerCount adventurers into its toggle, then copies the
    /// toggle's CharacterSprite onto that adventurer's SpriteRenderer.
    /// </summary>
    private void UpdateAdventurersInShop()
    {
        for (int n = 0; n < AdventurerCount; n++)
        {
            // Each of the towggles handles both its sprite and stored handler reference, so just pass in everything.
            CraftingAdventurerToggle advTog = AdventurerChoicesPanel.transform.GetChild(n).GetComponent<CraftingAdventurerToggle>();
            advTog.SetLinkedObject(AdventurerChoices[n]);
            AdventurerChoices[n].SpriteRenderer.sprite = advTog.CharacterSprite;
        }
    }

    /// <summary>
    /// Stops with a warning until adventurers, a material and a style are all set.
    /// </summary>
    private void UpdateFromData()
    {
        if (AdventurerChoices == null || SelectedMaterialData == null || SelectedStyleData == null)
        {
            Debug.LogWarning("UpdateFromData: missing adventurer, material, or style");
            return;
        }

        UpdateAdventurersInShop();
        // Must come before the stat updates, because they read the weapon this step assigns to
        // SelectedAdventurerHandler.WeaponHandler.
        SetWeaponOnAdventurer();

        UpdateMaterialName();
        UpdateStyleName();

        UpdateBaseDmg();
        UpdateCritRate(SelectedAdventurerHandler.WeaponHandler.Weapon);
        UpdateWeight(SelectedAdventurerHandler.WeaponHandler.Weapon);
        UpdateQualities();
        UpdateTotalDmg(SelectedAdventurerHandler.WeaponHandler.Weapon);

        UpdateAdvName();
        UpdateAdvHP();
        UpdateAdvSTR();
        UpdateAdvDEX();
        UpdateTalent();
    }

    private void DebugCheckUnlockKey()
    {
        // Holding Ctrl and pressing U adds every material and style shown in the panels to the
        // GameManager's unlocked lists and unlocks their toggles. It does nothing until Initialize
        // has found the panels.
        if (IsInitialized && (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl)))
        {
            // GetKeyDown is true only on the frame the key goes down, so holding U unlocks just
            // once.
            if (Input.GetKeyDown(KeyCode.U))
            {
                // Iterate over all the possible materials
                foreach (Transform child in MaterialChoicesPanel.transform)
                {
                    CraftingMaterialToggle childLogic = child.GetComponent<CraftingMaterialToggle>();
                    // Options already unlocked are skipped, so the GameManager's lists never get
                    // duplicate entries from this key.
                    if (!GameManager.Instance.WeaponMaterials.Contains(childLogic.LinkedObject))
                    {
                        GameManager.Instance.WeaponMaterials.Add(childLogic.LinkedObject);
                        childLogic.UnlockIfLocked();
                    }
                }

                // Iterate over all the possible weapons
                foreach (Transform child in StyleChoicesPanel.transform)
                {
                    CraftingStyleToggle childLogic = child.GetComponent<CraftingStyleToggle>();
                    if (!GameManager.Instance.WeaponRoster.Contains(childLogic.LinkedObject))
                    {
                        GameManager.Instance.WeaponRoster.Add(childLogic.LinkedObject);
                        childLogic.UnlockIfLocked();
                    }
                }
            }
        }
    }
}
