/*
 * Plays a one-time opening effect for a reward chest: swaps in the open sprite, plays a sound at
 * the main camera, bounces the chest up to FinalScale and fades the child label in and back out.
 * IsOpened is the only state it keeps.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ChestUI : MonoBehaviour
{
    [Header("Chest UI Config (Read-Only)")]
    public Sprite OpenSprite;
    public float FinalScale = 1.5f;
    public AudioClip MilestoneRewardSound;

    public bool IsOpened;

    public void OpenChest() {
        // Returning early stops a second call from replaying the sound and tweens on a chest that
        // is already open.
        if (IsOpened)
        return;

        IsOpened = true;
        GetComponent<Image>().sprite = OpenSprite;
        AudioSource.PlayClipAtPoint(MilestoneRewardSound, Camera.main.transform.position);
        LeanTween.scale(gameObject, Vector3.one * FinalScale, 1f).setEase(LeanTweenType.easeInBounce);

        TextMeshProUGUI checkpointTMP = GetComponentInChildren<TextMeshProUGUI>();
        // The label fades and grows in over one second; when that ends, a second tween waits two
        // seconds and then shrinks and fades it out over half a second.
        LeanTween.value(0,1,1).setOnUpdate(
            value => {
                checkpointTMP.color = new Color(1,1,1,value);
                checkpointTMP.transform.localScale = new Vector3(value,value,1);
            }
        ).setEase(LeanTweenType.easeOutQuad).setOnComplete(() => {
            LeanTween.value(1,0,0.5f).setOnUpdate(
                value => {
                    checkpointTMP.color = new Color(1,1,1,value);
                    checkpointTMP.transform.localScale = new Vector3(value,value,1);
                }
            ).setDelay(2f);
        });
    }
}
