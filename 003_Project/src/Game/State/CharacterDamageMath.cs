/*
 * Combat formulas. Attack and defense numbers are built from stats and equipment bonuses, then
 * combined into a randomised damage value of at least 1.
 */
namespace Moe_Dun2.Game.State
{
    internal static class CharacterDamageMath
    {
        /// <summary>
        /// 攻撃力を計算して戻り値として返す。
        /// </summary>
        /// <param name="attackerPower">攻撃するキャラクターの力</param>
        /// <param name="attackerWeaponPlusNumber">攻撃するキャラクターの武器の攻撃力</param>
        /// <returns>攻撃力</returns>
        internal static float GetAttackNumber(int attackerPower, int attackerWeaponPlusNumber)
        {
            // The int product is divided as a float: power 10 with weapon bonus 4 gives 10 + 40/20
            // = 12.
            return attackerPower + attackerPower * attackerWeaponPlusNumber / 20f;
        }

        /// <summary>
        /// 防御力を計算して戻り値として返す。
        /// </summary>
        /// <param name="targetGuard">攻撃されるキャラクターの守</param>
        /// <param name="targetShieldPlusNumber">攻撃されるキャラクターの盾の防御力</param>
        /// <returns>防御力</returns>
        internal static float GetDefenseNumber(int targetGuard, int targetShieldPlusNumber)
        {
            // Guard 10 with shield bonus 2 gives 2 + 1 = 3.
            return targetGuard / 5f + targetShieldPlusNumber / 2f;
        }

        /// <summary>
        /// ダメージを計算して戻り値として返す。
        /// </summary>
        /// <param name="attackNumber">攻撃力</param>
        /// <param name="defenceNumber">防御力</param>
        /// <returns>ダメージ</returns>
        internal static float GetDamageNumber(float attackNumber, float defenceNumber)
        {
            // Defense works as a percentage cut. Attack 12 against defense 3 gives 11.64 before
            // the random factor. Defense of 100 or more leaves nothing, so the floor of 1 applies.
            float ret = (attackNumber - attackNumber * defenceNumber / 100) * GetDamagePercent();
            if (ret < 1) ret = 1; //ダメージは１から
            return ret;
        }

        /// <summary>
        /// ダメージの割合を％で戻り値として返す。
        /// </summary>
        /// <returns>ダメージの割合</returns>
        internal static float GetDamagePercent()
        {
            // Next excludes its upper bound, so the factor runs from 0.80 to 1.19.
            return Randomizer.Instance.Next(80, 120) / 100f;
        }
    }
}
