namespace EvreVex.Galralin.AspNetCoreRateLimit;

/// <summary>
/// Represents a Rate Limit type.
/// </summary>
[Flags]
public enum RateLimitType
{
    IP = 0x1,
    Client = 0x2,

    /// <summary>
    /// Flag values combine, so All matches both IP and client checks.
    /// </summary>
    All = IP | Client
}
