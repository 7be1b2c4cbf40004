/*
 * Draws the battle menu: the command window, the log window listing living enemies, and the skill
 * window or target cursor when those modes are active. The mode and cursor state are mostly static
 * fields that KeyAction writes and this class reads. Each draw also rebuilds enemyidx, the list of
 * Battle.mEnemy indices with HP above 0. KeyAction uses that list to map the target cursor to an
 * enemy.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

// 戦闘時の始めのコマンドクラス
internal class MessageLog : IDraw
{
    // 今の状態が何か
    public static bool mSkillChoice = false;    // スキルを選択中のとき
    /// <summary>
    /// When true, this flag takes priority over skill choice, both in drawing and in KeyAction.
    /// </summary>
    public static bool mEnemyChoice = false;    // 敵の選択中のとき

    // コマンド \ 攻撃 / \ スキル / \ 防御 / \ 逃げる /
    public static bool mAttack = true;          // 攻撃を選択中のとき
    /// <summary>
    /// KeyAction's Up and Down handlers move the true value among mAttack, mSkill, mDefense and
    /// mEscape as the cursor moves.
    /// </summary>
    public static bool mSkill = false;          // スキルを選択中のとき
    public static bool mDefense = false;        // 防御を選択中のとき
    public static bool mEscape = false;         // 逃げるを選択中のとき

    public static int mMark_Y = 393;                    // 選択中のコマンドに表示するマークの高さ(Y)
    /// <summary>
    /// -1 means a plain attack. Values run from 0 up to the skill count, where the count itself is
    /// the cancel row.
    /// </summary>
    public int mSkillIdx = 0;                           // 選択中のスキルの番号
    public int mEnemyIdx = 0;                           // 生存中の敵の中でどの敵を選択中なのか
    /// <summary>
    /// Rebuilt on every draw, so it matches the enemies' HP as of the last frame drawn.
    /// </summary>
    public List<int> enemyidx = new List<int>();        // Battle.mEnemy[]の要素番号を数字で指定

    public int mMark_SkillChoice_Y = 293;               // スキル選択時に表示するマークの高さ(Y)
    public int mMark_EnemyChoice_Y = 393;               // 敵選択時に表示するマークの高さ(Y)
    public static string mMark = "▶";                   // 表示するマーク

    public static string mMark_SkillChoice = "▶";       // スキル選択時に表示するマーク
    public static string mMark_EnemyChoice = "▶";       // 敵選択時に表示するマーク

    // コマンド初期化
    static string[] sCommand = new string[4]
    {
        "　通常攻撃",
        "　スキル",
        "　防御",
        "　逃げる",
    };

    private SolidBrush sb = new SolidBrush(Color.Black);
    private SolidBrush sbWhite = new SolidBrush(Color.White);
    private Pen p = new Pen(Color.White, 4);

    // フォント初期化
    private Font[] f = new Font[2]
    {
        new Font("Yu Gothic UI", 14),
        new Font("Yu Gothic UI", 18),
    };

    public MessageLog()
    {
        p.LineJoin = LineJoin.Round;
    }

    // ウィンドウを描画
    private void drawWindow(Graphics g, int x, int y, int width, int height)
    {
        g.FillRectangle(sb, x, y, width, height);                        // 黒い四角
        // The white border is inset 5 px on each side and drawn with the 4 px round-joined pen.
        g.DrawRectangle(p, x + 5, y + 5, width - 10, height - 10);      // 白い線        
    }

    // ウィンドウを描画　" with " コマンド描画付き
    private void drawWindow(Graphics g, int x, int y, int width, int height, string[] cmd)
    {
        drawWindow(g, x, y, width, height);
        // Commands are stacked 30 px apart, starting 10 px below the window top.
        for (int i = 0; i < cmd.Length; i++)
            g.DrawString(cmd[i], f[1], sbWhite, x + 20, y + 10 + i * 30);
    }


    //描画
    public void draw(Graphics g)
    {
        if (!Program.TitleScene)
        {
            drawWindow(g, 50, 380, 205, 200, sCommand);         // コマンドウィンドウ
            drawWindow(g, 260, 380, 590, 200);                  // 戦闘ログ表示ウィンドウ


            g.DrawString(mMark, f[0], sbWhite, 70, mMark_Y);    // カーソルの操作

            // 生存判定
            // 全ての死亡判定をとる
            for (int i = enemyidx.Count - 1; i >= 0; i--)
                enemyidx.Remove(enemyidx[i]);
            // 生存しているとき
            for (int i = 0; i < Battle.mEnemy.Length; i++)
            {
                // Dead enemies are left out, so list positions shift when one dies: with enemy 0
                // dead, position 0 refers to enemy 1.
                if (Battle.mEnemy[i].mHP > 0)
                    enemyidx.Add(i);
            }


            // 敵の名前とLvを表示
            for (int i = 0; i < enemyidx.Count; i++)
            {
                // Names are listed 30 px apart from y 390, matching the target cursor, which sits
                // at 393 plus 30 per row.
                g.DrawString(Battle.mEnemy[enemyidx[i]].mName, f[1], sbWhite, 320, i * 30 + 390);
                g.DrawString("Lv." + Battle.mEnemy[enemyidx[i]].mLV, f[1], sbWhite, 520, i * 30 + 390);
            }

            /////////////////////////////////////////////////////////////
            // スキル選択時の操作処理

            // スキル選択時に表示する
            if (mSkillChoice && !mEnemyChoice)
            {
                drawWindow(g, 220, 280, 400 - 20, 200);              // スキル選択ウィンドウ

                g.DrawString(mMark_SkillChoice, f[0], sbWhite, 240, mMark_SkillChoice_Y);   // カーソルの操作

                // スキル名表示
                for (int i = 0; i < SkillList.SkillNumberList.Length; i++)
                {
                    // Skill rows use the same 30 px spacing from y 290, and the cancel row follows
                    // the last skill.
                    g.DrawString("　" + SkillList.SkillNumberList[i].Name, f[1], sbWhite, 240 , i * 30 + 290);

                    // スキルのMP消費量 / プレイヤーのMP
                    string d = SkillList.SkillNumberList[i].PullMP.ToString() + "/" + Battle.mPlayer.mMP.ToString();
                    // The cost text is measured so that its right edge ends at x 580 whatever its
                    // width.
                    SizeF s = g.MeasureString(d, f[0]);

                    // X座標を右に固定しなおして描くのでコントロール配置ができる
                    g.DrawString(d, f[0], sbWhite, 580 - s.Width , i * 30 + 295);   // MPコスト表示
                }
                g.DrawString("　やめる", f[1], sbWhite, 240, SkillList.SkillNumberList.Length * 30 + 290);

            }
            /////////////////////////////////////////////////////////////
            // 敵選択時の操作処理

            // 敵選択時に表示する
            if (mEnemyChoice)
            {
                g.DrawString(mMark_EnemyChoice, f[0], sbWhite, 290, mMark_EnemyChoice_Y);   // カーソルの操作
            }
        }
    }


}
