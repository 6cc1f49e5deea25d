using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Obravo.Vfp.Mail;

/// <summary>
/// Motor de plantillas de texto que reemplaza variables con formato {{variable}}
/// </summary>
public class TextTemplateEngine
{
    /// <summary>
    /// Only word characters are allowed between the braces, so "{{first name}}" or "{{ name }}" is
    /// never treated as a placeholder and stays literal.
    /// </summary>
    private static readonly Regex VariablePattern = new(@"\{\{(\w+)\}\}", RegexOptions.Compiled);

    /// <summary>
    /// Plantilla de entrada
    /// </summary>
    public string Template { get; set; } = string.Empty;

    /// <summary>
    /// Inicializa un nuevo motor de plantillas
    /// </summary>
    public TextTemplateEngine()
    {
    }

    /// <summary>
    /// Inicializa un nuevo motor de plantillas con una plantilla específica
    /// </summary>
    /// <param name="template">Plantilla de texto</param>
    public TextTemplateEngine(string template)
    {
        Template = template ?? throw new ArgumentNullException(nameof(template));
    }

    /// <summary>
    /// Renderiza la plantilla reemplazando las variables con los valores proporcionados
    /// </summary>
    /// <param name="variables">Diccionario con las variables y sus valores</param>
    /// <returns>Texto con las variables reemplazadas</returns>
    /// <exception cref="InvalidOperationException">Si hay variables faltantes</exception>
    public string Render(Dictionary<string, string> variables)
    {
        // An empty or whitespace template is returned as is, without checking the variables.
        if (string.IsNullOrWhiteSpace(Template))
        {
            return Template;
        }

        // Unused variables are ignored here; only missing ones stop rendering.
        var (hasErrors, errors) = Validate(variables, false);

        if (hasErrors)
        {
            throw new InvalidOperationException(string.Join(Environment.NewLine, errors));
        }

        return VariablePattern.Replace(Template, match =>
        {
            var key = match.Groups[1].Value;
            variables.TryGetValue(key, out var value);
            // Every placeholder was checked as present, but a key that maps to null leaves the
            // placeholder text unchanged.
            return value ?? match.Value;
        });
    }

    /// <summary>
    /// Valida que las variables proporcionadas coincidan con las de la plantilla
    /// </summary>
    /// <param name="variables">Diccionario con las variables a validar</param>
    /// <param name="validateUnusedVariables">Si es true, también valida variables no usadas</param>
    /// <returns>Tupla con error_flag y lista de errores</returns>
    public (bool hasErrors, List<string> errors) Validate(Dictionary<string, string> variables,
      bool validateUnusedVariables = false)
    {
        if (string.IsNullOrWhiteSpace(Template))
        {
            return (false, new List<string>());
        }

        var errors = new List<string>();
        var templateVariables = new HashSet<string>();

        // Extraer variables de la plantilla
        foreach (Match match in VariablePattern.Matches(Template))
        {
            // A HashSet means a placeholder repeated in the template is reported only once.
            templateVariables.Add(match.Groups[1].Value);
        }

        // Verificar variables faltantes
        var missingVars = templateVariables.Where(v => !variables.ContainsKey(v)).ToList();
        if (missingVars.Any())
        {
            // Five braces on each side produce two literal braces plus the interpolation, for
            // example "Missing variables: {{Name, Date}}".
            errors.Add($"Missing variables: {{{{{string.Join(", ", missingVars)}}}}}");
        }

        // Verificar variables no usadas (opcional)
        if (validateUnusedVariables)
        {
            // Key matching follows the dictionary's own comparer, while the set lookup here is
            // case-sensitive.
            var unusedVars = variables.Keys.Where(k => !templateVariables.Contains(k)).ToList();
            if (unusedVars.Any())
            {
                errors.Add($"Unused variables: {{{{{string.Join(", ", unusedVars)}}}}}");
            }
        }

        return (errors.Any(), errors);
    }
}
