/*
 * Keeps a fixed row of 30 item slots behind one static instance. Callers read slots by index,
 * count the filled ones, and use Sort to pack them.
 */
using System;
using Moe_Dun2.Resource;

namespace Moe_Dun2.Game.State
{
    public sealed class HasItemList
    {
        internal static HasItemList Instance = new HasItemList();

        const int length = 30;

        public ItemState[] Array;

        private HasItemList()
        {
            Array = new ItemState[length];
            for (int i = 0; i < Array.Length; i++)
            {
                // Each slot gets its own object here because Init then calls Init on every
                // element.
                Array[i] = new ItemState();
            }
            Init();
        }

        /// <summary>
        /// 状態を初期化します
        /// </summary>
        internal void Init()
        {
            foreach (var item in Array)
            {
                item.Init();
            }
        }

        internal ItemState this[int index]
        {
            get { return Array[index]; }
        }

        internal int Length
        {
            get { return Array.Length; }
        }

        /// <summary>
        /// アイテムを持っている数
        /// </summary>
        internal int HasItemCount
        {
            get
            {
                var hasItemCount = 0;
                System.Array.ForEach(Array, item =>
                {
                    // Empty slots stay in the array, so this counts slots whose IsNull is false
                    // rather than using the length.
                    if (!item.IsNull) hasItemCount++;
                });
                return hasItemCount;
            }
        }

        /// <summary>
        /// ソートします
        /// </summary>
        internal void Sort()
        {
            System.Array.Sort(Array, (item0, item1) =>
            {
                if (item0.ID == item1.ID)
                {
                    // With equal IDs, PlusNumber 1 against 3 gives 3-1=2, so the +3 item sorts
                    // first.
                    return item1.PlusNumber - item0.PlusNumber;
                }
                // Empty slots move to the end; the rest sort by ascending ID.
                if (item0.IsNull) return 1;
                if (item1.IsNull) return -1;
                return item0.ID - item1.ID;
            });
        }



    }
}
