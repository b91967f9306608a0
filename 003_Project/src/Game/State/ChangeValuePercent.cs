namespace Moe_Dun2.Game.State
{
    /// <summary>
    /// 変化量の割合用。
    /// </summary>
    public enum ChangeValuePercent
    {
        /// <summary>
        /// 1 * 0.5
        /// </summary>
        Half,

        /// <summary>
        /// 1 * 1
        /// </summary>
        Normal,

        /// <summary>
        /// 1 * 2
        /// </summary>
        Twice,
    }
}
