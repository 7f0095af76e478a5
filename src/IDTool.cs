using System;

/// <summary>
/// Model ids are kind*100+level; level 0 stands for a kind that is not owned yet.
/// </summary>
public static class IDTool
{
    public static int GetModelKind(int modelId)
    {
        return modelId / 100;
    }

    public static int GetLevel(int modelId)
    {
        return modelId % 100;
    }

    /// <summary>
    /// One bar step a heart, a part heart counting as a step.
    /// </summary>
    public static int GetHPStep(float hp)
    {
        return (int)Math.Ceiling(hp);
    }
}
