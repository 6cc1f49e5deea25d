/*
 * Internal definition of the attribute the C# compiler emits on ref readonly parameters, hidden
 * from editor completion by EditorBrowsable Never.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Parameter, Inherited = false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal sealed class RequiresLocationAttribute : Attribute
    {
        public RequiresLocationAttribute()
        {
        }
    }
}
