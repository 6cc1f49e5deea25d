/*
 * The compiler makes the marked static method run once, before other code in its module is first
 * used.
 */
namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method, Inherited = false), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal sealed class ModuleInitializerAttribute : Attribute
    {

        public ModuleInitializerAttribute()
        {
        }
    }
}
