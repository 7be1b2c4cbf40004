/*
 * Shows the title screen. Title starts its draw list with a TitleImage, Paint draws each entry in
 * list order, and any key press leaves the title for the map scene.
 */
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;

class Title
{
    //タイトル
    public List<IDraw> mTitleDraw = new List<IDraw>();//描画一覧
    private TitleImage mTitleImage = new TitleImage();

    public Title()
    {
        mTitleDraw.Add(mTitleImage);
    }

    //キー操作
    public void KeyDown(Keys c)
    {
        // Every key is accepted, since the key value is ignored.
        Program.TitleScene = false;
        Program.MapScene = true;
    }

    //描画一覧に追加された画像を上から順に描画
    public void Paint(System.Drawing.Graphics g)
    {
        foreach (IDraw c in mTitleDraw)
        {
            c.draw(g);
        }
    }
}

class TitleImage : IDraw
{
    private SolidBrush sbWhite = new SolidBrush(Color.White);
    private SolidBrush sbBlack = new SolidBrush(Color.Black);
    Font f = new Font("Yu Gothic UI", 20);

    public void draw(Graphics g)
    {
        //白色で全画面を塗りつぶす
        g.FillRectangle(sbWhite, 0, 0, Program.WIDTH, Program.HEIGHT);

        //タイトル画面に表示されている文言の取得
        string text = "ゲームを開始するにはキーを押してください";
        SizeF size = g.MeasureString(text, f);

        //文言を画面中央に描画
        g.DrawString(text, f, sbBlack, 450 - size.Width / 2, 300 - size.Height / 2);
    }
}
