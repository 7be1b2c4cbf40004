/*
 * Draws one combatant's HP and MP bars and numbers. The constructor turns the 120 px bar width
 * into pixels per point. BarHPupdate multiplies the new values by those factors and rebuilds the
 * green and blue rectangles. These lie over the red and gray background rectangles, which keep
 * full width.
 */
using System.Drawing;

// HPバー
class HPBar : IDraw
{
    private Rectangle mHPNumberRect;        // HP表記の枠
    private Rectangle mMHPRect;             // 最大HPの枠
    private Rectangle mMMPRect;             // 最大MPの枠
    private Rectangle mHPRect;              // HPを示す枠
    private Rectangle mMPRect;              // MPを示す枠
    
    /// <summary>
    /// Starts as the full bar width; once the constructor divides it by MHP, it holds pixels per HP
    /// point.
    /// </summary>
    private float mBarHP = 120;         // バーの幅 / 最大HP
    private float mBarMP = 120;         // バーの幅 / 最大MP

    private float BarHP;                // 横幅(x)をHPの値に変化させる値
    private float BarMP;                // 横幅(x)をMPの値に変化させる値

    private int MHP;                    // 最大HP
    private int MMP;                    // 最大MP
    private int HP;                     // 現在のHP
    private int MP;                     // 現在のMP

    private int mX;
    private int mY;

    public int Image_S = 1;             // Image表示許可

    SolidBrush sbRed = new SolidBrush(Color.FromArgb(255, 255,  20,  20));
    SolidBrush sbBlue = new SolidBrush(Color.FromArgb(255,  60,  90, 255));
    SolidBrush sbGray = new SolidBrush(Color.FromArgb(255,  60,  60,  60));
    SolidBrush sbGreen = new SolidBrush(Color.FromArgb(255,  0, 230,   0));
    SolidBrush sbBlack = new SolidBrush(Color.Black);

    Font f10 = new Font("Yu Gothic UI", 10);
    Font f11 = new Font("Yu Gothic UI", 11);
    Font f12 = new Font("Yu Gothic UI", 12);

    // コンストラクタ
    public HPBar(int x, int y, int mhp, int hp, int mmp, int mp)
    {
        HP = hp;
        MP = mp;
        MHP = mhp;
        MMP = mmp;

        mX = x;
        mY = y;

        // Example: MHP 200 gives 0.6 px per point, so HP 150 draws a 90 px green bar. The int cast
        // truncates any fraction.
        mBarHP /= MHP;
        mBarMP /= MMP;

        BarHP = mBarHP * HP;
        BarMP = mBarMP * MP;

        mHPNumberRect = new Rectangle(mX, mY - 23, 120, 30);
        mMHPRect = new Rectangle(mX, mY, 120, 10);
        mMMPRect = new Rectangle(mX, mY + 11, 120, 4);
        mHPRect = new Rectangle(mX, mY, (int)BarHP, 10);
        mMPRect = new Rectangle(mX, mY + 11, (int)BarMP, 4);

    }
    // HPバーの更新
    public void BarHPupdate(int hp, int mp)
    {
        // Only the current values change; the maximums and scale factors stay as the constructor
        // set them.
        HP = hp;
        MP = mp;

        BarHP = mBarHP * HP;
        BarMP = mBarMP * MP;

        mHPRect = new Rectangle(mX, mY, (int)BarHP, 10);
        mMPRect = new Rectangle(mX, mY + 11, (int)BarMP, 4);

    }
    public void draw(Graphics g)
    {
        // The bar is drawn only when Image_S is exactly 1. The red and gray rectangles show the
        // missing part beneath the green and blue ones.
        if (!Program.TitleScene && Image_S == 1)
        {
            g.DrawString("HP", f12, sbBlack, mX, mY - 33);
            g.DrawString("MP", f10, sbBlack, mX + 1, mY - 18);
            // A black frame one pixel larger on each side, plus a one-pixel line at mY+10 that
            // separates the HP and MP bars.
            g.FillRectangle(sbBlack, mX - 1, mY - 1, 122, 17);     // 黒い四角
            g.FillRectangle(sbBlack, mX, mY + 10, 120, 1);     // 黒い四角



            g.FillRectangle(sbRed, mMHPRect);    // 赤バー
            g.FillRectangle(sbGray, mMMPRect);    // 灰バー

            g.FillRectangle(sbGreen, mHPRect);    // 緑バー
            g.FillRectangle(sbBlue, mMPRect);    // 青バー

            g.DrawString(HP.ToString() + "/" + MHP.ToString(), f12, sbBlack, mX + 30, mY - 33);
            g.DrawString(MP.ToString(), f10, sbBlack, mX + 30, mY - 18);
        }
    }
}
