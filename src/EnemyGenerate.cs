/*
 * Builds the enemy array and its HP bars for a battle from binary data files. For each enemy it
 * picks random indices and reads the enemy list to get a name. It then reads that name's image
 * file and status file, and in each read loop the last record read wins. Battle.mHPBar gets one
 * slot more than the enemy count; slot 0 is left for the player's bar, which this constructor does
 * not create.
 */
using System;
using System.IO;

// 敵を生成するクラス
internal class EnemyGenerate
{
    // エネミーリストファイルを操作するための変数
    private string data1_1;

    // 各エネミーファイルを操作するための変数
    private int data2_1;
    private int data2_2;
    private int data2_3;

    // 敵ステータスファイルを操作するための変数
    private int data3_1;
    private int data3_2;
    private int data3_3;

    private Random r = new Random();

    // 敵生成
    public EnemyGenerate(int idx)
    {
        // Both arrays are replaced with new ones, so earlier enemies and bars are no longer
        // referenced from Battle.
        Battle.mEnemy = new Character[idx];
        Battle.mHPBar = new HPBar[Battle.mEnemy.Length + 1];

        for (int i = 0; i < idx; i++)
        {
            // Next(0,2)+1 yields 1 or 2, and Next(0,4)+1 yields 1 to 4. The state value is also
            // passed as the enemy's level.
            int name = r.Next(0,2) + 1;             // エネミー名決定
            int state = r.Next(0,4) + 1;            // エネミーステータス決定
            
            /////////////////////////////////////////////////////////////////////////////
            // エネミーリストファイルからランダムで名前を決定する
            string TLpath = "エネミーリスト.txt";                 // 読み込み用ファイルパス

            // ファイルストリーム作成(ファイルを読み込む専用のストリーム)
            using (BinaryReader br = new BinaryReader(
                new FileStream(TLpath, FileMode.Open)))
            {
                // ファイルから敵の名前を読み込む
                for (int j = 0; j < name; j++)
                {
                    // ReadString reads length-prefixed strings, and the loop keeps the last one
                    // read, so a name value of 2 selects the second entry.
                    data1_1 = br.ReadString();
                }
            }

            /////////////////////////////////////////////////////////////////////////////
            // エネミー情報フォルダから敵の情報を取得
            string IMGpath = data1_1 + ".txt";                   // 読み込み用ファイルパス

            // ファイルストリーム作成(ファイルを読み込む専用のストリーム)
            using (BinaryReader br = new BinaryReader(
                new FileStream(IMGpath, FileMode.Open)))
            {
                // 情報を読み込む
                data2_1 = br.ReadInt32();   // 画像番号
                data2_2 = br.ReadInt32();   // off_x
                data2_3 = br.ReadInt32();   // off_y
            }

            /////////////////////////////////////////////////////////////////////////////
            // エネミーステータスフォルダから敵のステータスをランダムで取得
            string SCpath = data1_1 + "_ステータス" + ".txt";   // 読み込み用ファイルパス

            // ファイルストリーム作成(ファイルを読み込む専用のストリーム)
            using (BinaryReader br = new BinaryReader(
                new FileStream(SCpath, FileMode.Open)))
            {
                // ファイルから敵のステータスを読み込む
                for (int j = 0; j < state; j++)
                {
                    // Each status record is three Int32 values. Reading state records and keeping
                    // the last one selects record number state; for example, state 3 passes over
                    // two records.
                    data3_1 = br.ReadInt32();   // 最大HP
                    data3_2 = br.ReadInt32();   // 最大MP
                    data3_3 = br.ReadInt32();   // 攻撃力
                }
            }

            /////////////////////////////////////////////////////////////////////////////

            if (idx == 1)
            {
                // A single enemy is placed at x 615, and its bar sits at y 50, 15 px above the
                // sprite.
                Battle.mEnemy[0] = new Character(data1_1, data2_1, state,
                    data3_1, data3_2, data3_3, 615, 65, data2_2, data2_3, true);
                Battle.mHPBar[1] = new HPBar(615, 50, Battle.mEnemy[0].mMHP
                    , Battle.mEnemy[0].mHP, Battle.mEnemy[0].mMMP, Battle.mEnemy[0].mMP);
            }
            else
            {
                // Several enemies are spaced 150 px apart starting at x 465, so i values 0, 1 and
                // 2 land at 465, 615 and 765.
                Battle.mEnemy[i] = new Character(data1_1, data2_1, state,
                    data3_1, data3_2, data3_3, i * 150 + 465, 65, data2_2, data2_3, true);
                Battle.mHPBar[i+1] = new HPBar(i * 150 + 465, 50, Battle.mEnemy[i].mMHP
                    , Battle.mEnemy[i].mHP, Battle.mEnemy[i].mMMP, Battle.mEnemy[i].mMP);
            }
        }
    }
}
