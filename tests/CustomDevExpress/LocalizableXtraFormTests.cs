/*
 * Tests when LocalizableXtraForm runs ApplyLocalization, using a subclass that counts passes and
 * records the UI culture seen in each. A culture change before the form is shown causes no pass,
 * showing the form causes one, and a later SetCulture causes another under the new culture. The
 * thread's previous UI culture is restored in finally because SetCulture changes process-wide
 * defaults.
 */
using System.Globalization;
using System.Threading;
using Obravo.Vfp.CustomDevExpress.Localization;
using Xunit;

namespace Security.Tests.CustomDevExpress;

[Collection("Global state")]
public class LocalizableXtraFormTests
{
    private sealed class CountingForm : LocalizableXtraForm
    {
        public int Passes;
        public string LastCulture;

        protected override void ApplyLocalization()
        {
            Passes++;
            LastCulture = CultureInfo.CurrentUICulture.Name;
        }
    }

    [Fact]
    public void Form_LocalizesOnLoadAndAfterSetCulture_NotBeforeItLoads()
    {
        var before = Thread.CurrentThread.CurrentUICulture;
        try
        {
            using var form = new CountingForm();
            LocalizationService.Instance.SetCulture("es");
            Assert.Equal(0, form.Passes);
            // SetCulture("es") resolves the neutral name to es-ES, and the service, the default
            // thread UI culture and the current thread's culture all end up on that same culture.
            Assert.Equal("es-ES", LocalizationService.Instance.GetCulture().Name);
            Assert.Equal("es-ES", CultureInfo.DefaultThreadCurrentUICulture.Name);
            Assert.Equal("es-ES", Thread.CurrentThread.CurrentCulture.Name);

            form.Show();
            Assert.Equal(1, form.Passes);

            LocalizationService.Instance.SetCulture("ca");
            // A second SetCulture on a shown form must re-run localization at once, and the
            // culture it sees is ca-ES, not es-ES.
            Assert.Equal(2, form.Passes);
            Assert.Equal("ca-ES", form.LastCulture);

            form.Close();
        }
        finally
        {
            LocalizationService.Instance.SetCulture(before.Name);
        }
    }
}
