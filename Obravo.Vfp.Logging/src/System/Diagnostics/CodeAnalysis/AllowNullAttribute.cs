/*
 * Nullable analysis finds this attribute by its full name, and it lets null be assigned to the
 * marked target.
 */
namespace System.Diagnostics.CodeAnalysis
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, Inherited = false), ExcludeFromCodeCoverage]
    internal sealed class AllowNullAttribute : Attribute
    {
        public AllowNullAttribute()
        {
        }
    }
}
