/*
 * Drives the battle flow from start to end through Play. Each test builds a fresh game and starts
 * a fight, either by walking on map 1 until an encounter or through Play.Fight with fixed rolls.
 * It then feeds keys and timer ticks and checks the static state of Battle, MessageLog, Result,
 * Map and Program. Keys act at once, but enemy turns, flashes and scene changes only move on under
 * Tick, so most key sequences are followed by TickUntil on the next player turn or scene.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class BattleTests
{
    [Fact]
    public void AnEncounterOnMap1FlashesAndOpensABattle()
    {
        Play w = Play.New();
        w.Key(Keys.Space);
        // Forcing map 1 and HP 70 puts the encounter on that map and gives a known HP that the
        // battle must hand to the player.
        Map.MapIdx = 1;
        Map.HP = 70;
        // Steps alternate right and left, at most 1000 keys, until an encounter raises
        // Battle_Flag, so the character walks back and forth without leaving the area.
        for (int i = 0; i < 1000 && !MapTimer.Battle_Flag; i++)
            w.Key(i % 2 == 0 ? Keys.Right : Keys.Left);
        w.Tick();
        // The flash flag must be on for the first tick after the encounter and off again on the
        // second.
        Assert.True(MapTimer.Battle_Flag_Flash);
        w.Tick();
        Assert.False(MapTimer.Battle_Flag_Flash);
        w.TickUntil(() => Program.BattleScene);

        Assert.False(Program.MapScene);
        Assert.InRange(Battle.mEnemy.Length, 1, 3);
        // There is one HP bar per enemy plus the player's, and the draw list grows from the map's
        // 4 entries by two per enemy plus one, e.g. 3 enemies give 4 + 6 + 1 = 11.
        Assert.Equal(Battle.mEnemy.Length + 1, Battle.mHPBar.Length);
        Assert.Equal(4 + 2 * Battle.mEnemy.Length + 1, Battle.mBattleDraw.Count);
        foreach (Character e in Battle.mEnemy)
        {
            Assert.Equal(e.mName == "スライム" ? 0 : 1, e.mResImgNum);
            Assert.Contains(e.mName, new[] { "スライム", "コウモリ" });
            Assert.InRange(e.mLV, 1, 4);
            // Each enemy starts at full HP above 20, with empty MP, a positive MP maximum and a
            // positive attack.
            Assert.True(e.mHP > 20 && e.mHP == e.mMHP && e.mMMP > 0 && e.mMP == 0 && e.mAtk > 0);
        }
        Assert.Equal(70, Battle.mPlayer.mHP);
    }

    [Fact]
    public void AttackHitsTheChosenEnemyWhichFlashesAndStrikesBack()
    {
        Play w = Play.Fight(2);
        Character e = Battle.mEnemy[0];
        SkillList.SkillNumberList[0].All = true;        // 先頭のスキルが全体攻撃でも通常攻撃は 1 体だけ
        // The finally puts the shared static skill entry back even if a key throws, so later tests
        // see it unchanged.
        try { w.Key(Keys.Return, Keys.Return); }
        finally { SkillList.SkillNumberList[0].All = false; }
        // A normal attack takes exactly 20 from the chosen enemy and leaves the second at full HP.
        Assert.Equal(e.mMHP - 20, e.mHP);
        Assert.Equal(Battle.mEnemy[1].mMHP, Battle.mEnemy[1].mHP);
        Assert.False(Battle.PlayerTurn);

        bool flashed = false;
        // TickUntil only succeeds once the enemy has flashed (Image_S at 0) on some tick and the
        // player's turn is back; the |= keeps an earlier flash remembered.
        w.TickUntil(() => (flashed |= e.Image_S == 0) && Battle.PlayerTurn);
        // The expectation counts a single hit of 4 + this enemy's attack against the starting 100.
        Assert.Equal(100 - (4 + e.mAtk), Battle.mPlayer.mHP);
    }

    [Fact]
    public void SkillsCheckMPAndHitOneOrEveryLivingEnemy()
    {
        Play w = Play.Fight(3);
        Battle.mPlayer.mMP = 10;
        w.Key(Keys.Down, Keys.Return, Keys.Down, Keys.Return);      // チョーキックは 15 MP
        Assert.True(MessageLog.mSkillChoice);
        Assert.False(MessageLog.mEnemyChoice);
        // With 10 MP the 15 MP skill is refused: the skill list stays open, no target prompt
        // appears and MP is unchanged.
        Assert.Equal(10, Battle.mPlayer.mMP);

        w.Key(Keys.Down, Keys.Down, Keys.Down, Keys.Down, Keys.Return);   // やめる
        Assert.False(MessageLog.mSkillChoice);

        w.Key(Keys.Return, Keys.Return);                            // グーパンチは敵を選ぶ
        Assert.True(MessageLog.mEnemyChoice);
        w.Key(Keys.Down, Keys.Return);
        // Math.Max keeps the expectation at 0 when the second enemy's maximum HP is under 30.
        Assert.Equal(Math.Max(0, Battle.mEnemy[1].mMHP - 30), Battle.mEnemy[1].mHP);
        // 10 - 3 means this skill costs 7 MP.
        Assert.Equal(3, Battle.mPlayer.mMP);
        w.TickUntil(() => Battle.PlayerTurn);

        // HP is recorded after the enemy turn, so the all-target skill's 60 damage is measured
        // from what each enemy has left.
        int[] hp = Battle.mEnemy.Select(e => e.mHP).ToArray();
        Battle.mPlayer.mMP = 100;
        w.Key(Keys.Down, Keys.Return, Keys.Down, Keys.Down, Keys.Return);   // 回し蹴りは全体に 60
        for (int i = 0; i < hp.Length; i++)
            Assert.Equal(Math.Max(0, hp[i] - 60), Battle.mEnemy[i].mHP);
        // 100 - 75 = 25 MP spent on the all-target skill.
        Assert.Equal(75, Battle.mPlayer.mMP);
    }

    [Fact]
    public void EachDefendHalvesTheNextTwoHits()
    {
        Play w = Play.Fight(2);
        int[] hit = Battle.mEnemy.Select(e => 4 + e.mAtk).ToArray();
        int hp = 100;
        // Three defends in a row each cost only half of the first enemy's hit, in integer
        // division, e.g. a hit of 9 costs 4.
        for (int i = 0; i < 3; i++)
        {
            w.Key(Keys.Down, Keys.Down, Keys.Return);
            w.TickUntil(() => Battle.PlayerTurn);
            Assert.Equal(hp -= hit[0] / 2, Battle.mPlayer.mHP);
        }
        w.Key(Keys.Return, Keys.Return);                            // 3 回目の防御の 2 撃目
        w.TickUntil(() => Battle.PlayerTurn);
        Assert.Equal(hp -= hit[0] / 2, Battle.mPlayer.mHP);

        // With the halved hits used up, an attack on the second enemy is answered by a full hit,
        // sized by the second entry of hit.
        w.Key(Keys.Return, Keys.Down, Keys.Return);
        w.TickUntil(() => Battle.PlayerTurn);
        Assert.Equal(hp - hit[1], Battle.mPlayer.mHP);
    }

    [Fact]
    public void EscapeReturnsToTheMap()
    {
        Play w = Play.Fight(2);
        w.Key(Keys.Down, Keys.Down, Keys.Down, Keys.Return);
        // Escape is set as soon as the key is pressed; ticks then return to the map, clear the
        // flag and cut the draw list back to the map's 4 entries.
        Assert.True(Result.Escape);
        w.TickUntil(() => Program.MapScene);
        Assert.False(Program.BattleScene);
        Assert.False(Result.Escape);
        Assert.Equal(4, Battle.mBattleDraw.Count);
    }

    [Fact]
    public void WinningReturnsToTheMapWithTheBattlesHP()
    {
        Play w = Play.Fight(3);
        w.Key(Keys.Return, Keys.Return);
        w.TickUntil(() => Battle.PlayerTurn);
        int hp = Battle.mPlayer.mHP;
        // After one exchange the player is below 100, so the later check that Map.HP follows the
        // battle HP can tell the two apart.
        Assert.True(hp < 100);

        w.Key(Keys.Down, Keys.Return, Keys.Down, Keys.Down, Keys.Down, Keys.Return);   // 必殺 オールシャキン
        // The win is recorded on the key itself, with every enemy at 0, before any tick.
        Assert.True(Result.Win);
        Assert.All(Battle.mEnemy, e => Assert.Equal(0, e.mHP));
        w.TickUntil(() => Program.MapScene);
        Assert.False(Program.BattleScene);
        Assert.Equal(hp, Map.HP);
        Assert.Equal(hp, Play.Bar());
        Assert.Equal(4, Battle.mBattleDraw.Count);
    }

    [Fact]
    public void LosingReturnsToTheTitleWhereAKeyRestartsAtFullHP()
    {
        // Starting at 1 HP, even a halved hit of at least (4 + 1) / 2 = 2 brings the player to 0.
        Play w = Play.Fight(1, 1);
        w.Key(Keys.Down, Keys.Down, Keys.Return);
        w.TickUntil(() => Result.Lose);
        Assert.Equal(0, Battle.mPlayer.mHP);
        w.TickUntil(() => Program.TitleScene);
        Assert.False(Program.BattleScene);
        Assert.False(Result.Lose);

        // A key on the title puts HP back to 100 in both Map and the status bar.
        w.Key(Keys.Space);
        Assert.Equal(100, Map.HP);
        Assert.Equal(100, Play.Bar());
    }

    [Fact]
    public void AnEnemyFilledWithMPByHitsDeals500Damage()
    {
        Play w = Play.Fight(1);
        // Fresh single-enemy fights are started, up to 300 times, until the enemy is a level 4
        // スライム.
        for (int i = 0; i < 300 && !(Battle.mEnemy[0].mName == "スライム" && Battle.mEnemy[0].mLV == 4); i++)
            w = Play.Fight(1);
        Character e = Battle.mEnemy[0];
        Assert.Equal(4, e.mLV);
        // Attacks go on until the enemy sets mExplosion; the wait for the player's turn is skipped
        // on the hit that sets it.
        while (e.mHP > 0 && !e.mExplosion)
        {
            w.Key(Keys.Return, Keys.Return);                        // 通常攻撃 1 回で MP 15
            if (!e.mExplosion)
                w.TickUntil(() => Battle.PlayerTurn);
        }
        Assert.True(e.mHP > 0 && e.mExplosion);
        // The explosion then takes the player from 100 to 0.
        w.TickUntil(() => Result.Lose);
        Assert.Equal(0, Battle.mPlayer.mHP);
        Assert.True(e.mExplosionImage);
    }
}
