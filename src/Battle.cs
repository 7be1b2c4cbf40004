/*
 * Holds the battle scene's state in static fields that other classes read and write, and turns key
 * presses and paint calls into work on it. The constructor builds the player and the draw list,
 * and leaving the title adds the enemies and HP bars to that list and moves to the map scene. In
 * battle, keys are dispatched only on the player's turn, and Paint draws the list in order, later
 * items over earlier ones.
 */
using System.Drawing;
using System.Collections.Generic;
using System;
using System.Windows.Forms;

internal class Battle {
    private Title mTitle = new Title();                                                 //Titleクラスのインスタンス化
    public static Character mPlayer;                                                    //Characterクラスのプレイヤーインスタンス化
    public static Character[] mEnemy;                                                   //Characterクラスの敵インスタンス化
    public static HPBar[] mHPBar;                                                       //HPバーインスタンス化
    public static MessageLog mMessageLog = new MessageLog();                           //メッセージログインスタンス化
    public static List<IDraw> mBattleDraw = new List<IDraw>();                       //戦闘描画インスタンス化
    private Action mAct_Enter;                                                          //Enterキーに関する処理
    private Action mAct_Up;                                                             //Upキーに関する処理
    private Action mAct_Down;                                                           //Downキーに関する処理
    private BackImage mBackImage = new BackImage();                                      //戦闘背景のインスタンス化
    private Result mResult = new Result();                                              //Resultクラスのインスタンス化
    private KeyAction mKeyAction = new KeyAction();                                      //KeyActionクラスのインスタンス化
    public static bool PlayerTurn = true;                                              //プレイヤーのターン
    public static bool EndTurn = false;                                                 //ターン終了
    public static bool PlayerAttack = false;                                            //攻撃実行
    System.Random r = new Random();                                                     //Randomクラスのインスタンス化

    public Battle() {
        mPlayer = new Character("プレイヤー", 3, 1, Program.Player_MHP, 100, 20, 150, 125, 158, 210, false); //魔王・・・3、勇者・・・1にする
        // Key handling is bound once to the KeyAction instance, so KeyDown only dispatches.
        mAct_Enter = mKeyAction.EnterAct;
        mAct_Up = mKeyAction.UpAct;
        mAct_Down = mKeyAction.DownAct;
        // The add order is the draw order: background first, then the player, with the result and
        // the message log drawn on top.
        mBattleDraw.Add(mBackImage);
        mBattleDraw.Add(mPlayer);
        mBattleDraw.Add(mResult);
        mBattleDraw.Add(mMessageLog);
    }

    public void timer(Object sender, EventArgs e) {
        TimerProgram.Timer_Tick();
    }
    public void KeyDown(Keys c) {
        if (Program.TitleScene) {                                //タイトルシーン&Key_BGMフラグ>0の時
            // Gives 1, 2 or 3, which is passed to EnemyGenerate.
            int k = r.Next(0, 3) + 1;
            new EnemyGenerate(k);
            mHPBar[0] = new HPBar(180, 150, mPlayer.mMHP, mPlayer.mHP, mPlayer.mMMP, mPlayer.mMP);
            // Index 2 puts the enemies after the background and player but before the result and
            // log. With two enemies, the bars then go at index 4, just after them.
            mBattleDraw.InsertRange(2, mEnemy);
            mBattleDraw.InsertRange(2 + mEnemy.Length, mHPBar);
            Program.TitleScene = false;
            Program.MapScene = true;
            TimerProgram.mMarkAnime = true;
        }
        else if (Program.BattleScene) {                            //戦闘シーンの時
            // Input is dropped once the battle has a result, or while it is not the player's turn.
            if (Result.Escape || Result.Win || Result.Lose || !PlayerTurn) {
                return;
            }
            if (c == Keys.Return) {
                mAct_Enter();
            }
            if (c == Keys.Up) {
                mAct_Up();
            }
            if (c == Keys.Down) {
                mAct_Down();
            }
            // Each key that passes the check above zeroes TimerProgram.tm_Check0, including keys
            // with no action.
            TimerProgram.tm_Check0 = 0;
        }
    }
    public void Paint(Graphics g) {
        if (Program.BattleScene) {
            foreach (IDraw battle in mBattleDraw) {
                battle.draw(g);
            }
        }
    }
}
