/*
 * Holds the UI references for one dead adventurer's entry, set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class DeadAdventurerUI : MonoBehaviour
{
    public Image WeaponIcon;
    public TextMeshProUGUI AdventurerName;
    public TextMeshProUGUI KillerName;
}
