/// <summary>
/// The moments at which talents and weapon qualities fire. Battle runs a turn's triggers in the
/// order they are declared here, so the replay can walk them in this order.
/// </summary>
public enum TriggerType
{
    OnCraft,
    AttackingBattleStart,
    DefendingBattleStart,
    AttackingTurnStart,
    DefendingTurnStart,
    AttackingDmgCalculated,
    DefendingDmgCalculated,
    AttackingCrit,
    DefendingCrit,
    AttackingTurnEnd,
    DefendingTurnEnd,
    AttackingBattleEnd,
    DefendingBattleEnd
}
