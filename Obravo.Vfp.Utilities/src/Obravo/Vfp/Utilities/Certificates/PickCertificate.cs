/*
 * Shows a dialog where the user loads an X.509 certificate from the current user's personal store
 * or from a file, reads its details as HTML in a scrollable label, and then accepts or cancels.
 * Both load buttons go through SetCertificate, which stores CurrentCertificate, rewrites the label
 * and enables Accept only while a certificate is held. The label height is recomputed whenever its
 * text changes. The panel color follows the default skin.
 */
using System;
using System.Drawing;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.Utils.Controls;
using DevExpress.XtraEditors;
using Obravo.Vfp.Utilities.Properties;

namespace Obravo.Vfp.Utilities.Certificates
{
	public partial class PickCertificate : CustomDevExpress.Localization.LocalizableXtraForm
	{
		#region Data

		public X509Certificate2 CurrentCertificate { get; private set; }

		#endregion

		public PickCertificate(): this(null)
		{
		}
		
		public PickCertificate(X509Certificate2 certificate)
		{
			InitializeComponent();
			layPrincipal.AllowCustomization = false;
			CertificateInfoLabelSetup();
			// Set after the label setup; UpdateControlsState then leaves Accept disabled when no
			// certificate was passed.
			CurrentCertificate = certificate;
			UpdateControlsState();
		}

		protected override void ApplyLocalization()
		{
			Text = Texts.PickCertificate_Caption;
			btnLoadCertificateFromStore.Text = Texts.PickCertificate_BtnLoadCertificateFromStore;
			btnLoadCertificateFromDisk.Text = Texts.PickCertificate_BtnLoadCertificateFromDisk;
			btnAccept.Text = Texts.PickCertificate_BtnAccept;
			btnCancel.Text = Texts.PickCertificate_BtnCancel;
			// A missing certificate gets the placeholder text here rather than the "no certificate
			// loaded" text from RefreshCertificateInfo.
			if (CurrentCertificate == null)
			{
				lblCertificateInfo.Text = Texts.PickCertificate_LblCertificateInformationWillBeDisplayedHere;
			}
			else
			{
				RefreshCertificateInfo();
			}
		}

		protected override void OnAfterLocalize()
		{
			// Localization may change the label text, so its height is measured again.
			AdjustLabelSize();
		}
		
		protected void CertificateInfoLabelSetup()
		{
			// Subscribes to the static default look-and-feel so the panel color is redone when the
			// skin changes; Dispose removes the handler.
			UserLookAndFeel.Default.StyleChanged += DefaultOnStyleChanged;
			AdjustLabelSize();
			AdjustLabelColor();
		}

		private void DefaultOnStyleChanged(object sender, EventArgs e)
		{
			AdjustLabelColor();
		}

		private void AdjustLabelSize()
		{
			try
			{
				using (Graphics g = lblCertificateInfo.CreateGraphics())
				{
					// Wraps at the label width less twice the horizontal padding: with 10 on each
					// side, 470 - 40 = 430.
					var stringSize = g.MeasureString(lblCertificateInfo.Text, lblCertificateInfo.Font, lblCertificateInfo.Width - lblCertificateInfo.Padding.Horizontal * 2);
					// A measured 57.4 gives 57 + 40 = 97, which is raised to the 100 minimum.
					lblCertificateInfo.Height = Math.Max((int)stringSize.Height + lblCertificateInfo.Padding.Vertical * 2, 100);
				}
			}
			catch
			{
				// ignored
			}
			// Runs even when measuring throws, so the scroll area is still redrawn.
			sclLblCertificateInfo.Refresh();
		}

		private void AdjustLabelColor()
		{
			// Reads the "Paint High" color of the default palette of the current skin.
			sclLblCertificateInfo.BackColor = CommonSkins.GetSkin(UserLookAndFeel.Default).SvgPalettes[Skin.DefaultSkinPaletteName]["Paint High"].Value;
		}

		private void SetCertificate(X509Certificate2 certificate)
		{
			// The order matters: the certificate is stored first, so the label text and the Accept
			// state both read the new value.
			CurrentCertificate = certificate;

			RefreshCertificateInfo();

			UpdateControlsState();
		}

		protected void UpdateControlsState()
		{
			btnAccept.Enabled = CurrentCertificate != null;
		}

		private void btnLoadCertificateFromStore_Click(object sender, EventArgs e)
		{
			// If the helper returns null, the certificate is cleared and Accept is disabled.
			SetCertificate(CertificateHelper.LoadFromStoreInteractive(StoreName.My, StoreLocation.CurrentUser));
		}
		
		private void btnLoadCertificateFromDisk_Click(object sender, EventArgs e)
		{
			SetCertificate(CertificateHelper.LoadFromFileInteractive(out _, this));
		}

		private void RefreshCertificateInfo()
		{
			if (CurrentCertificate == null)
			{
				lblCertificateInfo.Text = Texts.PickCertificate_LblCertificateInfo_NoCertificateLoaded;
			}
			else
			{
				lblCertificateInfo.Text = CertificateHelper.CertificateInfoToHtml(CurrentCertificate);
			}
			AdjustLabelSize();
		}

		private void btnAccept_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
	}
}
