/*
 * Defines item categories and loads an item table from an embedded CSV. Each category carries two
 * attributes, a display name and a plus-value range. Reflection over the enum's fields builds two
 * lookups: display name to ItemType, and ItemType to its range attribute. LoadArray builds the
 * name lookup first, so each row's type text can be turned into an ItemType while
 * ResourceLoader.LoadDataResource maps rows to ItemData. Both tables are filled by static field
 * initializers when their class is first used.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Moe_Dun2.Resource
{
    /// <summary>
    /// アイテムの種類
    /// </summary>
    public enum ItemType
    {
        /// <summary>
        /// アイテムなし
        /// </summary>
        Null = 0,

        /// <summary>
        /// Null has neither attribute, so it is absent from both lookups built below.
        /// </summary>
        [ItemType("武器"), ItemDefaultPlusNumber(1, 11)]
        Weapon = 1,

        [ItemType("防具"), ItemDefaultPlusNumber(1, 11)]
        Shield = 2,

        /// <summary>
        /// The parameterless range attribute gives Min 0 and Max 0.
        /// </summary>
        [ItemType("装飾品"), ItemDefaultPlusNumber()]
        Ring = 3,

        [ItemType("本"), ItemDefaultPlusNumber(1, 4)]
        Book = 4,

        [ItemType("杖"), ItemDefaultPlusNumber(5, 11)]
        Wand = 5,

        [ItemType("消耗品"), ItemDefaultPlusNumber()]
        Expendable = 6,

        [ItemType("その他"), ItemDefaultPlusNumber()]
        Other = 7
    }

    /// <summary>
    /// アイテムのデータを提供します。
    /// </summary>
    public sealed class ItemData
    {
        /// <summary>
        /// Row count read after the header line.
        /// </summary>
        const int length = 71;
        const string fileName = "Moe_Dun2.Resource.内部リソース.データ.アイテムデータ.csv";
        const int itemTypeTag = 1;
        const int nameTag = 2;
        const int messageTag = 3;

        #region プロパティ

        /// <summary>
        /// アイテムの種類を取得します。
        /// </summary>
        public ItemType ItemType { get; internal set; }

        /// <summary>
        /// アイテムの名前を取得します。
        /// </summary>
        public string Name { get; internal set; }

        /// <summary>
        /// アイテムの説明を取得します。
        /// </summary>
        public string Message { get; internal set; }

        #endregion

        internal ItemData() { }

        static ReadOnlyCollection<ItemData> LoadArray()
        {
            var dict = CreateItemTypeDictionary();
            // dict throws KeyNotFoundException when a row's type text differs from every
            // ItemTypeAttribute name, so the CSV must use those exact strings.
            return ResourceLoader.LoadDataResource(fileName, length, (str, i) =>
                new ItemData
                {
                    ItemType = dict[str[itemTypeTag]],
                    Name = str[nameTag],
                    Message = str[messageTag],
                });
        }

        /// <summary>
        /// すべてのアイテムのデータが格納された配列を取得します。
        /// </summary>
        public static readonly ReadOnlyCollection<ItemData> Array = LoadArray();

        /// <summary>
        /// なぜか必要なので追加。
        /// </summary>
        static Dictionary<string, ItemType> CreateItemTypeDictionary()
        {
            var dict = new Dictionary<string, ItemType>();
            // GetFields also returns the enum's instance field value__, which has no attribute and
            // is skipped by the null check below.
            var fieldInfo = typeof(ItemType).GetFields();
            System.Array.ForEach(fieldInfo, info =>
            {
                var attr = Attribute.GetCustomAttribute(info, typeof(ItemTypeAttribute)) as ItemTypeAttribute;
                if (attr != null)
                    dict.Add(attr.Name, (ItemType)Enum.Parse(typeof(ItemType), info.Name));
            });

            return dict;
        }
    }

    /// <summary>
    /// アイテムの表示名
    /// </summary>
    internal sealed class ItemTypeAttribute : Attribute
    {
        internal readonly string Name;
        internal ItemTypeAttribute(string name) { Name = name; }
    }
    /// <summary>
    /// アイテムが強化されるときの範囲
    /// </summary>
    public sealed class ItemDefaultPlusNumberAttribute : Attribute
    {
        /// <summary>
        /// 下限
        /// </summary>
        public readonly int Min;
        /// <summary>
        /// 上限
        /// </summary>
        public readonly int Max;

        static Dictionary<ItemType, ItemDefaultPlusNumberAttribute> CreateArray()
        {

            var ary = new Dictionary<ItemType, ItemDefaultPlusNumberAttribute>();
            var fieldInfo = typeof(ItemType).GetFields();
            System.Array.ForEach(fieldInfo, info =>
            {
                var attr = Attribute.GetCustomAttribute(info, typeof(ItemDefaultPlusNumberAttribute));
                if (attr != null)
                {
                    // For example, the Wand field yields the key ItemType.Wand mapped to an
                    // attribute with Min 5 and Max 11.
                    ary.Add((ItemType)Enum.Parse(typeof(ItemType), info.Name), attr as ItemDefaultPlusNumberAttribute);
                }
            });
            return ary;
        }

        internal ItemDefaultPlusNumberAttribute(int min, int max) { Min = min; Max = max; }
        internal ItemDefaultPlusNumberAttribute() { Min = 0; Max = 0; }

        /// <summary>
        /// アイテムの+がつくを決める数
        /// </summary>
        public static readonly Dictionary<ItemType, ItemDefaultPlusNumberAttribute> Array = CreateArray();
    }
}
