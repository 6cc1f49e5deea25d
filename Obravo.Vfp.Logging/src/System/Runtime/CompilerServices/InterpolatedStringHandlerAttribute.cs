/*
 * Marks a class or struct that the compiler may use as a custom handler when an interpolated
 * string is passed where that type is expected.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal sealed class InterpolatedStringHandlerAttribute : Attribute
    {

        public InterpolatedStringHandlerAttribute()
        {
        }
    }
}
