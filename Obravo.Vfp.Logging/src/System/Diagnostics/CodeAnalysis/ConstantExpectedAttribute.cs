/*
 * Marks a parameter whose argument analyzers expect to be a compile-time constant, optionally
 * bounded by Min and Max.
 */
namespace System.Diagnostics.CodeAnalysis
{
    [AttributeUsage(AttributeTargets.Parameter, Inherited = false), ExcludeFromCodeCoverage]
    internal sealed class ConstantExpectedAttribute : Attribute
    {
        public object? Min { get; set; }
        public object? Max { get; set; }

        public ConstantExpectedAttribute()
        {
        }
    }
}
