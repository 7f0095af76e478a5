/// <summary>
/// High quality plays the elastic tweens and the extra particles.
/// </summary>
public static class QualitySetting
{
    public static bool IsHighQuality = true;
}
