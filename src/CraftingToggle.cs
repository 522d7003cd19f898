/*
 * A generic base for a UI toggle tied to one linked object of type T, which subclasses turn into
 * tooltip text. Awake wires up the Toggle, its group, the new-item banner and the tooltip trigger,
 * so the lock and unlock methods and the onValueChanged and isOn pass-throughs rely on Awake
 * having run. Locking hides the banner and masks the tooltip. Unlocking shows the banner until the
 * player first turns the toggle on.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;

public class CraftingToggle<T> : MonoBehaviour
{
    [Header("Linked Object")]
    public T LinkedObject;

    [Header("Linked Assets")]
    public AudioClip OnValueChangedSound;
    private Toggle ToggleComponent;
    private GameObject BannerNewImage;
    protected TooltipTrigger TooltipTriggerComponent;
    protected String HumanName = "component";

    public virtual string GetTooltipHeader() {
        return "";
    }

    public virtual string GetTooltipContent() {
        return "";
    }

    public Toggle.ToggleEvent onValueChanged {get{ return ToggleComponent.onValueChanged;}}
    public bool isOn {get{ return ToggleComponent.isOn;}}

    private void Awake()
    {
        ToggleComponent = GetComponent<Toggle>();
        // Keeps a group set in the inspector; otherwise it takes the ToggleGroup on the
        // grandparent, so the toggle must sit two levels below that object.
        ToggleComponent.group = ToggleComponent.group ? ToggleComponent.group : transform.parent.parent.GetComponent<ToggleGroup>();
        ToggleComponent.onValueChanged.AddListener(this.OnValueChanged);
        BannerNewImage = transform.Find("BannerNewImage").gameObject;
        TooltipTriggerComponent = GetComponent<TooltipTrigger>();
        // These virtual calls use whatever LinkedObject holds when Awake runs.
        TooltipTriggerComponent.Header = GetTooltipHeader();
        TooltipTriggerComponent.Content = GetTooltipContent();
    }

    private void OnValueChanged(bool isOn) {
        if (isOn) {
            BannerNewImage.SetActive(false);
            if (OnValueChangedSound != null)
                AudioManager.Instance.PlayOneShot(OnValueChangedSound);
        }
    }

    public void UnlockIfLocked()
    {
        // This only acts when the state actually changes, so repeated calls neither show the
        // banner again nor rebuild the tooltip.
        if (!ToggleComponent.interactable) {
            ToggleComponent.interactable = true;
            BannerNewImage.SetActive(true);
            TooltipTriggerComponent.Header = GetTooltipHeader();
            TooltipTriggerComponent.Content = GetTooltipContent();
        }
    }

    protected virtual string GetDisabledTooltipContent() {
        return "Play more to discover this component!";
    }

    public void LockIfUnlocked()
    {
        if (ToggleComponent.interactable) {
            ToggleComponent.interactable = false;
            BannerNewImage.SetActive(false);
            TooltipTriggerComponent.Header = "???";
            TooltipTriggerComponent.Content = GetDisabledTooltipContent();
        }
    }

}
