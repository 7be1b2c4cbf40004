/*
 * Runs a tile-based overworld. Map takes key presses and paint calls, moves a character over two
 * stacked byte grids from MapResource (terrain and objects), and draws a list of IDraw layers. The
 * static MapIdx picks the current grid pair. MapImage's static Map_x/Map_y hold the scroll offset
 * shared by movement and drawing, and Map's static CharaX/CharaY hold the character's position in
 * screen tiles. A key either drives the pause menu, while Program.MapMenuScene is set, or tries a
 * one-tile move that ends up blocked, switching maps, scrolling the view or stepping the
 * character. HP changes are pushed through StatusBar.Update so the bar's shape is rebuilt before
 * the next paint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

    class Map
    {
        /// <summary>
        /// Painted in list order, so later layers cover earlier ones: terrain, objects, character,
        /// status bar, and finally the battle flash overlay.
        /// </summary>
        public List<IDraw> mMapDraw = new List<IDraw>();
        /// <summary>
        /// Painted after every map layer, and only while the menu scene flag is set.
        /// </summary>
        public List<IDraw> mMenuDraw = new List<IDraw>();

        /// <summary>
        /// Static so MapImage.draw can read which grid pair to render without holding a Map
        /// reference.
        /// </summary>
        public static byte MapIdx = 0;

        /// <summary>
        /// Screen-tile coordinates; the grid cell under the character is this value plus
        /// MapImage.Map_x (or Map_y for the row).
        /// </summary>
        public static int CharaX = 15;
        public static int CharaY = 10;

        public int TileSize = 30;

        /// <summary>
        /// Static so the menu panel and the battle-end code can read and write the player's HP
        /// directly.
        /// </summary>
        public static int MHP;
        public static int HP;

        private int WIDTH;
        private int HEIGHT;

        /// <summary>
        /// Target tile of the move being tried; both are reset from CharaX/CharaY on every map-mode
        /// key.
        /// </summary>
        private int mMX = 0;
        private int mMY = 0;

        private MapChara mMapChara;
        private StatusBar mStatusBar;
        private MapImage mMapImage;
        private MapImage mObjeMapImage;
        private MenuCommand mMenuCom = new MenuCommand();
        private Battle_Flag_Flash_Anime mBattle_Flag_Flash_Anime = new Battle_Flag_Flash_Anime();

        Random r = new Random();

        /// <summary>
        /// Terrain values that block a step.
        /// </summary>
        private byte[] mMapNG = { 1, 2, 5, 6, 7, 8 };
        /// <summary>
        /// Compared against the object value minus one, so object cells holding 1 to 6 block a step
        /// and an empty cell (0) never does.
        /// </summary>
        private byte[] mObjeMapNG = { 0, 1, 2, 3, 4, 5 };

        public Map()
        {
            WIDTH = Program.WIDTH;
            HEIGHT = Program.HEIGHT;
            MHP = Program.Player_MHP;
            HP = Program.Player_HP;

            mMapChara = new MapChara(TileSize);
            mStatusBar = new StatusBar(HP,MHP);
            // The last argument picks the row of the tile sheet and whether 0 means empty (1 is
            // the object layer).
            mMapImage = new MapImage(TileSize, WIDTH, HEIGHT, MapResource.Map, 0);
            mObjeMapImage = new MapImage(TileSize, WIDTH, HEIGHT, MapResource.ObjeMap, 1);

            mMapDraw.Add(mMapImage);
            mMapDraw.Add(mObjeMapImage);
            mMapDraw.Add(mMapChara);
            mMapDraw.Add(mStatusBar);
            mMenuDraw.Add(mMenuCom);
            // Added last to the map list so the white flash covers every map layer; the menu list,
            // painted after it, still appears above it.
            mMapDraw.Add(mBattle_Flag_Flash_Anime);
        }

        public void timer(Object sender, EventArgs e)
        {
            // Adapts the timer event signature and does nothing else.
            MapTimer.Timer_Tick();
        }

        public void KeyDown(Keys c)
        {
            if (Program.MapMenuScene)
            {
                // Return toggles the Choose flag of the highlighted entry, and MenuCommand.draw
                // opens or closes that entry's sub-window based on it.
                if (c == Keys.Return)
                {
                    if (!mMenuCom.ComList[mMenuCom.ComIdx].Choose)
                    {
                        mMenuCom.ComList[mMenuCom.ComIdx].Choose = true;
                    }

                    else
                    {
                        mMenuCom.ComList[mMenuCom.ComIdx].Choose = false;
                    }
                }

                if (c == Keys.Down)
                {
                    // The cursor is frozen while a sub-window is open, and it is clamped to
                    // 0..Length-1, so only one entry can be open through this method.
                    if (!mMenuCom.ComList[mMenuCom.ComIdx].Choose)
                    {
                        if (mMenuCom.ComIdx < mMenuCom.ComList.Length - 1)
                        {
                            mMenuCom.ComIdx++;
                        }
                    }
                }


                if (c == Keys.Up)
                {
                    if (!mMenuCom.ComList[mMenuCom.ComIdx].Choose)
                    {
                        if (mMenuCom.ComIdx > 0)
                        {
                            mMenuCom.ComIdx--;

                        }
                    }
                }

                // Closing the menu resets the cursor and closes every sub-window, so the next open
                // starts on the first entry with nothing expanded.
                if (c == Keys.Z)
                {
                    Program.MapMenuScene = false;
                    mMenuCom.ComIdx = 0;
                    for (int i = 0; i < mMenuCom.ComList.Length; i++)
                    {
                        mMenuCom.ComList[i].Choose = false;
                    }
                }
            }
            else
            {
                if (c == Keys.Z)
                {
                    // The rest of this branch still runs, but Z changes no coordinate, so the
                    // same-tile check below returns before any tile effect.
                    Program.MapMenuScene = true;
                }

                mMX = CharaX;
                mMY = CharaY;

                if (c == Keys.Left) mMX--;
                if (c == Keys.Right) mMX++;
                if (c == Keys.Up) mMY--;
                if (c == Keys.Down) mMY++;

                // Clamps the target to the visible tiles. For example, with a 900-pixel width and
                // 30-pixel tiles, a step right from column 29 gives 30, which is pulled back to
                // 29, and the same-tile check then ends the move.
                if (mMX < 0) mMX++;
                if (mMX >= WIDTH / TileSize) mMX--;
                if (mMY < 0) mMY++;
                if (mMY >= HEIGHT / TileSize) mMY--;
                // Ends blocked and non-arrow presses here, so tile triggers and random battles
                // only happen on a real move.
                if ((mMX == CharaX) && (mMY == CharaY)) return;

                for (int i = 0; i < mMapNG.Length; i++)
                {
                    // Grids are indexed row first, at screen tile plus scroll offset.
                    if (MapResource.Map[MapIdx][mMY + MapImage.Map_y, mMX + MapImage.Map_x] == mMapNG[i]) return;
                }

                for (int i = 0; i < mObjeMapNG.Length; i++)
                {
                    if (MapResource.ObjeMap[MapIdx][mMY + MapImage.Map_y, mMX + MapImage.Map_x] - 1 == mObjeMapNG[i]) return;
                }

                // Terrain 10 moves to the previous grid and 11 to the next. The character goes to
                // screen row 1 with the view at the top, or to the bottom screen row with the view
                // scrolled to the new map's bottom. Map_x is kept in both cases.
                switch (MapResource.Map[MapIdx][mMY + MapImage.Map_y, mMX + MapImage.Map_x])
                {
                    case 10:
                        MapIdx--;
                        CharaY = 1;
                        MapImage.Map_y = 0;
                        return;
                    case 11:
                        MapIdx++;
                        CharaY = HEIGHT / TileSize - 1;
                        // For example, a 40-row map on a 20-row screen gives Map_y = 20, so the
                        // last screen row shows the map's last row.
                        MapImage.Map_y = MapResource.Map_HEIGHT[MapIdx] - HEIGHT / TileSize;
                        return;
                }

                // Object 7 refills HP and 8 subtracts 20. Both fall through to the scroll or step
                // logic below, so they fire even when the press only scrolls the view.
                switch (MapResource.ObjeMap[MapIdx][mMY + MapImage.Map_y, mMX + MapImage.Map_x])
                {
                    case 7:
                        HP = MHP;
                        StatusBar.Update(HP);
                        break;
                    case 8:
                        HP = HP - 20;
                        StatusBar.Update(HP);
                        break;
                }

                // Within 5 tiles of a screen edge, when the map extends further that way, the view
                // shifts one tile and CharaX/CharaY stay put. The else-if order lets only one axis
                // scroll per press. For example, a target column of 4 with Map_x 3 sets Map_x to
                // 2.
                if ((MapImage.Map_x > 0) && (mMX < 5))
                {
                    MapImage.Map_x--;
                }

                else if ((MapImage.Map_x < MapResource.Map_WIDTH[MapIdx] - WIDTH / TileSize) && (mMX >= WIDTH / TileSize - 5))
                {
                    MapImage.Map_x++;
                }

                else if ((MapImage.Map_y > 0) && (mMY < 5))
                {
                    MapImage.Map_y--;
                }

                else if ((MapImage.Map_y < MapResource.Map_HEIGHT[MapIdx] - HEIGHT / TileSize) && (mMY >= HEIGHT / TileSize - 5))
                {
                    MapImage.Map_y++;
                }

                else
                {
                    // The step is committed only when no scroll happened.
                    CharaX = mMX;
                    CharaY = mMY;

                    if (MapIdx != 0)
                    {
                        // Next(0, 30) returns 0 to 29, so r_i is 1 to 30 and a battle is flagged
                        // on about 1 step in 30, never on map 0.
                        int r_i = r.Next(0, 30) + 1;

                        if (r_i == 1)
                        {
                            MapTimer.Battle_Flag = true;
                        }
                    }
                }
            }
        }

        public void Paint(Graphics g)
        {
            // Every map layer is redrawn each paint; there is no dirty tracking.
            foreach (IDraw draw in mMapDraw)
            {
                draw.draw(g);
            }

            if (Program.MapMenuScene)
            {
                foreach (IDraw draw in mMenuDraw)
                {
                    draw.draw(g);
                }
            }
        }
    }

    /// <summary>
    /// Draws one grid layer as tiles. The static Map_x/Map_y offsets are shared by both instances
    /// and by Map, so terrain and objects always scroll together.
    /// </summary>
    class MapImage : IDraw
    {
        private List<byte[,]> Map_Resource;
        private Bitmap[] Map_BM;

        private int BM_Idx;

        private int TileSize;
        private int WIDTH;
        private int HEIGHT;

        public static int Map_X = 0;
        public static int Map_Y = 0;

        /// <summary>
        /// Scroll offset in tiles: the grid cell drawn at the screen's top-left.
        /// </summary>
        public static int Map_x = 0;
        public static int Map_y = 0;

        public MapImage(int tilesize, int width, int height, List<byte[,]> map_resource, int bm_idx)
        {

            TileSize = tilesize;
            WIDTH = width;
            HEIGHT = height;
            Map_Resource = map_resource;
            BM_Idx = bm_idx;

            Bitmap bm = new Bitmap("map_tile.png");/*ファイル名*/
            // One tile per full TileSize-wide column of the sheet; integer division drops a
            // partial column at the right edge.
            Map_BM = new Bitmap[bm.Width / TileSize];

            for (int i = 0; i < Map_BM.Length; i++)
            {
                // Row bm_idx of the sheet is used, so terrain and object tiles live on separate
                // rows of one image.
                Map_BM[i] = bm.Clone(new Rectangle(TileSize * i, TileSize * bm_idx, TileSize, TileSize), bm.PixelFormat);
            }
            bm.Dispose();
        }

        public void draw(Graphics g)
        {
            // Walks screen rows (j0) and columns (j1). Each cell reads the grid at screen position
            // plus offset, so the view is a window into the larger grid.
            for (int j0 = 0; j0 < HEIGHT / TileSize; j0++)
            {
                for (int j1 = 0; j1 < WIDTH / TileSize; j1++)
                {
                    // A negative offset is raised by one for each cell visited, so it reaches 0
                    // within one draw.
                    if (Map_y < 0) Map_y++;
                    if (Map_x < 0) Map_x++;
                    Map_Y = j0 + Map_y;
                    Map_X = j1 + Map_x;

                    // The terrain layer draws every cell with tile value v. The object layer skips
                    // 0 so terrain shows through, and draws tile v-1 otherwise.
                    if (BM_Idx != 1)
                    {
                        g.DrawImage(Map_BM[Map_Resource[Map.MapIdx][Map_Y, Map_X]], j1 * TileSize, j0 * TileSize);
                    }

                    else
                    {
                        if (Map_Resource[Map.MapIdx][Map_Y, Map_X] != 0)
                        {
                            g.DrawImage(Map_BM[Map_Resource[Map.MapIdx][Map_Y, Map_X] - 1], j1 * TileSize, j0 * TileSize);
                        }
                    }
                }
            }
        }
    }

    class MapChara : IDraw
    {
        private Bitmap[] Chara_BM;

        private int TileSize;

        public MapChara(int tilesize)
        {
            TileSize = tilesize;

            Bitmap bm = new Bitmap("chara1.png");
            bm.MakeTransparent();

            Chara_BM = new Bitmap[1];
            // Only the top-left tile of the sprite sheet is used.
            Chara_BM[0] = bm.Clone(new Rectangle(TileSize * 0, TileSize * 0, TileSize, TileSize), bm.PixelFormat);
            bm.Dispose();
        }

        public void draw(Graphics g)
        {
            // Raised 8 pixels so the sprite overlaps the tile above.
            g.DrawImage(Chara_BM[0], Map.CharaX * TileSize, Map.CharaY * TileSize - 8);
        }
    }

    class Battle_Flag_Flash_Anime : IDraw
    {
        SolidBrush sbWhite = new SolidBrush(Color.White);

        public void draw(Graphics g)
        {
            if (MapTimer.Battle_Flag_Flash)
            {
                // Covers the whole window in white while the flash flag is on.
                g.FillRectangle(sbWhite, 0, 0, Program.WIDTH, Program.HEIGHT);
            }
        }
    }

    /// <summary>
    /// Keeps its state static so Map and the battle code can call Update without an instance; the
    /// bar is a filled polygon whose right end is reshaped to the current HP.
    /// </summary>
    class StatusBar : IDraw
    {
        private Bitmap Flame_BM;

        private static SolidBrush sbHP;

        private static Point[] point;

        private static SolidBrush sbWhite = new SolidBrush(Color.White);
        private static SolidBrush sbGreen = new SolidBrush(Color.FromArgb(230, 120, 200, 50));
        private static SolidBrush sbOrange = new SolidBrush(Color.FromArgb(230, 230, 190, 30));
        private static SolidBrush sbRed = new SolidBrush(Color.FromArgb(230, 255, 20, 5));

        private static float HPBar_X = 238;
        private static float HPBar_Division_X;

        private static int MHP;
        private static int HP;

        private Font f10 = new Font("Franklin Gothic", 10);

        public StatusBar(int hp, int mhp)
        {
            // HPBar_X first holds the full bar length of 238 pixels, which the initial points and
            // the per-HP width are built from, and afterwards holds the filled length.
            HPBar_X = 238;

            Flame_BM = new Bitmap("Flame.png");

            MHP = mhp;
            HP = hp;

            point = new Point[6];

            point[0] = new Point(104, 23);

            point[1] = new Point((int)HPBar_X + 104 + 6, 23);

            point[2] = new Point((int)HPBar_X + 104 + 3, 27);

            point[3] = new Point((int)HPBar_X + 104 - 111, 28);

            point[4] = new Point((int)HPBar_X + 104 - 114, 34);

            point[5] = new Point(104, 35);

            // For example, MHP 100 gives 2.38 pixels per HP, and HP 50 gives a filled length of
            // 119.
            HPBar_Division_X = HPBar_X / MHP;
            HPBar_X = HPBar_Division_X * HP;

            Update(HP);
        }

        public static void Update(int hp)
        {
            HP = hp;
            HPBar_X = HPBar_Division_X * HP;

            // 119 is half of 238. With MHP 100, 50 HP (119 px) is green, 16 HP (38.08 px) is
            // orange and 15 HP (35.7 px) is red.
            if (HPBar_X >= 119f)
            {
                sbHP = sbGreen;
            }
            else if (HPBar_X > 37.2f)
            {
                sbHP = sbOrange;
            }
            else
            {
                sbHP = sbRed;
            }

            // The default shape for a long bar is a slanted right end at the filled length with a
            // fixed lower edge ending at x 231/228.
            point[1] = new Point((int)HPBar_X + 74 + 30 + 1 + 5, 23);
            point[2] = new Point((int)HPBar_X + 74 + 30 + 3, 28);

            point[3] = new Point(231, 28);
            point[4] = new Point(228, 34);

            // Under 1.5 pixels the bottom points collapse onto point 5, leaving a sliver at the
            // left end.
            if (HPBar_X < 1.5f)
            {
                point[1] = new Point((int)(HPBar_X * 4f) + 75 + 30, 23);
                point[2] = new Point(104, 24 + (int)(HPBar_X * 8));
                point[3] = point[5];
                point[4] = point[5];
            }

            else if (HPBar_X < 124f)
            {
                point[1] = new Point((int)HPBar_X + 74 + 30 + 1 + 5, 23);
                point[2] = point[1];
                point[3] = point[1];
                point[4] = new Point((int)HPBar_X + 74 + 30, 34);
            }
        }

        private void Bar(Graphics g, int x, int y, string name, int lv)
        {
            // With x = 30 this pixel sits at HPBar_X + 104, the bottom of the right edge the
            // polygon uses in this range.
            if (HPBar_X < 124)
            {
                g.FillRectangle(sbHP, (int)HPBar_X + 74 + x, 34, 1, 1);
            }

            g.DrawImage(Flame_BM, x, y);

            // The polygon points are absolute screen coordinates, built for the 30,10 position
            // that draw passes.
            g.FillPolygon(sbHP, point);

            string Lv = "Lv:" + lv;

            SizeF nameSize = g.MeasureString(name, f10);
            SizeF HPSize = g.MeasureString(HP.ToString(), f10);
            SizeF slashSize = g.MeasureString("/", f10);
            SizeF MHPSize = g.MeasureString(MHP.ToString(), f10);
            SizeF LvSize = g.MeasureString(Lv, f10);


            // The name is centred on x+46, HP is right-aligned to x+245, the slash is centred at
            // x+250 and MHP is right-aligned to x+286.
            g.DrawString(name, f10, sbWhite, x + 20 + (26 - nameSize.Width / 2), y + (20 - nameSize.Height / 2));
            g.DrawString(HP.ToString(), f10, sbWhite, x + 208 + 37 - (int)HPSize.Width, y + 30 + (11 - (int)HPSize.Height / 2));
            g.DrawString("/", f10, sbWhite, x + 208 + (42 - slashSize.Width / 2), y + 30 + (11 - (int)slashSize.Height / 2));
            g.DrawString(MHP.ToString(), f10, sbWhite, x + 291 - 5 - (int)MHPSize.Width, y + 30 + (11 - (int)MHPSize.Height / 2));
            g.DrawString(Lv, f10, sbWhite, x + 293 + (20 - (int)LvSize.Width / 2), y + 30 + (11 - (int)LvSize.Height / 2));
        }

        public void draw(Graphics g)
        {
            Bar(g, 30, 10, "Player", 1);
        }
    }

    /// <summary>
    /// Pairs a label with a flag whose meaning depends on the list: open sub-window for menu
    /// entries, hits-all for skills, extra spacing for the controls help.
    /// </summary>
    class CommandList
    {
        public string Word;
        public bool Choose;

        public CommandList(string word, bool choose)
        {
            Word = word;
            Choose = choose;
        }
    }

    class MenuCommand : IDraw
    {
        private Bitmap Icon_BM;

        private SolidBrush sbBlack = new SolidBrush(Color.Black);
        private SolidBrush sbWhite = new SolidBrush(Color.White);
        private SolidBrush sbGreen = new SolidBrush(Color.FromArgb(0xFF, 0x78, 0xC8, 0x32));
        private SolidBrush sbBlue = new SolidBrush(Color.FromArgb(0xFF, 0x64, 0x64, 0xC8));

        private Pen p = new Pen(Color.White, 4);

        private Font f12 = new Font("Yu Gothic UI", 12);
        private Font f16 = new Font("Yu Gothic UI", 16);
        private Font f20 = new Font("Yu Gothic UI", 20);

        public int ComIdx = 0;

        public string ComMark = "▶";

        /// <summary>
        /// KeyDown indexes this array directly: entry 0 opens the skill list and entry 1 the
        /// controls help.
        /// </summary>
        public CommandList[] ComList = {
            new CommandList("取得済みスキル一覧", false),
            new CommandList("操作方法", false)
        };

        /// <summary>
        /// The up and down arrows are flagged so they sit 15 px lower and take 70 px, matching the
        /// two right-hand lines (30 + 40) that describe each of them.
        /// </summary>
        public CommandList[] OperationLeft = {
            new CommandList("↑", true),
            new CommandList("→", false),
            new CommandList("↓", true),
            new CommandList("←", false),
            new CommandList("Z", false)
        };

        /// <summary>
        /// A flagged line is followed by its continuation, so the step after it is only 30 px
        /// instead of 40.
        /// </summary>
        public CommandList[] OperationRight = {
            new CommandList("マップ上のキャラを上に動かします", true),
            new CommandList("コマンドの上下移動にも使用します", false),
            new CommandList("マップ上のキャラを右に動かします", false),
            new CommandList("マップ上のキャラを下に動かします", true),
            new CommandList("コマンドの上下移動にも使用します", false),
            new CommandList("マップ上のキャラを左に動かします", false),
            new CommandList("メニューを開いたり閉じたりします", false)
        };

        public CommandList[] GetSkillList;

        public MenuCommand()
        {
            p.LineJoin = LineJoin.Round;

            Icon_BM = new Bitmap("charaIcon.png");

            GetSkillList = new CommandList[SkillList.SkillNumberList.Length];

            for (int i = 0; i < GetSkillList.Length; i++)
            {
                // Choose carries the skill's All flag, which picks between the two suffixes shown
                // in the skill window.
                GetSkillList[i] = new CommandList(SkillList.SkillNumberList[i].Name, SkillList.SkillNumberList[i].All);
            }
        }

        private void drawWindow(Graphics g, int x, int y, int width, int height)
        {
            g.FillRectangle(sbBlack, x, y, width, height);
            g.DrawRectangle(p, x + 5, y + 5, width - 10, height - 10);
        }

        /// <summary>
        /// The marker row always comes from this object's ComIdx, whatever list is passed, at 25 px
        /// per row.
        /// </summary>
        private void drawWindow(Graphics g, int x, int y, int width, int height, CommandList[] comlist)
        {
            g.FillRectangle(sbBlack, x, y, width, height);
            g.DrawRectangle(p, x + 5, y + 5, width - 10, height - 10);

            g.DrawString(ComMark, f12, sbWhite, x + 10, ComIdx * 25 + y + 15);

            for (int i = 0; i < comlist.Length; i++)
            {
                g.DrawString(comlist[i].Word, f16, sbWhite, x + 10 + 20, i * 25 + y + 10);
            }
        }

        public void draw(Graphics g)
        {
            drawWindow(g, 75, 30, 250, 550, ComList);
            drawWindow(g, 335, 30, 500, 550);


            for (int i = 0; i < 4; i++)
            {
                // Four portrait slots 130 px apart.
                g.DrawImage(Icon_BM, 335 + 20, 30 + 17 + i * 130);
            }

            g.DrawString("Player", f20, sbWhite, 480f, 40f);
            g.DrawString("Lv: 1", f16, sbWhite, 480f, 75f);
            g.FillRectangle(sbGreen, 485, 125, 330, 25);
            g.FillRectangle(sbBlue, 485, 150, 330, 20);

            // HP is read live from Map on every paint; the MP figures are fixed text.
            SizeF HPSize = g.MeasureString(Map.HP.ToString() + " / " + Map.MHP.ToString(), f12);
            SizeF MPSize = g.MeasureString("100 / 100", f12);
            g.DrawString(Map.HP.ToString() + " / " + Map.MHP.ToString(), f12, sbWhite, 485 + 215, 125 + (12 - HPSize.Height / 2));
            g.DrawString("100 / 100", f12, sbWhite, 485 + 215, 150 + (12 - MPSize.Height / 2));

            // Sub-windows are drawn last so they cover the main panels.
            if (ComList[0].Choose)
            {
                drawWindow(g, 175, 100, 550, 400);
                for (int i = 0; i < GetSkillList.Length; i++)
                {
                    g.DrawString(GetSkillList[i].Word, f16, sbWhite, 195, 90 + 30 + i * 25);

                    if (GetSkillList[i].Choose)
                    {
                        g.DrawString("（全）", f16, sbWhite, 195 + 205, 90 + 30 + i * 25);
                    }
                    else
                    {
                        g.DrawString("（単）", f16, sbWhite, 195 + 205, 90 + 30 + i * 25);
                    }
                }
            }

            if (ComList[1].Choose)
            {
                drawWindow(g, 250, 150, 400, 300);

                // Running vertical offset inside the help window; each column restarts at 20.
                int y = 20;

                for (int i = 0; i < OperationLeft.Length; i++)
                {
                    if (!OperationLeft[i].Choose)
                    {
                        g.DrawString(OperationLeft[i].Word, f16, sbWhite, 250 + 20, 150 + y);
                        y = y + 40;
                    }
                    else
                    {
                        y = y + 15;
                        g.DrawString(OperationLeft[i].Word, f16, sbWhite, 250 + 20, 150 + y);
                        y = y + 55;
                    }
                }

                y = 20;

                for (int i = 0; i < OperationRight.Length; i++)
                {
                    g.DrawString(OperationRight[i].Word, f16, sbWhite, 250 + 55, 150 + y);
                    if (!OperationRight[i].Choose)
                    {
                        y = y + 40;
                    }
                    else
                    {
                        y = y + 30;
                    }
                }
            }
        }
    }
