/*
 * A crafting toggle linked to a character handler. Its tooltip shows the character's name and
 * flavor text, with fixed fallback text when no handler is linked.
 */
using UnityEngine;

public class CraftingAdventurerToggle : CraftingToggle<RPGCharacterHandler>
{
    [Header("Adventurer-specific Config")]
    public Sprite CharacterSprite;

    protected override string GetDisabledTooltipContent()
    {
        return "";
    }

    public override string GetTooltipHeader()
    {
        if (LinkedObject != null) {
            return LinkedObject.RPGCharacter.CharacterName;
        }
        else {
            return "Nameless One";
        }
    }

    public override string GetTooltipContent()
    {
        string output = "One of the adventurers in your smithy today";
        if (LinkedObject != null) {
            // An empty flavor text falls back to the generic line instead of showing a blank
            // tooltip.
            if (LinkedObject.RPGCharacter.FlavorText != "") {
                return LinkedObject.RPGCharacter.FlavorText;
            }
            return output;
        }
        else {
            return output;
        }
    }

    /// <summary>
    /// The base class fills the tooltip only in Awake and on lock or unlock, so relinking has to
    /// refresh the header and content here.
    /// </summary>
    public void SetLinkedObject(RPGCharacterHandler newValue) {
        LinkedObject = newValue;
        TooltipTriggerComponent.Header = GetTooltipHeader();
        TooltipTriggerComponent.Content = GetTooltipContent();
    }
}
