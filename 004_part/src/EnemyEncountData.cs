/*
 * Reads the embedded CSV resource for one dungeon number and turns each data row into a Range
 * holding that row's integers after the first column.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Moe_Dun2.Resource
{
    /// <summary>
    /// 資料のDataを確認できます。
    /// </summary>
    public sealed class EnemyEncountData
    {
        public static EnemyEncountData Instance;

        static string GetFileName(int num) 
            => "Moe_Dun2.Resource.内部リソース.データ.敵出現データ(ダンジョン" + num + ").csv";

        /// <summary>
        /// 中身のArray
        /// </summary>
        public readonly List<Range> Array = new List<Range>();

        /// <summary>
        /// Encountのコンストラクタ
        /// </summary>
        /// <param name="dungeonNo">ダンジョンの階層</param>
        public EnemyEncountData(int dungeonNo)
        {
            var assembly = typeof(ResourceLoader).Assembly;
            // A missing resource name yields a null stream, and the StreamReader constructor then
            // throws.
            using (var stream = assembly.GetManifestResourceStream(GetFileName(dungeonNo)))
            using (var reader = new StreamReader(stream, Encoding.Default))
            {
                // Skips the header row so that only data rows are parsed.
                reader.ReadLine();

                while (reader.Peek() >= 0)
                {
                    // Quotes and commas are both separators and empty pieces are dropped, e.g.
                    // "\"x\",1,2" becomes ["x","1","2"].
                    var strs = reader.ReadLine().Split(new[] { ',', '"' }, StringSplitOptions.RemoveEmptyEntries);
                    var intList = new List<int>();
                    // Starting at 1 drops the first column, so the example row gives {1, 2}.
                    for (int i = 1; i < strs.Length; i++)
                    {
                        // A non-numeric field makes int.Parse throw, which aborts the whole load.
                        intList.Add(int.Parse(strs[i]));
                    }
                    Array.Add(new Range(intList.ToArray()));
                }
            }
        }

        public sealed class Range
        {
            internal Range(int[] array) { Array = array; }

            /// <summary>
            /// Rangeの配列
            /// </summary>
            public readonly int[] Array;
        }
    }
}
