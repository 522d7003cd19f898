using UnityEngine;

//  Used to pass information between a character's resources & one set of UI_Bar components.
public class UI_RPGCharacter : MonoBehaviour
{
    [Header("Required Components")]
    public UI_Bar HealthBar;

    /// <summary>
    /// _value is a 0..1 fraction; UI_Bar clamps anything outside that range.
    /// </summary>
    public void SetHealthBarValue(float _value)
    {
        HealthBar.UpdateBar(_value);
    }
}
