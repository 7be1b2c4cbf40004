/*
 * Counts ticks after death, then returns to the title with HP restored to its maximum.
 */
using System.Windows.Forms;

internal class ProgramTimer {
    public static bool DeathFlag = false;
    public static int DeathLimit = 0;
    public static void Timer_Tick() {
        // DeathLimit reaches 5 after five flagged ticks, so the reset happens on the sixth.
        if (DeathLimit == 5) {   //HPが0になってから5回
            Program.TitleScene = true;
            Program.MapScene = false;
            Program.BattleScene = false;
            Map.HP = Map.MHP;
            StatusBar.Update(Map.HP);
            DeathFlag = false;
            DeathLimit = 0;
        }
        if (DeathFlag)
            DeathLimit++;
    }
}
