/*
 * Checks the title screen and map movement through Play, mostly by pressing keys and reading
 * static fields of Map, MapImage, MapTimer and Program. Coordinates, tile kinds and HP changes
 * follow the fixed map layout, which starts at x 15, y 10 on map 0. Rendering is checked once by
 * drawing into a Bitmap at a chosen window size.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class MapTests
{
    [Fact]
    public void StartShowsTheTitleScaledToTheWindow()
    {
        Play w = Play.New();
        // These counts right after Play.New are also the baseline the battle tests expect the draw
        // list to return to.
        Assert.Single(w.mTitle.mTitleDraw);
        Assert.Equal(5, w.mMap.mMapDraw.Count);
        Assert.Equal(4, Battle.mBattleDraw.Count);
        Assert.True(Program.TitleScene);

        // 1800 x 900 の窓には 1350 x 900 の画面が左右 225 ずつ空けて描かれる
        w.ClientSize = new Size(1800, 900);
        Bitmap b = w.Draw();
        // Pixels at x 220 and 1580 lie in the 225-pixel side bands and stay fully transparent,
        // while x 230 and 1570 fall just inside the 1350-wide area.
        Assert.Equal(0, b.GetPixel(220, 450).A);
        Assert.Equal(0, b.GetPixel(1580, 450).A);
        Assert.Equal(Color.White.ToArgb(), b.GetPixel(230, 5).ToArgb());
        Assert.Equal(Color.White.ToArgb(), b.GetPixel(1570, 895).ToArgb());
        // 中央の文言
        Assert.Contains(Enumerable.Range(300, 1200), x => b.GetPixel(x, 450).GetBrightness() < 0.5f);
    }

    [Fact]
    public void AnyKeyOnTheTitleGoesToTheMapWithFullHP()
    {
        Play w = Play.New();
        // HP and MP are lowered first, so the checks show that the key restored them.
        Map.HP = 30;
        Battle.mPlayer.mHP = 30;
        Battle.mPlayer.mMP = 0;
        w.Key(Keys.A);
        Assert.False(Program.TitleScene);
        Assert.True(Program.MapScene);
        Assert.Equal(100, Map.HP);
        Assert.Equal(100, Battle.mPlayer.mHP);
        Assert.Equal(100, Battle.mPlayer.mMP);
    }

    [Fact]
    public void ArrowsMoveUntilBlockedAndScrollNearTheEdge()
    {
        Play w = Play.New();
        w.Key(Keys.Space, Keys.Right);
        Assert.Equal(16, Map.CharaX);
        w.Key(Keys.Left, Keys.Down);            // 下は看板 (オブジェクト 3)
        Assert.Equal(15, Map.CharaX);
        Assert.Equal(10, Map.CharaY);

        // Setting the position directly tests a blocked move without walking there.
        Map.CharaX = 11;
        w.Key(Keys.Left);                       // 左は木 (地形 2)
        Assert.Equal(11, Map.CharaX);

        Map.CharaX = 24;
        // At x 24 a step right scrolls the view by one tile instead of moving the character.
        w.Key(Keys.Right);                      // 右端から 5 マス以内ではマップがずれる
        Assert.Equal(24, Map.CharaX);
        Assert.Equal(1, MapImage.Map_x);

        MapImage.Map_y = 10;                    // 一番下までずらした画面の下端
        Map.CharaY = 19;
        // With the view scrolled to its lowest limit of 10, a step down from row 19 neither moves
        // the character nor scrolls.
        w.Key(Keys.Down);
        Assert.Equal(19, Map.CharaY);
        Assert.Equal(10, MapImage.Map_y);
    }

    [Fact]
    public void GateTilesLeadBetweenTheTwoMaps()
    {
        Play w = Play.New();
        w.Key(Keys.Space);
        Map.CharaX = 19;
        Map.CharaY = 1;
        w.Key(Keys.Up);                         // マップ 0 の上端の 11
        Assert.Equal(1, Map.MapIdx);
        // Arriving on map 1 puts the character on row 19 with the view at its lowest scroll; going
        // back gives row 1 and scroll 0.
        Assert.Equal(19, Map.CharaY);
        Assert.Equal(10, MapImage.Map_y);

        Map.CharaY = 18;
        w.Key(Keys.Down);                       // マップ 1 の下端の 10
        Assert.Equal(0, Map.MapIdx);
        Assert.Equal(1, Map.CharaY);
        Assert.Equal(0, MapImage.Map_y);
    }

    [Fact]
    public void HealAndDamageTilesChangeHPAndTheStatusBar()
    {
        Play w = Play.New();
        // Three steps right from the start cost 20 HP in total, and the bar shows the same value
        // as Map.HP.
        w.Key(Keys.Space, Keys.Right, Keys.Right, Keys.Right);
        Assert.Equal(80, Map.HP);
        Assert.Equal(80, Play.Bar());
        w.Key(Keys.Z, Keys.Z);                  // メニューの開け閉めでは減らない
        Assert.Equal(80, Map.HP);
        // Six steps left end three tiles left of the start with HP back at 100.
        w.Key(Keys.Left, Keys.Left, Keys.Left, Keys.Left, Keys.Left, Keys.Left);
        Assert.Equal(100, Map.HP);
        Assert.Equal(100, Play.Bar());
    }

    [Fact]
    public void ZOpensTheMenuWhoseWindowsOpenAndCloseWithEnter()
    {
        Play w = Play.New();
        // mMenuCom is private, so reflection reads the map's menu instance to look at its cursor
        // and windows.
        MenuCommand menu = (MenuCommand)typeof(Map).GetField("mMenuCom", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(w.mMap);
        w.Key(Keys.Space, Keys.Z, Keys.Down);
        Assert.True(Program.MapMenuScene);
        Assert.Equal(1, menu.ComIdx);
        // Down moves the menu cursor, not the character, which stays at x 15.
        Assert.Equal(15, Map.CharaX);

        w.Key(Keys.Return, Keys.Up);            // 操作方法の窓が開いている間カーソルは動かない
        Assert.True(menu.ComList[1].Choose);
        Assert.Equal(1, menu.ComIdx);
        // Enter closes the open window, Up moves the cursor to 0, and Enter opens that entry.
        w.Key(Keys.Return, Keys.Up, Keys.Return);
        Assert.False(menu.ComList[1].Choose);
        Assert.True(menu.ComList[0].Choose);

        // Z closes both the menu and its open window and sets the cursor back to 0.
        w.Key(Keys.Z);
        Assert.False(Program.MapMenuScene);
        Assert.False(menu.ComList[0].Choose);
        Assert.Equal(0, menu.ComIdx);
    }

    [Fact]
    public void HPAtZeroOnTheMapReturnsToTheTitleAfterTheCountdown()
    {
        Play w = Play.New();
        w.Key(Keys.Space, Keys.Right, Keys.Right, Keys.Right);
        // After the first three steps, four Left/Right round trips bring HP down to 0.
        for (int i = 0; i < 4; i++)
            w.Key(Keys.Left, Keys.Right);
        Assert.Equal(0, Map.HP);
        w.Key(Keys.Left);                       // 倒れている間はキーを受け付けない
        // 18 is where the last Right left the character, so the ignored Left did not move it.
        Assert.Equal(18, Map.CharaX);

        // Five ticks do not yet reach the title; the sixth switches to it and resets HP and the
        // bar.
        w.Tick(5);
        Assert.False(Program.TitleScene);
        w.Tick();
        Assert.True(Program.TitleScene);
        Assert.False(Program.MapScene);
        Assert.Equal(100, Map.HP);
        Assert.Equal(100, Play.Bar());
    }
}
