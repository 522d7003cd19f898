using UnityEngine;

[CreateAssetMenu(fileName = "WeaponData", menuName = "WeaponData")]
public class WeaponData : ScriptableObject
{
    /// <summary>
    /// Acts as a template; GetWeaponCopy builds a fresh runtime Weapon instead of handing out this
    /// asset's instance.
    /// </summary>
    public Weapon Weapon;

    public string WeaponName { get { return this.Weapon == null ? "" : this.Weapon.WeaponName; } }
    public string WeaponDescription { get { return this.Weapon == null ? "" : this.Weapon.WeaponDescription; } }

    /// <summary>
    /// Returns a copy of the real-time weapon data based on this weapon data
    /// </summary>
    public Weapon GetWeaponCopy()
    {
        // Throws if Weapon is null, unlike the name getters, which return an empty string for that
        // case.
        return new Weapon(this.Weapon);
    }
}
