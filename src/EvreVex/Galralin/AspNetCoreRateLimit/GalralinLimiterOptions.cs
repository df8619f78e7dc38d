namespace EvreVex.Galralin.AspNetCoreRateLimit;

/// <summary> Represents Options </summary>
public class GalralinLimiterOptions
{
    /// <summary>
    /// Limit Type
    /// </summary>
    public RateLimitType LimitType { get; set; } = RateLimitType.All;
}
