namespace System.Diagnostics.CodeAnalysis
{
    // <summary>Specifies that null is allowed as an input even if the corresponding type disallows it.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter,
        Inherited = false)]
    [ExcludeFromCodeCoverage]
    internal sealed class AllowNullAttribute : Attribute
    {
        /// <summary>
        /// The compiler matches this attribute by full name, so the System namespace must stay.
        /// </summary>
        public AllowNullAttribute()
        {
        }
    }
}
