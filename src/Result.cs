/*
 * Shows the battle outcome text once Win, Lose or Escape is set. Win takes precedence over Lose,
 * and Lose over Escape.
 */
using System.Drawing;

// 戦闘結果を表示するクラス
internal class Result : IDraw
{
    /// <summary>
    /// Character.Damage and KeyAction set these flags; nothing here clears them.
    /// </summary>
    public static bool Win = false;     // 勝利フラグ
    public static bool Lose = false;    // 敗北フラグ
    public static bool Escape = false;  // 逃走フラグ

    private Font[] f = new Font[2]      // フォント
    {
        new Font("Yu Gothic UI", 36),
        new Font("Yu Gothic UI", 64),
    };
    // 描画
    public void draw(Graphics g)
    {
        if (!Program.TitleScene)
        {
            if (Win)
            {
                g.DrawString("Win!", f[1], Resource.sb[0], 350, 200);
                // Each frame that shows a result also clears the mark animation flag and resets
                // the command mark.
                TimerProgram.mMarkAnime = false;
                MessageLog.mMark = "▶";
            }
            else if (Lose)
            {
                g.DrawString("Lose", f[1], Resource.sb[0], 350, 200);
                TimerProgram.mMarkAnime = false;
                MessageLog.mMark = "▶";
            }
            else if (Escape)
            {
                g.DrawString("あなたは逃げました。", f[0], Resource.sb[0], 120, 50);
                TimerProgram.mMarkAnime = false;
                MessageLog.mMark = "▶";
            }
        }
    }
}
