// スキル構造体
internal class Skill
{
    public string Name;     // 名前
    /// <summary>
    /// damageEnemy uses this directly as the damage amount; nothing multiplies it at the time of
    /// use.
    /// </summary>
    public float Rate;      // 倍率
    public int PullMP;      // 消費MP
    public bool All;        // 全体攻撃かどうか
    public Skill(string name, float rate, int pullmp, bool all)
    {
        Name = name;
        Rate = rate;
        PullMP = pullmp;
        All = all;
    }
}
