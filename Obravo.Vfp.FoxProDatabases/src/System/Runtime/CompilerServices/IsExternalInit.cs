namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Compiler-recognised marker for init-only setters, which net48 does not define.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal static class IsExternalInit
    {
    }
}
