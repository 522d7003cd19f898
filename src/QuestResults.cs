/*
 * Builds the end-of-quest results strip: one card per fallen adventurer, then a spacer, a card for
 * the active adventurer and a swordsmith card. The container's HorizontalLayoutGroup lays these
 * out left to right in creation order. The strip is then slid by animating the group's left
 * padding, after which the shortcut text appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class QuestResults : MonoBehaviour
{
    public GameObject DefeatedAdventurerUIPrefab;
    public GameObject SwordsmithUIPrefab;
    public GameObject LivingAdventurerPrefab;
    public GameObject SpacerPrefab;
    public GameObject ShortcutText;

    public AudioClip UnlockSound;
    public Transform ResultsContainer;

    public int ScreenWidth = 1080;
    public int ElementWidth = 100;
    public int SpacerWidth = 600;
    public int Spacing = 150;
    public int SmallImgWidth = 50;

    public List<DeadAdventurerData> DeadAdventurerData = new List<DeadAdventurerData>();
    public LivingAdventurerUI LivingAdventurerData;

    public int StartPadding = 200;
    public float TimePerAdventurer = 1f;


    public void GenerateQuestResults()
    {
        foreach (DeadAdventurerData data in DeadAdventurerData)
        {
            AddDeadAdventurer(data);
        }

        Instantiate(SpacerPrefab, ResultsContainer);
        LivingAdventurerUI roundData = Instantiate(LivingAdventurerPrefab, ResultsContainer).GetComponent<LivingAdventurerUI>();

        roundData.AdventurerName.text = GameManager.Instance.ActiveAdventurer.RPGCharacter.CharacterName;

        // The icon is chosen by the last underscore-separated part of the adventurer's sprite
        // name, so a sprite named A_B_C loads the UI icon path ending in _C.
        string[] tmpSplit = GameManager.Instance.ActiveAdventurer.SpriteRenderer.sprite.name.Split('_');
        string race = tmpSplit[tmpSplit.Length - 1];
        Sprite icon = Resources.Load<Sprite>("Sprites/UI/Sprite_Character_Hero_UI_18x18_" + race);
        roundData.AdventurerIcon.sprite = icon;

        roundData.WeaponSprite.sprite = GameManager.Instance.ActiveAdventurer.WeaponHolder.sprite;

        string sName = roundData.WeaponSprite.sprite.name;
        // The pivot is picked by the first weapon keyword found in the sprite name, checked in
        // this order; a name matching none keeps the pivot at (0, 0).
        Vector2 desiredPivot = new Vector2();
        if (sName.Contains("Dagger") || sName.Contains("Cleaver") || sName.Contains("Claymore")) {
            desiredPivot = new Vector2(.5f, .18f); }
        else if (sName.Contains("Longsword") || sName.Contains("Katana")) {
            desiredPivot = new Vector2(.5f, .23f); }
        else if (sName.Contains("Hook")) {
            desiredPivot = new Vector2(.5f, .27f); }
        else if (sName.Contains("Rapier")) {
            desiredPivot = new Vector2(.5f, .275f); }
        else if (sName.Contains("Scimitar")){
            desiredPivot = new Vector2(.5f, .24f); }
        roundData.WeaponSprite.rectTransform.pivot = desiredPivot;

        Instantiate(SwordsmithUIPrefab, ResultsContainer);

        StartCoroutine(MoveQuestResultsCR());
    }

    public void AddDeadAdventurer(DeadAdventurerData _dad)
    {
        DeadAdventurerUI deadAdventurer = Instantiate(DefeatedAdventurerUIPrefab, ResultsContainer).GetComponent<DeadAdventurerUI>();
        deadAdventurer.WeaponIcon.sprite = _dad.WeaponIcon;
        // Dagger icons are moved to a fixed lower offset, while other icons keep the prefab's
        // position.
        if (_dad.WeaponIcon.name.Contains("Dagger"))
        {
            deadAdventurer.WeaponIcon.rectTransform.anchoredPosition = new Vector3( 0, -31f);
        }
        deadAdventurer.AdventurerName.text = _dad.AdventurerName;
        deadAdventurer.KillerName.text = _dad.KillerName;
    }

    IEnumerator MoveQuestResultsCR()
    {
        float elapsedTime = 0f;
        // Slide time grows with the card count: 3 fallen adventurers at 1 s each give 1 * (3 + 2)
        // = 5 s.
        float slideTime = TimePerAdventurer * (DeadAdventurerData.Count + 2);

        HorizontalLayoutGroup HLG = ResultsContainer.GetComponent<HorizontalLayoutGroup>();
        // With the default widths and 3 fallen adventurers this gives 540 - 2*250 - 100 - 375 -
        // 600 - 50 = -1085. The negative left padding moves the strip left.
        int endPadding = (int)(ScreenWidth * .5f - (DeadAdventurerData.Count - 1) * (ElementWidth + Spacing) - ElementWidth - 2.5 * Spacing - SpacerWidth - SmallImgWidth);

        while (elapsedTime < slideTime)
        {
            // The left padding is lerped from StartPadding toward endPadding and truncated to int
            // each frame.
            RectOffset newPadding = new RectOffset((int)Mathf.Lerp(StartPadding, endPadding, elapsedTime / slideTime), 0, 0, 0);
            HLG.padding = newPadding;
            elapsedTime += Time.deltaTime;
            yield return null;
        }

        ShortcutText.SetActive(true);
        AudioManager.Instance.PlayOneShot(UnlockSound);

        // The loop stops before the lerp reaches 1, so the final padding is set exactly here, as a
        // new padding like the loop's so the layout is marked for rebuild.
        HLG.padding = new RectOffset(endPadding, 0, 0, 0);
    }



}
