/*
 * Picks which fifth of a horizontal strip texture a node's RawImage shows, based on three flags.
 * The NodeTexture, IsMilestone, IsBoss and IsCompleted setters each store their value and then
 * recompute the UV rectangle, so the flags can be set in any order and the image follows the
 * latest combination.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleProgressNode : MonoBehaviour
{
    public ChestUI ChestReference;
    
    public Texture2D NodeTexture
    {
        get {
            return _NodeTexture;
        }
        set {
            _NodeTexture = value;
            SetSpriteState();
        }
    }
    private const float UVIncrement = 0.2f;
    private Texture2D _NodeTexture;

    // Milestone variables
    public bool IsMilestone
    {
        get {
            return _IsMilestone;
        }
        set {
            _IsMilestone = value;
            SetSpriteState();
        }
    }
    private bool _IsMilestone;

    public bool IsBoss
    {
        get {
            return _IsBoss;
        }
        set {
            _IsBoss = value;
            SetSpriteState();
        }
    }
    private bool _IsBoss;

    // Completion variables
    public bool IsCompleted
    {
        get {
            return _IsCompleted;
        }
        set {
            _IsCompleted = value;
            SetSpriteState();
        }
    }
    private bool _IsCompleted;    

    /// <summary>
    /// Boss overrides both other flags and ignores completion; otherwise milestone starts at slot 2
    /// and completion adds one slot. Example: milestone and completed gives x = 0.4 + 0.2 = 0.6,
    /// the fourth of five 0.2-wide frames, while boss gives 0.8, the fifth.
    /// </summary>
    private void SetSpriteState() {
        float x;
        if (_IsBoss) {
            x = UVIncrement*4;
        }
        else {
            if (_IsMilestone) {
                x = UVIncrement*2;
            }
            else {
                x = 0;
            }

            if (_IsCompleted) {
                x += UVIncrement;
            }
        }
        GetComponent<RawImage>().uvRect = new Rect(x,0,UVIncrement,1);
        
    }
}
