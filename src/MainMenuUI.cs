using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class MainMenuUI : MonoSingleton<MainMenuUI>
{
    #region Editor Variables

    [Header("Menus")]
    public GameObject MainMenu;
    public GameObject CreditsMenu;

    [Header("Text (Read-Only)")]
    public TextMeshProUGUI[] TitleWords;
    public TextMeshProUGUI[] CreditsWords;



    [Header("Options (Read-Only)")]
    public List<Button> MainMenuButtons = new List<Button>();
    public List<Button> CreditsButtons = new List<Button>();

    [Header("Camera Settings (Read-Only)")]
    public float ElementFadeTime = 1;
    public float ElementFadeDelay = 1;
    public float TitleTextStaggerDelay = 0.3f;
    public float CameraMoveTime = 5;

    #endregion Editor Variables

    #region Unity Hooks

    // Start is called before the first frame update
    public void Start()
    {
        // Reserves room for up to 10000 simultaneous tweens, since every button, button label and
        // title word gets its own tween on each transition.
        LeanTween.init(10000);
        AudioManager.Instance.TransitionMusicSource(AudioManager.BGMTrack.TITLE, 1);

        // Buttons start fully transparent so that TransitionIn can fade them up from clear;
        // without this they would flash visible for the first frame.
        foreach (Button button in MainMenuButtons)
        {
            button.GetComponent<Image>().color = Color.clear;
            button.GetComponentInChildren<TextMeshProUGUI>().color = Color.clear;
        }


        foreach (Button button in CreditsButtons)
        {
            button.GetComponent<Image>().color = Color.clear;
            button.GetComponentInChildren<TextMeshProUGUI>().color = Color.clear;
        }

        //  If we are somehow loading in more than once, destroy every copy but the instance...
        if (FindObjectsOfType<MainMenuUI>().Length > 1)
        {
            foreach (MainMenuUI thisObject in FindObjectsOfType<MainMenuUI>())
            {
                if (thisObject != Instance)
                    Destroy(thisObject.gameObject);
            }
        }
    }

    #endregion Unity Hooks

    #region Call Backs

    /// <summary>
    /// Transition the main menu back in
    /// </summary>
    public void MainMenuTransitionIn()
    {
        MainMenu.SetActive(true);
        TransitionIn(TitleWords, MainMenuButtons);
    }

    /// <summary>
    /// Transition the main menu out, then move the camera to the game
    /// </summary>
    public void MainMenuTransitionOut_ToGame()
    {
        TransitionOut(
            _words: TitleWords,
            _buttons: MainMenuButtons,
            _action: MoveCameraToViewPosition);
    }

    /// <summary>
    /// Moves the camera to the smithing area, then starts the smithing sequence
    /// </summary>
    public void MoveCameraToViewPosition()
    {
        // Menu elements must already be faded out before the pan starts; the main menu is
        // deactivated only once the camera arrives and smithing begins.
        CameraManager.Instance.MoveCamera(
            CameraMoveTime, LeanTweenType.easeInOutSine,
            SmithingHandler.Instance.AreaOverview.position, LeanTweenType.easeInOutSine, SmithingHandler.Instance.AreaOverviewZoom,
            () => 
            {
                SmithingHandler.Instance.BeginSmithingSequence();
                MainMenu.SetActive(false);
            });
    }


    /// <summary>
    /// Fades the title and buttons out, then brings the credits in; the main menu is switched off
    /// only after the fade has finished so that it stays visible while fading.
    /// </summary>
    public void MainMenuTransitionOut_ToCredits()
    {
        TransitionOut(
            _words: TitleWords,
            _buttons: MainMenuButtons,
            _action: () => {
                CreditsMenuTransitionIn();
                MainMenu.SetActive(false);
            });
    }

    #endregion Call Backs



    #region Other

    /// <summary>
    /// Assumes the first child of CreditsMenu carries an Image used as the backing panel; its alpha
    /// goes from 0 to 1 over one second while the words and buttons fade in.
    /// </summary>
    public void CreditsMenuTransitionIn()
    {
        CreditsMenu.SetActive(true);
        GameObject panel = CreditsMenu.transform.GetChild(0).gameObject;

        LeanTween.value(panel, 0, 1, 1)
            .setOnUpdate(
                (float alpha) => {
                    Color color = panel.GetComponent<Image>().color;
                    panel.GetComponent<Image>().color = new Color(color.r, color.g, color.b, alpha);
                }).setEase(LeanTweenType.easeInQuart);


        TransitionIn(CreditsWords, CreditsButtons);
    }

    public void CreditsMenuTransitionOut()
    {
        // Mirrors CreditsMenuTransitionIn: the panel fades to clear alongside the words, and the
        // main menu returns only when the last word's tween completes.
        GameObject panel = CreditsMenu.transform.GetChild(0).gameObject;

        LeanTween.value(panel, 1, 0, 1)
            .setOnUpdate(
                (float alpha) => {
                    Color color = panel.GetComponent<Image>().color;
                    panel.GetComponent<Image>().color = new Color(color.r, color.g, color.b, alpha);
                }).setEase(LeanTweenType.easeInQuart);

        TransitionOut(
        _words: CreditsWords,
        _buttons: CreditsButtons,
        _action: () => {
            MainMenuTransitionIn();
            CreditsMenu.SetActive(false);
        });
    }

    /// <summary>
    /// Used to transition the start screen in at the beginning of the game.
    /// </summary>
    public void TransitionIn(TextMeshProUGUI[] _words, List<Button> _buttons)
    {
        Color fade = new Color(1, 1, 1, 0);
        Color wordFade1 = new Color(_words[0].color.r, _words[0].color.g, _words[0].color.b, 0);
        Color wordFade2 = new Color(_words[0].color.r, _words[0].color.g, _words[0].color.b, 1);

        // Buttons stay locked until their fade finishes, so they can't be clicked while still
        // transparent.
        foreach (Button button in _buttons)
        {
            button.interactable = false;
        }

        //  Animate each button fading in and also letting the mouse be allowed to interact with it
        for (int i = 0; i < _buttons.Count; i++)
        {
            Button currentButton = _buttons[i];
            Image buttonImage = currentButton.GetComponent<Image>();
            TextMeshProUGUI buttonText = currentButton.GetComponentInChildren<TextMeshProUGUI>();

            LeanTween.value(buttonImage.gameObject, fade, Color.white, ElementFadeTime).setOnUpdate(
                    (Color _color) =>
                    {
                        buttonImage.color = _color;
                    }).setEase(LeanTweenType.easeInQuart).setDelay(ElementFadeDelay).setOnComplete(() => { currentButton.interactable = true; });

            LeanTween.value(buttonText.gameObject, wordFade1, wordFade2, ElementFadeTime).setOnUpdate(
                (Color _color) =>
                {
                    buttonText.color = _color;
                }).setEase(LeanTweenType.easeInQuart).setDelay(ElementFadeDelay);
        }

        //  Using the total amount of words, animate them fading in quick succession to the viewer for a nice effect
        for (int i = 0; i < _words.Length; i++)
        {
            TextMeshProUGUI currentWord = _words[i];
            LeanTween.value(currentWord.gameObject, wordFade1, wordFade2, ElementFadeTime).setOnUpdate(
                (Color _color) =>
                {
                    currentWord.color = _color;
                }).setEase(LeanTweenType.easeInQuart).setDelay(i * TitleTextStaggerDelay);
        }
    }

    /// <summary>
    /// Used to transition the start system screen at the end of the game.
    /// </summary>
    public void TransitionOut(TextMeshProUGUI[] _words, List<Button> _buttons, Action _action)
    {
        Color fade = new Color(1, 1, 1, 0);
        Color wordFade1 = new Color(_words[0].color.r, _words[0].color.g, _words[0].color.b, 0);
        Color wordFade2 = new Color(_words[0].color.r, _words[0].color.g, _words[0].color.b, 1);

        // Buttons are locked before any fade begins, so a second click cannot start another
        // transition on top of this one.
        foreach (Button button in _buttons)
        {
            button.interactable = false; //  Disables all of the buttons from being able to be pressed
        }

        //  Animate each button fading out
        for (int i = 0; i < _buttons.Count; i++)
        {
            Button currentButton = _buttons[i];
            Image buttonImage = currentButton.GetComponent<Image>();
            TextMeshProUGUI buttonText = currentButton.GetComponentInChildren<TextMeshProUGUI>();

            LeanTween.value(buttonImage.gameObject, Color.white, fade, ElementFadeTime).setOnUpdate(
                    (Color _color) =>
                    {
                        buttonImage.color = _color;
                    }).setEase(LeanTweenType.easeInQuart);


            LeanTween.value(buttonText.gameObject, wordFade2, wordFade1, ElementFadeTime).setOnUpdate(
                 (Color _color) =>
                 {
                     buttonText.color = _color;
                 }).setEase(LeanTweenType.easeInQuart);
        }

        //  Using the total amount of words, animate them fading out in quick succession, running the action once the last word is gone
        for (int i = _words.Length; i > 0; i--)
        {
            TextMeshProUGUI currentWord = _words[i - 1];
            if (i == _words.Length)
            {
                LeanTween.value(currentWord.gameObject, wordFade2, wordFade1, ElementFadeTime).setDelay((i - 1) * TitleTextStaggerDelay).setOnUpdate(
                (Color _color) =>
                {
                    currentWord.color = _color;
                }).setEase(LeanTweenType.easeInQuart).setOnComplete(_action);
            }

            else
            {
                LeanTween.value(currentWord.gameObject, wordFade2, wordFade1, ElementFadeTime).setDelay((i - 1) * TitleTextStaggerDelay).setOnUpdate(
                (Color _color) =>
                {
                    currentWord.color = _color;
                }).setEase(LeanTweenType.easeInQuart);
            }
        }

    }

    #endregion Other
}
