/*
 * Runs the game window: a 100 ms timer advances the active scene, keys go to the active scene, and
 * painting renders into a fixed 900 by 600 bitmap that is scaled to fit the window. Static bool
 * flags choose the scene. Once Map.HP drops to zero, scene ticks and keys stop, and ProgramTimer
 * runs until it restores HP and returns to the title.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


internal class Program : Form {
    public static Timer tm = new Timer();             // タイマー
    public static int WIDTH = 900, HEIGHT = 600;          // クライアント領域のサイズ
    public static int Player_MHP = 100;                   // プレイヤーの最大HP(テスト用)
    public static int Player_HP = 100;                    // プレイヤーのHP(初期値)
    public static Bitmap mScreen = new Bitmap(WIDTH, HEIGHT); // ダブルバッファ用ビットマップ
    public static bool TitleScene = true;                 // タイトルシーン&Key_BGMフラグ(テスト用)
    public static bool MapScene = false;                   // マップ移動シーンフラグ
    public static bool MapMenuScene = false;               // マップメニューフラグ
    public static bool BattleScene = false;                // 戦闘シーンフラグ
    public Title mTitle = new Title();                     // Titleクラスのインスタンス化
    public Battle mBattle = new Battle();                  // Battleクラスのインスタンス化
    public Map mMap = new Map();                           // Mapクラスのインスタンス化
    public MapResource mMapRes = new MapResource();        // MapResourceクラスのインスタンス化

    public Program() {
        ClientSize = new Size(WIDTH, HEIGHT);
        this.DoubleBuffered = true;
        tm.Interval = 100;                                 // タイマーの間隔
        tm.Tick += new EventHandler(timer);                // タイマーイベントハンドラの登録
        tm.Start();                                        // タイマー開始
    }

    void timer(Object sender, EventArgs e) {
        if (Map.HP <= 0 || ProgramTimer.DeathFlag) {
            // Setting the flag starts the tick counting in ProgramTimer.
            if (!ProgramTimer.DeathFlag)
                ProgramTimer.DeathFlag = true;
            ProgramTimer.Timer_Tick();
            Invalidate();
        }
        else {
            // The flags are tested separately, so if both are set, both scene timers run.
            if (BattleScene)       //戦闘シーンの時
                mBattle.timer(sender, e);
            if (MapScene)       //マップシーンの時
                mMap.timer(sender, e);
            Invalidate();       //再描画
        }
    }
    // 押されたキーに応じて処理する
    protected override void OnKeyDown(KeyEventArgs e) {
        Keys c = e.KeyCode;
        // Keys are ignored while HP is zero or less.
        if (Map.HP <= 0)
            return;
        if (TitleScene) {    //タイトルシーンの時(Key_BGMフラグがOnの時)
            mTitle.KeyDown(c);
            // Leaving the title sets HP to its maximum in both Map and the battle player, and sets
            // MP to its maximum. mPlayer already exists here because the Battle field initializer
            // built it.
            Map.HP = Player_MHP;
            StatusBar.Update(Map.HP);
            Battle.mPlayer.mHP = Player_MHP;
            Battle.mPlayer.mMP = Battle.mPlayer.mMMP;
        }
        else if (MapScene && !MapTimer.Battle_Flag) {      //マップシーンの時
            mMap.KeyDown(c);
        }
        else if (BattleScene) {     //戦闘シーンの時
            mBattle.KeyDown(c);
        }
        Invalidate();      //再描画
    }
    // 描画
    protected override void OnPaint(PaintEventArgs e) {
        using Graphics g = Graphics.FromImage(mScreen);
        // 描画サイズに合わせて拡大/縮小表示
        if (Map.HP <= 0)
            return;
        if (TitleScene) {
            mTitle.Paint(g);
        }
        if (MapScene) {
            mMap.Paint(g);
        }
        if (BattleScene) {
            mBattle.Paint(g);
        }
        // Uses one scale for both axes so the image fits and is centered. A 1800 by 600 client
        // gives min(2, 1) = 1, so the 900 by 600 image is drawn at x 450, y 0.
        float scale = Math.Min((float)ClientSize.Width / WIDTH, (float)ClientSize.Height / HEIGHT);
        e.Graphics.DrawImage(mScreen, ClientSize.Width / 2 - WIDTH * scale / 2, ClientSize.Height / 2 - HEIGHT * scale / 2, WIDTH * scale, HEIGHT * scale);
    }
    // リサイズするときに再表示
    protected override void OnSizeChanged(EventArgs e) {
        Invalidate();
    }
    // メイン
    public static void Main() {
        Application.Run(new Program());
    }
}
