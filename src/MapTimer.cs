/// <summary>
/// Runs the encounter transition from field to battle. Once Battle_Flag is set, each tick
/// increments Battle_Enter and flips Battle_Flag_Flash while the counter is below 4. The check for
/// 5 runs before the increment, so ticks take the counter from 0 to 5 with four flips. The next
/// tick then switches scenes, generates a random enemy group, adds the enemies and HP bars to the
/// battle draw list, and resets both the counter and the flag.
/// </summary>
class MapTimer
{
    static public System.Random r = new System.Random();//乱数生成器
    static public int Battle_Enter = 0;
    static public bool Battle_Flag = false;
    static public bool Battle_Flag_Flash = false;

    //タイマーに設定した間隔で実行する処理
    static public void Timer_Tick()
    {
        if (MapTimer.Battle_Enter == 5)
        {
            //フィールド画面からバトル画面に移行
            Program.MapScene = false;
            Program.BattleScene = true;
            //配列番号初期化
            KeyAction.EnemyArrayNumber = 0;
            //ランダムで、出現する敵を決定
            //1～3
            int randDefault = r.Next(0, 3) + 1;
            //敵の配列番号0にステータスを代入
            new EnemyGenerate(randDefault);

            //[0]hpバーは味方
            Battle.mHPBar[0] = new HPBar(180, 150, Battle.mPlayer.mMHP, Battle.mPlayer.mHP, Battle.mPlayer.mMMP, Battle.mPlayer.mMP);
            // Enemies go in at index 2 and the HP bars directly after them, so both follow the
            // list's first two entries.
            Battle.mBattleDraw.InsertRange(2, Battle.mEnemy);
            Battle.mBattleDraw.InsertRange(2 + Battle.mEnemy.Length, Battle.mHPBar);
            TimerProgram.mMarkAnime = true;
            //体力の受け渡し
            Battle.mPlayer.mHP = Map.HP;
            Battle.mHPBar[0].BarHPupdate(Battle.mPlayer.mHP, Battle.mPlayer.mMP);

            //初期化
            MapTimer.Battle_Enter = 0;
            MapTimer.Battle_Flag = false;
        }

            //バトルエンカウント完了後の処理
            if (MapTimer.Battle_Flag == true)
        {
            if (MapTimer.Battle_Enter < 4)
            {
                
                if (MapTimer.Battle_Flag_Flash == false)
                {
                    MapTimer.Battle_Flag_Flash = true;
                }
                else
                {
                    MapTimer.Battle_Flag_Flash = false;
                }
            }

            Battle_Enter++;
        }
    }
}
