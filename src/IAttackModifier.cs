/// <summary>
/// Changes an attack's damage before it is dealt; WeaponDice runs a roll's modifiers in order.
/// </summary>
public interface IAttackModifier
{
    void OnAttackModification(ref float damage, Character attacker, Character target);
}
