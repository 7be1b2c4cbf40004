/*
 * Steps battle animations and turn flow from one periodic tick. Each tm_Check counter is raised at
 * the end of Timer_Tick while its gating flags hold. Its block earlier in the method fires when
 * the counter reaches its threshold and then resets it, so a threshold of N first fires on the
 * (N+1)th gated tick and then every N ticks. All state is static and shared with Battle,
 * MessageLog, KeyAction, Result, Program, Map and StatusBar, which set the flags that start each
 * phase. Battle.EndTurn stops every counter except the end-of-battle one, which runs only while
 * mReturnTitle is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

    class TimerProgram
    {
        public static Random r = new Random();

        /// <summary>
        /// Last damage rolled for an enemy attack.
        /// </summary>
        static public int mGiveDamage;

        static public int tm_Check0 = 0;
        static public int tm_Check1 = 0;
        static public int tm_Check2 = 0;
        static public int tm_Check3 = 0;
        /// <summary>
        /// A start of 2 is past the flash threshold of 1, so these blocks stay idle until the
        /// counter is set back to 0 or lower.
        /// </summary>
        static public int tm_Check4 = 2;
        static public int tm_Check5 = 2;
        static public int tm_Check6 = 0;

        /// <summary>
        /// Alternates 0 and 1 to blink the selection marker.
        /// </summary>
        static public int MarkNumber = 0;

        static public int mEnemyFlashNumber = 0;
        static public int mPlayerFlashNumber = 0;

        static public bool mEnemyFlashAnime = false;
        static public bool mPlayerFlashAnime = false;

        static public bool mMarkAnime = true;
        static public bool mAttackAnime = false;
        static public bool mAttackAnimeEnemy = false;

        static public bool mReturnTitle = false;

        /// <summary>
        /// Sprite index applied to flashing enemies: 0 on one half of the blink and 1 on the other.
        /// </summary>
        static public int image_s;

        /// <summary>
        /// Set once a flashed enemy has 0 HP; it lets the blink run one extra step so the HP bar is
        /// updated too.
        /// </summary>
        static public bool death;



        static public void Timer_Tick()
        {
            if (tm_Check0 == 4)
            {
                // MarkNumber alternates 0 and 1, so the mark is cleared on one firing and redrawn
                // on the next.
                switch (MarkNumber)
                {
                    case 0:
                        if ((MessageLog.mSkillChoice == false) && (MessageLog.mEnemyChoice == false))
                        {
                            MessageLog.mMark = "";
                        }

                        else if ((MessageLog.mSkillChoice == true) && (MessageLog.mEnemyChoice == false))
                        {
                            MessageLog.mMark_SkillChoice = "";
                        }

                        else if (MessageLog.mEnemyChoice == true)
                        {
                            MessageLog.mMark_EnemyChoice = "";
                        }

                        MarkNumber = 1;
                        break;


                    case 1:
                        if ((MessageLog.mSkillChoice == false) && (MessageLog.mEnemyChoice == false))
                        {
                            MessageLog.mMark = "▶";
                        }

                        else if ((MessageLog.mSkillChoice == true) && (MessageLog.mEnemyChoice == false))
                        {
                            MessageLog.mMark_SkillChoice = "▶";
                        }

                        else if (MessageLog.mEnemyChoice == true)
                        {
                            MessageLog.mMark_EnemyChoice = "▶";
                        }

                        MarkNumber = 0;
                        break;
                }

                tm_Check0 = 0;
            }

            // Enemy turn, every 14 gated ticks. A living selected enemy lunges once (80 left, 30
            // down) and hits. Next(-3, 5) returns -3 to 4: -3 is a miss for 0, otherwise the
            // enemy's mAtk is added, so mAtk 10 deals 8 to 14. An enemy flagged for explosion
            // instead deals 500 and switches to its explosion image.
            if (tm_Check1 == 14)
            {
                if (Battle.mEnemy[KeyAction.EnemyArrayNumber].mHP > 0)
                {
                    if ((mAttackAnimeEnemy == false) && (Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosion == false))
                    {
                        Battle.mEnemy[KeyAction.EnemyArrayNumber].X -= 80;
                        Battle.mEnemy[KeyAction.EnemyArrayNumber].Y += 30;
                        mAttackAnimeEnemy = true;

                    }

                    if (Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosion == false)
                    {
                        mGiveDamage = r.Next(-3, 5);

                        if (mGiveDamage != -3)
                        {
                            mGiveDamage = mGiveDamage + Battle.mEnemy[KeyAction.EnemyArrayNumber].mAtk;
                        }

                        else
                        {
                            mGiveDamage = 0;
                        }

                        Battle.mPlayer.Damage(mGiveDamage);
                    }

                    else
                    {
                        Battle.mPlayer.Damage(500);
                        Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosion = false;
                        Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosionImage = true;
                    }
                }

                else
                {
                    // A selected enemy without HP hands the turn straight back to the player.
                    Battle.PlayerTurn = true;

                    mMarkAnime = true;
                }

                // Only exactly 0 HP ends the battle here.
                if (Battle.mPlayer.mHP == 0)
                {
                    Battle.EndTurn = true;
                }

                tm_Check1 = 0;
            }

            // Consecutive firings move the player forward, then back; the second clears
            // PlayerAttack, which stops this counter.
            if (tm_Check2 == 1)
            {
                if (mAttackAnime == false)
                {
                    Battle.mPlayer.X += 80;
                    Battle.mPlayer.Y -= 30;
                    mAttackAnime = true;
                }

                else if (mAttackAnime == true)
                {
                    Battle.mPlayer.X -= 80;
                    Battle.mPlayer.Y += 30;
                    Battle.PlayerAttack = false;
                    mAttackAnime = false;
                }

                tm_Check2 = 0;
            }

            if (tm_Check3 == 1)
            {
                // Runs on the first firing after the enemy lunge, since its counter is gated on
                // mAttackAnimeEnemy, and moves the enemy back.
                Battle.mEnemy[KeyAction.EnemyArrayNumber].X += 80;
                Battle.mEnemy[KeyAction.EnemyArrayNumber].Y -= 30;
                mAttackAnimeEnemy = false;

                tm_Check3 = 0;
            }

            // Each firing toggles the blink, and the count rises on the firings that set image_s
            // to 1, so two full blinks reach 2. Without a death the block then stops acting. With
            // a death, one more firing also blinks the HP bar and raises the count to 3.
            if (tm_Check4 == 1)
            {
                if ((mEnemyFlashNumber < 2) || (death == true))
                {
                    if (mEnemyFlashAnime == true)
                    {
                        mEnemyFlashAnime = false;
                        image_s = 1;
                    }

                    else
                    {
                        mEnemyFlashAnime = true;
                        image_s = 0;
                    }

                    // A skill that hits all enemies flashes every enemy in DamageEnemyArrayNumber.
                    // A plain attack or any other skill flashes only the selected enemy.
                    if ((Battle.mMessageLog.mSkillIdx != -1) && (SkillList.SkillNumberList[Battle.mMessageLog.mSkillIdx].All == true))
                    {
                        // Enemies at 0 HP keep blinking after the count reaches 2; the others
                        // stop. The HP bar index is shifted by one because slot 0 is the player's
                        // bar.
                        for (int i = 0; i < KeyAction.DamageEnemyArrayNumber.Count; i++)
                        {
                            if ((mEnemyFlashNumber < 2) || (Battle.mEnemy[KeyAction.DamageEnemyArrayNumber[i]].mHP == 0))
                            {
                                Battle.mEnemy[KeyAction.DamageEnemyArrayNumber[i]].Image_S = image_s;

                                if (mEnemyFlashNumber == 2)
                                {
                                    Battle.mHPBar[KeyAction.DamageEnemyArrayNumber[i] + 1].Image_S = image_s;
                                }

                                if (Battle.mEnemy[KeyAction.DamageEnemyArrayNumber[i]].mHP == 0)
                                {
                                    death = true;
                                }
                            }
                        }
                    }

                    else
                    {
                        Battle.mEnemy[KeyAction.EnemyArrayNumber].Image_S = image_s;

                        if (mEnemyFlashNumber == 2)
                        {
                            Battle.mHPBar[KeyAction.EnemyArrayNumber + 1].Image_S = image_s;
                        }


                        if (Battle.mEnemy[KeyAction.EnemyArrayNumber].mHP == 0)
                        {
                            death = true;
                        }
                    }

                    if ((image_s == 1) || ((death == true) && (mEnemyFlashNumber == 2)))
                    {
                        mEnemyFlashNumber++;
                    }

                    if ((death == true) && (mEnemyFlashNumber == 3))
                    {
                        mEnemyFlashAnime = false;
                        death = false;
                        // Leaves Timer_Tick at once, so the later blocks and every counter
                        // increment are skipped for this tick.
                        return;
                    }
                }

                tm_Check4 = 0;
            }

            // The player flashes twice when hit. On the second completion, control returns to the
            // player and the explosion image on the enemy that struck is cleared.
            if (tm_Check5 == 1)
            {
                // The player blinks twice when hit. The second finished blink returns control to
                // the player and clears the explosion image of the enemy that struck.
                if ((mPlayerFlashAnime == false) && (mPlayerFlashNumber < 2))
                {
                    Battle.mPlayer.Image_S = 0;
                    mPlayerFlashAnime = true;
                }

                else if ((mPlayerFlashAnime == true) && (mPlayerFlashNumber < 2))
                {
                    Battle.mPlayer.Image_S = 1;
                    mPlayerFlashAnime = false;
                    mPlayerFlashNumber++;

                    if (mPlayerFlashNumber == 2)
                    {
                        Battle.PlayerTurn = true;
                        Battle.mEnemy[KeyAction.EnemyArrayNumber].mExplosionImage = false;
                        mMarkAnime = true;
                    }
                }

                tm_Check5 = 0;
            }

            // Ends the battle after 30 ticks of mReturnTitle. A win or escape returns to the map,
            // and anything else goes to the title.
            if (tm_Check6 == 30)
            {
                if ((Result.Win == true) || (Result.Escape == true))
                {
                    Program.MapScene = true;
                    Result.Win = false;
                    Result.Escape = false;
                    // Copied before the refill below, so the map keeps the damage taken in battle.
                    Map.HP = Battle.mPlayer.mHP;
                    StatusBar.Update(Map.HP);
                }

                else
                {
                    Program.TitleScene = true;
                    Result.Lose = false;
                }

                // Every fighter is restored to full and its bar refreshed, so the next battle
                // starts fresh.
                Battle.mPlayer.mHP = Battle.mPlayer.mMHP;
                Battle.mPlayer.mMP = Battle.mPlayer.mMMP;

                for (int i = 0; i < Battle.mEnemy.Length; i++)
                {
                    Battle.mEnemy[i].mHP = Battle.mEnemy[i].mMHP;
                    Battle.mEnemy[i].mMP = 0;
                    Battle.mEnemy[i].mExplosion = false;
                    Battle.mHPBar[i + 1].BarHPupdate(Battle.mEnemy[i].mHP, Battle.mEnemy[i].mMP);
                }

                Battle.mHPBar[0].BarHPupdate(Battle.mPlayer.mHP, Battle.mPlayer.mMP);

                // Keeps the first two draw entries and removes the sprites and bars that follow
                // them.
                Battle.mBattleDraw.RemoveRange(2, Battle.mEnemy.Length + Battle.mHPBar.Length);
                MessageLog.mAttack = true;
                MessageLog.mDefense = false;
                MessageLog.mEscape = false;
                // Puts the command marker back on the first battle command.
                MessageLog.mMark_Y = 393;

                Battle.EndTurn = false;
                Program.BattleScene = false;

                mReturnTitle = false;

                tm_Check6 = 0;
            }

            // Counter increments come last, so a block fires no earlier than the tick after its
            // counter reaches the threshold.
            if ((mMarkAnime == true) && (Battle.EndTurn == false))
            {
                tm_Check0++;
            }

            if ((Battle.PlayerTurn == false) && (Battle.EndTurn == false))
            {
                tm_Check1++;
            }

            if ((Battle.PlayerAttack == true) && (Battle.EndTurn == false))
            {
                tm_Check2++;
            }

            if ((Battle.PlayerTurn == false) && (mAttackAnimeEnemy == true) && (Battle.EndTurn == false))
            {
                tm_Check3++;
            }

            if ((mEnemyFlashNumber <= 2) && (Battle.EndTurn == false))
            {
                tm_Check4++;
            }

            if ((mPlayerFlashNumber < 2) && (Battle.EndTurn == false))
            {
                tm_Check5++;
            }

            if (mReturnTitle == true)
            {
                tm_Check6++;
            }
        }
    }

    /// <summary>
    /// Shared drawing resources, created when the Resource class is first used; a missing image
    /// file makes that first use throw.
    /// </summary>
    class Resource
    {
        /// <summary>
        /// Two rectangles of the same size, the second shifted 5 px left and 2 px up.
        /// </summary>
        public static Rectangle[] Rect = { new Rectangle(5 * 56 + 0, 252, 325, 50), new Rectangle(5 * 56 - 5, 250, 325, 50) };

        public static SolidBrush[] sb = { new SolidBrush(Color.Black), 
                                         new SolidBrush(Color.White), 
                                         new SolidBrush(Color.Red),
                                         new SolidBrush(Color.Green) };

        public static Font[] f = { new Font("BIZ UDB ゴシック", 32f),
                                   new Font("BIZ UDB ゴシック", 100f)};

        public static Bitmap[] bm = {
             new Bitmap("battle_Back.png"),
             new Bitmap("explosion_0.png")
        };

        public static Bitmap[] CharaBM = {
             new Bitmap("enemy_0.png"),/*配列番号*/
             new Bitmap("enemy_1.png"),/*配列番号*/
             new Bitmap("player_0.png"),/*配列番号*/
             new Bitmap("player_1.png"),/*配列番号*/
    };
    }
