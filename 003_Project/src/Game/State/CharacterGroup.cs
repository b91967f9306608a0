/*
 * Keeps the shared player state and a fixed group of four enemy states as statics. The enemy
 * group's constructor fills every slot with an enemy-type state and resets it. Init resets every
 * slot again, which empties the whole group.
 */
using System;
namespace Moe_Dun2.Game.State
{
    public sealed class CharacterGroup
    {
        /// <summary>
        /// 敵のパーティ人数。
        /// </summary>
        private const int enemyLength = 4;

        /// <summary>
        /// プレイヤーのパーティの状態を返す。
        /// </summary>
        internal static CharacterState Player = new CharacterState(CharacterStateType.Player);

        /// <summary>
        /// 敵のパーティの状態を返す。シングルトン。
        /// </summary>
        internal static CharacterGroup Enemies = new CharacterGroup(enemyLength);

        /// <summary>
        /// パーティを格納しておく配列。
        /// </summary>
        public CharacterState[] Array;

        /// <summary>
        /// Leaves Array null; only the constructor that takes a length fills it.
        /// </summary>
        private CharacterGroup() { }

        /// <summary>
        /// 敵のパーティの人数を指定し、インスタンスを初期化する。
        /// </summary>
        /// <param name="length">敵の人数</param>
        private CharacterGroup(int length)
        {
            Array = new CharacterState[length];
            for (int i = 0; i < Array.Length; i++)
            {
                Array[i] = new CharacterState(CharacterStateType.Enemy);
            }
            Init();
        }

        /// <summary>
        /// パーティを初期化する。
        /// </summary>
        internal void Init()
        {
            // Each enemy slot returns to the empty state, with ID -1 and 0 HP.
            foreach (var item in Array)
            {
                item.Init();
            }
        }

        /// <summary>
        /// indexで指定されたパーティの状態を返す。
        /// </summary>
        /// <param name="index">添字</param>
        /// <returns>指定されたパーティの状態</returns>
        internal CharacterState this[int index]
        {
            // Indexes the array directly, so an index outside 0..Length-1 throws
            // IndexOutOfRangeException.
            get { return Array[index]; }
        }

        /// <summary>
        /// 敵のパーティの人数を返す。
        /// </summary>
        internal int Length
        {
            get { return Array.Length; }
        }
    }
}
