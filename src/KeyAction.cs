/*
 * Handles Enter, Up and Down in the battle menu by moving a cursor through three modes held in
 * MessageLog's static flags: command choice, skill choice and enemy choice. Enter in command mode
 * opens a submode or takes an action. Enter in a submode can call damageEnemy, which applies
 * damage through Character.Damage and then ends the player's turn. Targets come from
 * Battle.mMessageLog.enemyidx, the list of living enemy indices that MessageLog.draw rebuilds each
 * frame, so selection indexes that list and not Battle.mEnemy directly.
 */
using System.Collections.Generic;

internal class KeyAction
{
    /// <summary>
    /// The Battle.mEnemy index of the last chosen target; the defend command also reads it.
    /// </summary>
    public static int EnemyArrayNumber = 0;
    /// <summary>
    /// The enemy indices hit by the last group attack, rebuilt on each group attack.
    /// </summary>
    public static List<int> DamageEnemyArrayNumber = new List<int>();

    // プレイヤーの攻撃
    private float mDamage;
    private int mPullMP;
    private void damageEnemy()
    {
        // スキルを使っていないとき
        if (Battle.mMessageLog.mSkillIdx == -1)
        {
            // A plain attack keeps mSkillIdx at -1, so it always hits one enemy; damage comes
            // from mAtk and costs 0 MP.
            mDamage = Battle.mPlayer.mAtk;
            mPullMP = 0;
        }
        // スキルを使ったとき
        else
        {
            // Rate is used directly as the damage value; SkillList computes it from mAtk when the
            // class is first used.
            mDamage = SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].Rate;
            mPullMP = SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].PullMP;
        }

        // mEnemyIdx is a position in the living-enemy list, and this line turns it into a
        // Battle.mEnemy index.
        EnemyArrayNumber = Battle.mMessageLog.enemyidx[Battle.mMessageLog.mEnemyIdx];

        // A plain attack costs 0. EnterAct only lets a skill through when the player's MP covers
        // its PullMP.
        Battle.mPlayer.mMP -= mPullMP;

        // グループ攻撃
        if (Battle.mMessageLog.mSkillIdx != -1 && SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].All)
        {
            // Empties the list from the end, then records and hits every living enemy. The float
            // damage is truncated by the int cast, so 22.5 becomes 22.
            for (int i = DamageEnemyArrayNumber.Count; i > 0; i--)
                DamageEnemyArrayNumber.Remove(DamageEnemyArrayNumber[i - 1]);
            for (int i = 0; i < Battle.mMessageLog.enemyidx.Count; i++)
            {
                DamageEnemyArrayNumber.Add(Battle.mMessageLog.enemyidx[i]);
                // Damage is called while PlayerTurn is still true, which makes Character.Damage
                // take its enemy-hit branch. The turn flag is cleared only afterwards.
                Battle.mEnemy[Battle.mMessageLog.enemyidx[i]].Damage((int)mDamage);
            }
        }
        // 単体攻撃
        else
            Battle.mEnemy[EnemyArrayNumber].Damage((int)mDamage);

        //プレイヤーのターンを終了させて、攻撃判定をする
        Battle.PlayerTurn = false;
        Battle.PlayerAttack = true;

        // タイマー系処理のアニメーション関係のフラグを操作
        TimerProgram.mMarkAnime = false;
        TimerProgram.mEnemyFlashNumber = 0;
        TimerProgram.tm_Check2 = 1;
        TimerProgram.tm_Check4 = -1;

        // 攻撃、スキルを使った時の選択判定を終了させる
        MessageLog.mEnemyChoice = false;
        MessageLog.mSkillChoice = false;
    }

    // エンターキーを押したとき
    public void EnterAct()
    {
        // 敵選択時の操作処理
        if (MessageLog.mEnemyChoice)
        {
            // 通常攻撃
            if (Battle.mMessageLog.mSkillIdx == -1)
            {
                // Both branches do the same thing, because damageEnemy itself reads mSkillIdx to
                // choose plain or skill damage.
                damageEnemy();
            }
            // スキル
            else
            {
                damageEnemy();
            }

            // ウィンドウ系の処理
            MessageLog.mMark_Y = 393;
            // Returns the menu to command mode with the cursor back on the attack row at y 393.
            Battle.mMessageLog.mMark_EnemyChoice_Y = 393;
            MessageLog.mAttack = true;
            MessageLog.mMark_EnemyChoice = "▶";
        }
        // スキル選択時の操作処理
        else if (MessageLog.mSkillChoice)
        {
            // Only the skill at mSkillIdx is acted on, and only if MP covers its cost; otherwise
            // Enter leaves skill choice open. An index equal to the list length is the cancel row,
            // which closes skill choice.
            for (int i = 0; i < SkillList.SkillNumberList.Length; i++)
            {
                // スキル使用して、ターゲットを絞る
                if (Battle.mMessageLog.mSkillIdx == i
                    && Battle.mPlayer.mMP >= SkillList.SkillNumberList[i].PullMP)
                {
                    // The target cursor restarts on the first living enemy.
                    Battle.mMessageLog.mEnemyIdx = 0;

                    // 攻撃対象が全体スキル
                    if (SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].All)
                    {
                        // Group skills need no target and resolve at once.
                        damageEnemy();

                        // ウィンドウ系の処理
                        MessageLog.mSkill = false;
                        MessageLog.mAttack = true;
                        MessageLog.mMark_Y = 393;
                    }
                    // 攻撃対象が単体スキル
                    else
                    {
                        MessageLog.mEnemyChoice = true;
                    }
                }
                // "やめる"
                else if (Battle.mMessageLog.mSkillIdx == SkillList.SkillNumberList.Length)
                {
                    MessageLog.mSkillChoice = false;
                }
            }
            MessageLog.mMark_SkillChoice = "▶";
        }
        // コマンド選択時の操作処理
        // 全ての選択が終わったとき、今の選択時の表示を行う
        else if (!MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
        {
            // 攻撃
            if (MessageLog.mAttack)
            {
                // A plain attack opens enemy choice with mSkillIdx set to -1, which damageEnemy
                // reads as no skill.
                MessageLog.mEnemyChoice = true;

                Battle.mMessageLog.mEnemyIdx = 0;
                Battle.mMessageLog.mSkillIdx = -1;
            }
            // スキル
            else if (MessageLog.mSkill)
            {
                // Skill choice opens on the first skill, with the cursor at y 293.
                Battle.mMessageLog.mMark_SkillChoice_Y = 293;
                MessageLog.mSkillChoice = true;
                Battle.mMessageLog.mSkillIdx = 0;
            }
            // 防御
            else if (MessageLog.mDefense)
            {
                // If the last target has died, EnemyArrayNumber moves to the first living enemy.
                if (Battle.mEnemy[EnemyArrayNumber].mHP == 0)
                {
                    Battle.mMessageLog.mEnemyIdx = 0;
                    EnemyArrayNumber = Battle.mMessageLog.enemyidx[Battle.mMessageLog.mEnemyIdx];
                }

                // ウィンドウ系の処理
                MessageLog.mMark_Y = 393;
                MessageLog.mDefense = false;
                MessageLog.mAttack = true;
                // Sets the player's defending state and resets its hit count to 0.
                // Character.Damage halves the next two hits and then clears the state.
                Battle.mPlayer.mDefense = true;
                Battle.mPlayer.DefenseTurn = 0;

                // タイマー系処理のアニメーション関係のフラグを操作
                TimerProgram.mMarkAnime = false;

                // プレイヤーのターンを飛ばす
                Battle.PlayerTurn = false;
            }
            // 逃げる
            else if (MessageLog.mEscape)
            {
                // Escape ends the battle through mReturnTitle, the same way a win or a loss does.
                Result.Escape = true;
                TimerProgram.mReturnTitle = true;
            }
            MessageLog.mMark = "▶";
        }
    }

    //↑キーを押したとき
    public void UpAct()
    {
        // 敵選択時の操作処理
        if (MessageLog.mEnemyChoice)
        {
            // The index never goes below 0. Each row is 30 px, so index 2 puts the cursor at y
            // 453.
            if (Battle.mMessageLog.mEnemyIdx > 0)
            {
                Battle.mMessageLog.mEnemyIdx--;
                Battle.mMessageLog.mMark_EnemyChoice_Y = Battle.mMessageLog.mEnemyIdx * 30 + 393;
            }
            MessageLog.mMark_EnemyChoice = "▶";
        }
        // スキル選択時の操作処理
        else if (MessageLog.mSkillChoice)
        {
            if (Battle.mMessageLog.mSkillIdx > 0)
            {
                Battle.mMessageLog.mSkillIdx--;
                Battle.mMessageLog.mMark_SkillChoice_Y = Battle.mMessageLog.mSkillIdx * 30 + 293;
            }
            MessageLog.mMark_SkillChoice = "▶";
        }
        // コマンド選択時の操作処理
        else if (!MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
        {
            // スキルを選択中のとき
            if (MessageLog.mSkill)
            {
                MessageLog.mSkill = false;
                MessageLog.mAttack = true;
                // Command rows run attack, skill, defend, escape in 30 px steps; Up on the attack
                // row does nothing.
                MessageLog.mMark_Y -= 30;
            }
            // 防御を選択中のとき
            else if (MessageLog.mDefense)
            {
                MessageLog.mDefense = false;
                MessageLog.mSkill = true;
                MessageLog.mMark_Y -= 30;
            }
            // 逃げるを選択中のとき
            else if (MessageLog.mEscape)
            {
                MessageLog.mEscape = false;
                MessageLog.mDefense = true;
                MessageLog.mMark_Y -= 30;
            }
            MessageLog.mMark = "▶";
        }
    }
    //↓キーを押したとき
    public void DownAct()
    {
        // 敵の選択時の操作処理
        if (MessageLog.mEnemyChoice)
        {
            // The index stops at the last living enemy.
            if (Battle.mMessageLog.mEnemyIdx < Battle.mMessageLog.enemyidx.Count - 1)
            {
                Battle.mMessageLog.mEnemyIdx++;
                Battle.mMessageLog.mMark_EnemyChoice_Y = Battle.mMessageLog.mEnemyIdx * 30 + 393;
            }
            MessageLog.mMark_EnemyChoice = "▶";
        }
        // スキル選択時の操作処理
        else if (MessageLog.mSkillChoice)
        {
            // Down may go one past the last skill to reach the cancel row at index Length.
            if (Battle.mMessageLog.mSkillIdx < SkillList.SkillNumberList.Length)
            {
                Battle.mMessageLog.mSkillIdx++;
                Battle.mMessageLog.mMark_SkillChoice_Y = Battle.mMessageLog.mSkillIdx * 30 + 293;
            }
            MessageLog.mMark_SkillChoice = "▶";
        }
        // コマンド選択時の操作処理
        else if (!MessageLog.mSkillChoice && !MessageLog.mEnemyChoice)
        {
            // 攻撃を選択中のとき
            if (MessageLog.mAttack)
            {
                // Down on escape, the last row, does nothing.
                MessageLog.mAttack = false;
                MessageLog.mSkill = true;
                MessageLog.mMark_Y += 30;
            }
            // スキルを選択中のとき
            else if (MessageLog.mSkill)
            {
                MessageLog.mSkill = false;
                MessageLog.mDefense = true;
                MessageLog.mMark_Y += 30;
            }
            // 防御を選択中のとき
            else if (MessageLog.mDefense)
            {
                MessageLog.mDefense = false;
                MessageLog.mEscape = true;
                MessageLog.mMark_Y += 30;
            }
            MessageLog.mMark = "▶";
        }
    }
}
