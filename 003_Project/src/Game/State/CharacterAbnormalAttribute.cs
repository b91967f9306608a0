/*
 * Attaches a display name and a turn count to each CharacterAbnormal value, and looks them up by
 * reflection with a cache per value.
 */
using System;
using System.Collections.Generic;

namespace Moe_Dun2.Game.State
{
    /// <summary>
    /// ユーザー定義属性を作成。
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    internal sealed class CharacterAbnormalAttribute : Attribute
    {
        /// <summary>
        /// 表示名を格納しておく。
        /// </summary>
        internal readonly string Name;

        /// <summary>
        /// 状態異常のターン数を格納しておく。
        /// </summary>
        internal readonly int TurnCount;

        /// <summary>
        /// コンストラクタ。
        /// </summary>
        /// <param name="name">格納する値</param>
        /// <param name="turnCount">格納する値</param>
        internal CharacterAbnormalAttribute(string name, int turnCount)
        {
            Name = name;
            TurnCount = turnCount;
        }

        /// <summary>
        /// キーとなる値で保持しているユーザー定義属性の
        /// インスタンスを返す。
        /// </summary>
        /// <param name="abnormal">キーとなる値</param>
        /// <returns>戻り値</returns>
        internal static CharacterAbnormalAttribute GetAttribute(CharacterAbnormal abnormal)
        {
            // The first request for a value reads the attribute on its enum field and stores it;
            // later requests come from the dictionary. For Sleep this finds the field named
            // "Sleep" and yields the name 眠 and a turn count of 3. A field without the attribute
            // caches null.
            if (!data.ContainsKey(abnormal))
            {
                var attributeType = typeof(CharacterAbnormalAttribute);
                var characterAbnormalType = abnormal.GetType();
                // A value with no declared member has no field, so GetField returns null and
                // GetCustomAttribute throws ArgumentNullException.
                var fieldInfo = characterAbnormalType.GetField(abnormal.ToString());
                var attribute = Attribute.GetCustomAttribute(fieldInfo, attributeType);
                data.Add(abnormal, attribute as CharacterAbnormalAttribute);
            }
            return data[abnormal];
        }

        /// <summary>
        /// ユーザー定義属性のインスタンスを保持しておく場所。
        /// </summary>
        private static readonly Dictionary<CharacterAbnormal, CharacterAbnormalAttribute> data = new Dictionary<CharacterAbnormal, CharacterAbnormalAttribute>();
    }
}
