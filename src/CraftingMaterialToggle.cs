/*
 * A crafting toggle linked to material data. Its tooltip shows the material's name and
 * description, or empty strings when nothing is linked, and the locked tooltip tells the player to
 * play more.
 */
using UnityEngine;

public class CraftingMaterialToggle : CraftingToggle<WeaponMaterialData>
{
    protected override string GetDisabledTooltipContent()
    {
        return "Play more to discover this material!";
    }

    public override string GetTooltipHeader()
    {
        if (LinkedObject != null) {
            return LinkedObject.MaterialName;
        }
        else {
            return "";
        }
    }

    public override string GetTooltipContent()
    {
        if (LinkedObject != null) {
            return LinkedObject.MaterialDescription;
        }
        else {
            return "";
        }
    }
}
