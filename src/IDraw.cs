/// <summary>
/// Contract for objects that paint themselves onto a supplied Graphics surface.
/// </summary>
interface IDraw
{
    void draw(System.Drawing.Graphics g);
}
