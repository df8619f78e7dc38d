// ReSharper disable UnusedType.Global
// ReSharper disable UnusedMember.Global

// ReSharper disable once CheckNamespace
internal class EvreVexGalralinAspNetCoreRateLimitCore_ProcessedByFody
{
    /// <summary>
    /// Marker values recording the weaving tools applied to this assembly; nothing reads them at
    /// runtime.
    /// </summary>
    internal const string FodyVersion ="6.9.2.0";
    internal const string ConfigureAwait ="3.3.2.0";
}
