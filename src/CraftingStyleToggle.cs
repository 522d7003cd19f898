/*
 * A crafting toggle linked to weapon data. Its tooltip shows the weapon name and description, or
 * empty strings when nothing is linked, and the locked tooltip hints that more play reveals the
 * style.
 */
using UnityEngine;

public class CraftingStyleToggle : CraftingToggle<WeaponData>
{
    protected override string GetDisabledTooltipContent()
    {
        return "Play more to discover this style!";
    }

    public override string GetTooltipHeader()
    {
        if (LinkedObject != null) {
            return LinkedObject.WeaponName;
        }
        else {
            return "";
        }
    }

    public override string GetTooltipContent()
    {
        if (LinkedObject != null) {
            return LinkedObject.WeaponDescription;
        }
        else {
            return "";
        }
    }
}
