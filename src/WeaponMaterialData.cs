using UnityEngine;

[CreateAssetMenu(fileName = "WeaponMaterialData", menuName = "WeaponMaterialData")]
public class WeaponMaterialData : ScriptableObject
{
    /// <summary>
    /// The template that GetWeaponMaterialCopy copies from; a null value makes that copy throw.
    /// </summary>
    public WeaponMaterial WeaponMaterial;


    public string MaterialName { get { return this.WeaponMaterial == null ? "" : this.WeaponMaterial.MaterialName; } }
    public string MaterialDescription { get { return this.WeaponMaterial == null ? "" : this.WeaponMaterial.MaterialDescription; } }

    /// <summary>
    /// Returns a copy of the real-time weapon material based on this weapon material data
    /// </summary>
    public WeaponMaterial GetWeaponMaterialCopy()
    {
        // Requires WeaponMaterial to be set; the constructor reads from it directly.
        return new WeaponMaterial(this.WeaponMaterial);
    }
}
