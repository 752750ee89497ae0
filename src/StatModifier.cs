/*
 * Tracks a stat stage from -2 to 2 and maps it to a multiplier.
 */
using UnityEngine;

public class StatModifier
{
    public enum Stat
    {
        ATTACK,
        DEFENSE
    }
    public enum StatModificationResult
    {
        SUCCESS,
        TOO_LOW,
        TOO_HIGH
    }

    public int stage;
    private int minStage = -2;
    private int maxStage = 2;

    public StatModifier()
    {
        this.stage = 0;
    }

    /// <summary>
    /// Refuses only when the stage is already at a bound and the change pushes past it; otherwise
    /// it clamps, so stage 1 plus 3 becomes 2 and returns SUCCESS, while stage 2 plus 1 returns
    /// TOO_HIGH.
    /// </summary>
    public StatModificationResult ModifyStat(int stageModifier)
    {
        if (this.stage == this.minStage && stageModifier < 0)
        {
            return StatModificationResult.TOO_LOW;
        }
        if (this.stage == this.maxStage && stageModifier > 0)
        {
            return StatModificationResult.TOO_HIGH;
        }
        this.stage = Mathf.Clamp(this.stage + stageModifier, this.minStage, this.maxStage);

        return StatModificationResult.SUCCESS;
    }


    public float GetModifierValue()
    {
        if (this.stage == -2)
        {
            return 0.5f;
        }
        if (this.stage == -1)
        {
            return 0.67f;
        }
        if (this.stage == 0)
        {
            return 1f;
        }
        if (this.stage == 1)
        {
            return 1.5f;
        }
        if (this.stage == 2)
        {
            return 2f;
        }
        // Reached only when stage, a public field, was set outside -2 to 2; the multiplier is then
        // 0.
        return 0;
    }
}
