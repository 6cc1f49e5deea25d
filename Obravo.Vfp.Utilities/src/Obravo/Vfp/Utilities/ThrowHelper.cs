/*
 * Null-argument guard whose exception names the caller's argument expression, which the compiler
 * fills in through CallerArgumentExpression.
 */
using System;
using System.Runtime.CompilerServices;


namespace Obravo.Vfp.Utilities;

public static class ThrowHelper
{
    public static void ThrowIfNull(object? param,
        [CallerArgumentExpression(nameof(param))] string paramName = null)
    {
        if (param == null)
        {
            throw new ArgumentNullException(paramName);
        }
    }
}
