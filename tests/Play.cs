/*
 * Test harness that subclasses the game form so tests can call its key and paint handlers directly
 * and invoke its private timer handler by reflection. New wipes the static state between tests;
 * Fight builds a battle with fixed random rolls. Key, Tick and Draw move the game forward and
 * render it one step at a time, which is why the assembly attribute runs tests one after another.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// ゲームの窓。キーは OnKeyDown、時間はタイマーと同じ Program.timer で進め、そのたびに Invalidate と同じく描画する。
/// </summary>
class Play : Program
{
    /// <summary>
    /// Private instance method timer on Program, invoked with tm as the sender.
    /// </summary>
    static MethodInfo Timer = typeof(Program).GetMethod("timer", BindingFlags.NonPublic | BindingFlags.Instance);

    // static の状態を起動直後に戻してから窓を作る (画像とスキルは読み込んだまま)
    public static Play New()
    {
        foreach (Type t in typeof(Program).Assembly.GetTypes())
        {
            if (t == typeof(SkillList) || t == typeof(Resource))
                continue;
            // Nulling comes before rerunning the type initializer, so fields without an
            // initializer lose values left by an earlier test; for value types, SetValue with null
            // stores the default, such as 0 or false.
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                if (!f.IsLiteral && !f.IsInitOnly)
                    f.SetValue(null, null);
            t.TypeInitializer?.Invoke(null, null);
        }
        return new Play();
    }

    // マップでエンカウントした状態から n 体の敵との戦闘を始める。敵の攻撃は外れず 4 + 攻撃力
    public static Play Fight(int n, int hp = 100)
    {
        Play w = New();
        w.Key(Keys.Space);
        Map.HP = hp;
        StatusBar.Update(hp);
        // Roll(n - 1) fixes the encounter roll; once the battle scene is reached, every Next on
        // the battle timer's roll returns 4.
        MapTimer.r = new Roll(n - 1);
        MapTimer.Battle_Flag = true;
        w.TickUntil(() => BattleScene);
        TimerProgram.r = new Roll(4);
        return w;
    }

    public void Key(params Keys[] keys)
    {
        foreach (Keys k in keys)
        {
            OnKeyDown(new KeyEventArgs(k));
            // A full paint after each key runs the drawing code on every state the tests reach.
            Draw().Dispose();
        }
    }

    public void Tick(int n = 1)
    {
        for (int i = 0; i < n; i++)
        {
            Timer.Invoke(this, new object[] { tm, EventArgs.Empty });
            Draw().Dispose();
        }
    }

    public void TickUntil(Func<bool> done)
    {
        // At most 100 ticks are run; the assert fails the test if the condition still does not
        // hold.
        for (int i = 0; i < 100 && !done(); i++)
            Tick();
        Assert.True(done());
    }

    public Bitmap Draw()
    {
        // The bitmap uses the current ClientSize, so a test can resize the window before drawing.
        Bitmap b = new Bitmap(ClientSize.Width, ClientSize.Height);
        using (Graphics g = Graphics.FromImage(b))
            OnPaint(new PaintEventArgs(g, ClientRectangle));
        return b;
    }

    // マップ上部のステータスバーが表示している HP
    public static int Bar()
    {
        // Reads the status bar's private static HP field by reflection.
        return (int)typeof(StatusBar).GetField("HP", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
    }
}

// 決まった目を出す乱数
class Roll : Random
{
    private int mValue;
    public Roll(int value) { mValue = value; }
    /// <summary>
    /// Both bounds are ignored, so the fixed value is returned even when it lies outside [min,
    /// max).
    /// </summary>
    public override int Next(int min, int max) { return mValue; }
}
