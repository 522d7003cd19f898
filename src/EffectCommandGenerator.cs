/// <summary>
/// Builds the factual effect commands of the form Name(arg,arg,...) that talents and weapon
/// qualities return; BattleHandler.AttackVisual reads them back. A text argument is always the last
/// one and runs to the closing parenthesis, so banner texts may hold line breaks and commas.
/// </summary>
public static class EffectCommandGenerator
{
    /// <summary>A banner over the combatant whose effect fired.</summary>
    public static string Banner(string _text)
    {
        return "Banner(" + _text + ")";
    }

    /// <summary>A banner over the other combatant.</summary>
    public static string BannerOther(string _text)
    {
        return "BannerOther(" + _text + ")";
    }

    /// <summary>The hit banner over the combatant that was hit.</summary>
    public static string HitBanner(int _damage, bool _critical, bool _byHero)
    {
        return string.Format("HitBanner({0},{1},{2})", _damage, _critical, _byHero);
    }

    public static string BloodSacBanner(int _hpLost)
    {
        return "BloodSacBanner(" + _hpLost + ")";
    }

    public static string FirstAidBanner(int _amountHealed)
    {
        return "FirstAidBanner(" + _amountHealed + ")";
    }

    public static string Damage(int _amount)
    {
        return "Damage(" + _amount + ")";
    }

    public static string Heal(int _amount)
    {
        return "Heal(" + _amount + ")";
    }
}
