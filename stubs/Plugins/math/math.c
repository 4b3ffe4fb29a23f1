/* Stand-in for the game's native battle-maths plug-in "math" (BattleFormula's DllImport t1/t2).
 * It is not the original formula: a plain, monotonic one written from the callers' names.
 * t1 = normalAttack(attack, armor, arPenetrate): physical damage, attack scaled down by the armour left
 *      after penetration; t2 = magicAttack(magicStrength, magicDefence): magic damage, the same against
 *      magic defence. Never negative. */

static float nonneg(float v) { return v > 0.0f ? v : 0.0f; }

float t1(float attack, float armor, float arPenetrate)
{
    return nonneg(attack) * 100.0f / (100.0f + nonneg(armor - arPenetrate));
}

float t2(float magicStrength, float magicDefence)
{
    return nonneg(magicStrength) * 100.0f / (100.0f + nonneg(magicDefence));
}
