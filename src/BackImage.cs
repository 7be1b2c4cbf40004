/*
 * Draws background image 0 stretched across the whole window each frame.
 */
using System.Drawing;

// 背景イメージ
internal class BackImage : IDraw
{
    public void draw(Graphics g)
    {
        g.DrawImage(Resource.bm[0], 0, 0, Program.WIDTH, Program.HEIGHT);
    }
}
