/*
 * Pins the template engine's rules: each {{Name}} placeholder is replaced by its value, and
 * placeholders whose value is null or whose braces hold spaces stay literal. Extra variables are
 * ignored unless validation asks for unused ones. Missing names are reported once each, in order
 * of first use. A blank template comes back unchanged even with null variables.
 */
using System;
using System.Collections.Generic;
using Obravo.Vfp.Mail;
using Xunit;

namespace Security.Tests.Mail
{
    public class TextTemplateEngineTests
    {
        [Fact]
        public void Render_ReplacesEveryPlaceholder_NullValueOrSpacedNameStaysLiteral()
        {
            var engine = new TextTemplateEngine("Hola {{Nom}}, {{Nom}}! Total {{Import}} {{ Nom }}");

            var text = engine.Render(new Dictionary<string, string> { ["Nom"] = "Anna", ["Import"] = null, ["Extra"] = "x" });

            Assert.Equal("Hola Anna, Anna! Total {{Import}} {{ Nom }}", text);
        }

        [Fact]
        public void Render_MissingVariables_ThrowsNamingEachOnce()
        {
            var engine = new TextTemplateEngine("{{A}} {{B}} {{A}} {{C}}");

            // A appears twice but is listed once, and B is supplied, giving {{A, C}}.
            var ex = Assert.Throws<InvalidOperationException>(() => engine.Render(new Dictionary<string, string> { ["B"] = "b" }));

            Assert.Equal("Missing variables: {{A, C}}", ex.Message);
        }

        [Fact]
        public void Validate_ReportsUnusedVariablesOnlyWhenAsked()
        {
            var engine = new TextTemplateEngine("{{A}}");
            var variables = new Dictionary<string, string> { ["A"] = "a", ["B"] = "b" };

            Assert.False(engine.Validate(variables).hasErrors);
            var (hasErrors, errors) = engine.Validate(variables, true);
            Assert.True(hasErrors);
            Assert.Equal(new[] { "Unused variables: {{B}}" }, errors);
        }

        [Theory]
        [InlineData("")]
        [InlineData(" \r\n ")]
        public void Render_BlankTemplate_ComesBackAsIs(string template)
            => Assert.Equal(template, new TextTemplateEngine(template).Render(null));
    }
}
