/*
 * Builds a fixed table of enemy stats from a CSV resource embedded in this assembly and exposes it
 * through the static Array collection. The table is filled by a static field initializer the first
 * time EnemyData is used. LoadArray passes the resource name, the row count and a row-mapping
 * lambda to ResourceLoader.LoadDataResource. That loader splits each line on commas, and the
 * lambda turns the columns into an EnemyData.
 */
using System;
using System.Collections.ObjectModel;

namespace Moe_Dun2.Resource
{
    /// <summary>
    /// 敵のデータを提供します。
    /// </summary>
    public sealed class EnemyData
    {
        // それぞれの項目にかかる定数
        const int length = 66;
        const string fileName = "Moe_Dun2.Resource.内部リソース.データ.敵データ.csv";
        /// <summary>
        /// Column indexes start at 1, so column 0 of each split row is never read here.
        /// </summary>
        const int nameTag = 1;
        const int lvTag = 2;
        const int hpTag = 3;
        const int powerTag = 4;
        const int guardTag = 5;
        const int attackCountTag = 6;
        const int expTag = 7;

        #region プロパティ

        /// <summary>
        /// 名前を取得します。
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// レベルを取得します。
        /// </summary>
        public int Lv { get; internal set; }

        /// <summary>
        /// 体力を取得します。
        /// </summary>
        public int Hp { get; internal set; }

        /// <summary>
        /// 攻撃力を取得します。
        /// </summary>
        public int Power { get; internal set; }

        /// <summary>
        /// 防御力を取得します。
        /// </summary>
        public int Guard { get; internal set; }

        /// <summary>
        /// 攻撃回数を取得します。
        /// </summary>
        public int AttackCount { get; internal set; }

        /// <summary>
        /// 獲得経験値を取得します。
        /// </summary>
        public int Exp { get; internal set; }

        #endregion

        /// <summary>
        /// Instances are created inside this assembly by the object initializer in LoadArray, which
        /// fills the internal setters.
        /// </summary>
        internal EnemyData() { }

        /// <summary>
        /// すべての敵のデータが格納された配列を取得します。
        /// </summary>
        public static readonly ReadOnlyCollection<EnemyData> Array = LoadArray();

        static ReadOnlyCollection<EnemyData> LoadArray()
        {
            // Every numeric column goes through int.Parse, so a blank or non-numeric cell throws
            // during static initialization and surfaces as a TypeInitializationException on first
            // access to EnemyData; the row index i is ignored.
            return ResourceLoader.LoadDataResource(fileName, length, (str, i) =>
                new EnemyData
                {
                    Name = str[nameTag],
                    Lv = int.Parse(str[lvTag]),
                    Hp = int.Parse(str[hpTag]),
                    Power = int.Parse(str[powerTag]),
                    Guard = int.Parse(str[guardTag]),
                    AttackCount = int.Parse(str[attackCountTag]),
                    Exp = int.Parse(str[expTag])
                });
        }
    }
}
