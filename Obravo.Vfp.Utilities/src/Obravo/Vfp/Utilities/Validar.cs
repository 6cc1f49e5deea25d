/*
 * Validates a NIF by handing it to a new TinValidator through its generic IdNumberValidator base
 * and returning that validator's result unchanged.
 */
using Obravo.Vfp.IdNumbers;
using Obravo.Vfp.IdNumbers.Results;
using Obravo.Vfp.IdNumbers.Tin;


namespace Obravo.Vfp.Utilities;

public static class Validar
{
    public static IdNumberValidationResult ValidarNif(string nif)
    {
        IdNumberValidator<TinValidationResult, TinCalculationResult> validator = new TinValidator();
        return validator.Validate(nif);
    }
}
