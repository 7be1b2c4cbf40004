// スキルリストクラス
internal class SkillList
{
    /// <summary>
    /// Damage values are computed from Battle.mPlayer.mAtk once, when the class is first used. The
    /// player must exist by then, and later changes to mAtk are not reflected.
    /// </summary>
    public static Skill[] SkillNumberList = new Skill[]{
        new Skill("グーパンチ", Battle.mPlayer.mAtk * 1.5f, 7, false),     // スキル0
        new Skill("チョーキック", Battle.mPlayer.mAtk * 2, 15, false),      // スキル1
        new Skill("回し蹴り", Battle.mPlayer.mAtk * 3, 25, true),           // スキル2
        new Skill("必殺 オールシャキン", Battle.mPlayer.mAtk * 15, 50, true),       // スキル3
        new Skill("超必殺 ジャキンジャキン", Battle.mPlayer.mAtk * 35, 100, false),    // スキル4
    };
}
