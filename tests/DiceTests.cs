/*
 * Drives the dice battle on the example's second scene with Space presses and reads each
 * combatant's first stat as its health. The second test reads the die panel's texts after the
 * scene has run for a moment.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The dice prototype on the example's second scene.</summary>
public class DiceTests
{
    [Fact]
    public void EachSpacePlaysOneSidesTurnWithAFaceOfEachDie()
    {
        new Play(dice: true).Do("wait 0.1");
        BattleHandler_Dice battle = Object.FindObjectOfType<BattleHandler_Dice>();
        float[] before = battle.Enemies.Select(e => e.Stats[0].CurrentValue).ToArray();

        Commands.Run("key Space");

        // Health each enemy lost to the first press, matched by index against the earlier
        // snapshot.
        float[] lost = battle.Enemies.Select((e, i) => before[i] - e.Stats[0].CurrentValue).ToArray();
        int[][] faces = battle.Heroes.Select(h => h.GetComponent<WeaponDice>().Data.DieData.PossibleRolls.Select(r => r.Value).ToArray()).ToArray();
        // The enemies' total loss must equal one face of the first hero's die plus one of the
        // second's. With faces 1 to 6 on both, that allows 2 to 12.
        Assert.Contains(lost.Sum(), from a in faces[0] from b in faces[1] select (float)(a + b));
        // Each enemy's slider shows current over max health, to four decimal places.
        Assert.All(battle.Enemies, e => Assert.Equal(e.Stats[0].CurrentValue / e.Stats[0].MaxValue, e.GetComponentInChildren<Slider>().value, 4));
        // The first press is the heroes' side only, so no hero is hurt yet.
        Assert.All(battle.Heroes, h => Assert.Equal(h.Stats[0].MaxValue, h.Stats[0].CurrentValue));

        // The second press is the other side's turn, so at least one hero has now lost health.
        Commands.Run("key Space");
        Assert.Contains(battle.Heroes, h => h.Stats[0].CurrentValue < h.Stats[0].MaxValue);
    }

    [Fact]
    public void TheDiePanelShowsNameFacesAndExpectedValue()
    {
        new Play(dice: true).Do("wait 0.1");

        Assert.Equal("Sword", Play.Text("WeaponNameTMP"));
        Transform rows = Play.Find("RollInfosContainer").transform;
        Assert.Equal(new[] { "1", "2", "3", "4", "5", "6" }, Enumerable.Range(0, rows.childCount).Select(i => rows.GetChild(i).GetComponentInChildren<TMPro.TextMeshProUGUI>().text));
        // Faces 1 to 6 average 21 / 6 = 3.5.
        Assert.Equal("3.5", Play.Text("ExpectedValue"));
    }
}
