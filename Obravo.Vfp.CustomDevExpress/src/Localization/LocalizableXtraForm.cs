/*
 * A dialog base form that localizes its contents on first load and again whenever the shared
 * LocalizationService raises CultureChanged. Culture changes are ignored until a first pass has
 * completed. Subclasses override ApplyLocalization and may cancel a pass by returning false from
 * OnBeforeLocalize.
 */
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Obravo.Vfp.CustomDevExpress.Localization
{
    public class LocalizableXtraForm : XtraForm
    {
        #region Private-Members

        /// <summary>
        /// Set only after ApplyLocalization finishes, so culture changes are ignored until a first
        /// pass succeeds.
        /// </summary>
        private bool _isLocalized;

        #endregion Private-Members
        #region Public-Konstruktoren

        public LocalizableXtraForm()
        {
            InitializeComponent();
            LocalizationService.Instance.CultureChanged += OnCultureChanged;
        }

        #endregion Public-Konstruktoren

        private void InitializeComponent()
        {
            SuspendLayout();
            // 
            // LocalizableXtraForm
            // 
            Appearance.Options.UseFont = true;
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowOnly;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = true;
            MinimizeBox = true;
            MaximizeBox = true;
            ClientSize = new Size(300, 300);
            Font = new Font("Segoe UI", 9F);
            Name = "LocalizableXtraForm";
            this.Text = "LocalizableXtraForm";
            ResumeLayout(false);
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!DesignMode && !_isLocalized)
            {
                Localize();
            }
        }

        private void OnCultureChanged(System.Globalization.CultureInfo culture)
        {
            if (!DesignMode && _isLocalized)
            {
                Localize();
            }
        }
        public void Localize()
        {
            if (DesignMode) return;
            if (!OnBeforeLocalize()) return;

            // Cleared during the pass, so a throwing ApplyLocalization leaves the form marked
            // unlocalized.
            _isLocalized = false;

            ApplyLocalization();

            _isLocalized = true;

            OnAfterLocalize();
        }

        #region Protected-Methoden

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaching stops the singleton's event from reaching a disposed form.
                LocalizationService.Instance.CultureChanged -= OnCultureChanged;
            }
            base.Dispose(disposing);
        }

        protected virtual bool OnBeforeLocalize() => true;

        protected virtual void ApplyLocalization()
        {
        }

        protected virtual void OnAfterLocalize()
        {
        }

        #endregion Protected-Methoden
    }
}
