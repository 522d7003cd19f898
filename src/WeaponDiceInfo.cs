/*
 * Fills a weapon info panel with the name, the expected value of the die and one instantiated
 * entry per face value. One overload reads a live WeaponDice's rolls, the other a WeaponDiceData
 * asset, and both return early on null. Start shows the blueprint.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WeaponDiceInfo : MonoBehaviour
{
    [Header("Debugging")]
    public WeaponDice WeaponInstance;
    public WeaponDiceData WeaponBlueprint;
    
    [Header("")]
    public TextMeshProUGUI WeaponNameTMP;
    public Image WeaponIcon;
    public GameObject RollInfoPrefab;
    public Transform RollInfosContainer;
    public TextMeshProUGUI ExpectedValue;

    public void Start()
    {
        UpdateDisplay(WeaponBlueprint);
    }

    public void UpdateDisplay(WeaponDice _weaponInstance)
    {
        if ( _weaponInstance == null ) return;

        WeaponNameTMP.text = _weaponInstance.Data.name;
        // "0.##" keeps at most two decimals and drops trailing zeros: 2.75 shows as 2.75, 3.5 as
        // 3.5 and 4 as 4.
        ExpectedValue.text = _weaponInstance.Data.DieData.GetExpectedValue().ToString("0.##");
        foreach (WeaponRoll _roll in _weaponInstance.WeaponRolls)
        {
            // Each call adds entries to the container without removing those from earlier calls.
            GameObject go = Instantiate(RollInfoPrefab, RollInfosContainer);
            TextMeshProUGUI tmp = go.GetComponentInChildren<TextMeshProUGUI>();
            tmp.text = _roll.ValueString;
        }
        
    }

    public void UpdateDisplay( WeaponDiceData _weaponBlueprint)
    {
        if ( _weaponBlueprint == null ) return;

        WeaponNameTMP.text = _weaponBlueprint.name;
        ExpectedValue.text = _weaponBlueprint.DieData.GetExpectedValue().ToString("0.##");
        foreach (RollValue _roll in _weaponBlueprint.DieData.PossibleRolls)
        {
            GameObject go = Instantiate(RollInfoPrefab, RollInfosContainer);
            TextMeshProUGUI tmp = go.GetComponentInChildren<TextMeshProUGUI>();
            tmp.text = _roll.Value.ToString();
            
        }
    }
}
