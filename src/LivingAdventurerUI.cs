/*
 * Holds the UI references for one living adventurer's entry, set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class LivingAdventurerUI : MonoBehaviour
{
    public Image AdventurerIcon;
    public Image WeaponSprite;
    public TextMeshProUGUI AdventurerName;
}
