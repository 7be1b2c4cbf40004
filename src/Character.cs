/*
 * Holds one combatant's stats, screen position and effect flags, and draws its sprite outside the
 * title scene. Damage is the single entry point for hits. It reads the shared Battle.PlayerTurn
 * flag to decide whether the hit lands on an enemy or on the player. After changing HP and MP it
 * sets the win or lose flags and pushes fresh values into the Battle.mHPBar entries, where slot 0
 * is the player and slot i+1 is enemy i.
 */
using System.Drawing;

// キャラクター情報クラス
internal class Character : IDraw
{
    public string mName;            // 名前
    public int mResImgNum;          // 画像の番号
    public int mLV;                 // レベル
    public int mMHP = 100;          // 最大HP
    public int mMMP = 100;          // 最大MP
    public int mHP;                 // HP
    public int mMP;                 // MP
    public int mAtk;                // 攻撃力
    public int State = 0;           // ステータス変化状態
    public int X;                   // 描画される位置
    public int Y;
    public int off_X;               // 描画サイズ
    public int off_Y;
    public int DefenseTurn = 0;     // ダメージを減らすターン
    public bool mDefense = false;   // 防御状態であるかどうか

    public bool mExplosion = false;         // 最後に回し蹴りをしたかどうか
    public bool mExplosionImage = false;    // 回し蹴りエフェクトの表示状態
    public int Image_S = 1;                 // Image表示許可
    public Character(string name, int imgnum, int lv, int mhp, int mmp, int matk, int x, int y, int off_x, int off_y, bool enemy)
    {
        mName = name;
        mResImgNum = imgnum;
        mLV = lv;
        // Chained assignment starts the character at full HP and MP, using the same argument for
        // the current and the maximum value.
        mHP = mMHP = mhp;
        mMP = mMMP = mmp;
        mAtk = matk;
        X = x;
        Y = y;
        off_X = off_x;
        off_Y = off_y;
        // Enemies start with empty MP; it fills as they are hit, and a full bar sets mExplosion.
        if (enemy)
            mMP = 0;
    }

    // ダメージ処理
    public void Damage(int _damage)
    {
        // プレイヤーのターンのとき
        if (Battle.PlayerTurn)
        {
            mHP -= _damage; // 攻撃力でHPを減らす

            // プレイヤーが敵を倒したとき
            if (mHP <= 0)
            {
                // HP is clamped at 0. The win check only counts enemies above 0 HP, so one defeat
                // among several enemies does not end the battle.
                mHP = 0;

                // 敵全体の生存判定をとる
                // 敵全滅で勝利
                bool E_AllDie = true;
                for (int i = 0; i < Battle.mEnemy.Length; i++)
                {
                    if (Battle.mEnemy[i].mHP > 0)
                        E_AllDie = false;
                }
                // true = 敵全滅
                if (E_AllDie)
                {
                    Result.Win = true;
                    TimerProgram.mReturnTitle = true;
                }
            }

            // 攻撃をいれたとき、MPを回復（最大MPを超えないようにする）
            if (mMP < mMMP)
            {
                // Example: with mMMP 100 and mMP 90, the sum is 105, which is clamped to 100.
                mMP += 15;
                if (mMP > mMMP)
                    mMP = mMMP;
            }

            // HPバーの更新
            // プレイヤー側
            Battle.mHPBar[0].BarHPupdate(Battle.mPlayer.mHP, Battle.mPlayer.mMP);
            // 敵側
            for (int i = 0; i < Battle.mEnemy.Length; i++)
            {
                Battle.mHPBar[i+1].BarHPupdate(Battle.mEnemy[i].mHP, Battle.mEnemy[i].mMP);

                // An enemy whose MP is full gets mExplosion set and its MP reset to 0. Its bar was
                // updated just before the reset, so the bar shows full MP until the next update.
                if (Battle.mEnemy[i].mMP == Battle.mEnemy[i].mMMP)
                {
                    Battle.mEnemy[i].mExplosion = true;
                    Battle.mEnemy[i].mMP = 0;
                }
            }

        }
        else    // コマンド選択時であること（エネミーのターン）
        {
            if (!mDefense)
                mHP -= _damage;
            else
            {
                // Defending halves the damage with integer division, so 15 becomes 7 and 1 becomes
                // 0.
                mHP -= _damage / 2;
                DefenseTurn++;
                // Defense ends after the second hit taken while defending; the defend command
                // sets DefenseTurn back to 0.
                if (DefenseTurn == 2)
                    mDefense = false;
            }

            if (Battle.mPlayer.mHP <= 0)
            {
                Battle.mPlayer.mHP = 0;
                Result.Lose = true;
                TimerProgram.mReturnTitle = true;
            }

            // プレイヤーが攻撃を喰らったとき、MPを回復
            if (Battle.mPlayer.mMP < Battle.mPlayer.mMMP && _damage != 0)
            {
                // A hit of zero damage gives no MP; any other hit adds 5, capped at the maximum.
                Battle.mPlayer.mMP += 5;
                if (Battle.mPlayer.mMP > Battle.mPlayer.mMMP)
                    Battle.mPlayer.mMP = Battle.mPlayer.mMMP;
            }

            // キャラクター点滅カウンター初期化
            TimerProgram.mPlayerFlashNumber = 0;
            TimerProgram.tm_Check5 = -1;

            // HPバーの更新
            Battle.mHPBar[0].BarHPupdate(Battle.mPlayer.mHP, Battle.mPlayer.mMP);
            // In this branch only enemy 0's bar is refreshed.
            Battle.mHPBar[1].BarHPupdate(Battle.mEnemy[0].mHP, Battle.mEnemy[0].mMP);
        }
    }
    public void draw(Graphics g)
    {
        if (!Program.TitleScene)
        {
            // Image_S scales the drawn size: 1 gives the normal off_X by off_Y size and 0 gives a
            // zero-size sprite.
            g.DrawImage(Resource.CharaBM[mResImgNum], X, Y, off_X * Image_S, off_Y * Image_S);

            if (mExplosionImage)
                g.DrawImage(Resource.bm[1],X - 500, Y - 200, 800, 700);
        }
    }
}
