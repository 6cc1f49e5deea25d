namespace Obravo.Vfp.Utilities.Certificates
{
	partial class PickCertificate
	{
		/// <summary>
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged -= DefaultOnStyleChanged;
			}
			base.Dispose(disposing);
		}

		#region Vom Windows Form-Designer generierter Code

		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung.
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Obravo.Vfp.Utilities.Certificates.PickCertificate));
			this.layPrincipal = new DevExpress.XtraLayout.LayoutControl();
			this.sclLblCertificateInfo = new DevExpress.XtraEditors.XtraScrollableControl();
			this.lblCertificateInfo = new DevExpress.XtraEditors.LabelControl();
			this.btnLoadCertificateFromDisk = new DevExpress.XtraEditors.SimpleButton();
			this.btnLoadCertificateFromStore = new DevExpress.XtraEditors.SimpleButton();
			this.btnAccept = new DevExpress.XtraEditors.SimpleButton();
			this.svgImageCollectionButtonIcons = new DevExpress.Utils.SvgImageCollection(this.components);
			this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
			this.lagRoot = new DevExpress.XtraLayout.LayoutControlGroup();
			this.lciBtnLoadCertificateFromStore = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciBtnLoadCertificateFromDisk = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lciBtnCancel = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.lciBtnAccept = new DevExpress.XtraLayout.LayoutControlItem();
			this.lciSclLblCertificateInfo = new DevExpress.XtraLayout.LayoutControlItem();
			this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
			this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
			((System.ComponentModel.ISupportInitialize)(this.layPrincipal)).BeginInit();
			this.layPrincipal.SuspendLayout();
			this.sclLblCertificateInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.svgImageCollectionButtonIcons)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lagRoot)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBtnLoadCertificateFromStore)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBtnLoadCertificateFromDisk)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBtnCancel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBtnAccept)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lciSclLblCertificateInfo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
			this.SuspendLayout();
			// 
			// layPrincipal
			// 
			this.layPrincipal.Controls.Add(this.sclLblCertificateInfo);
			this.layPrincipal.Controls.Add(this.btnLoadCertificateFromDisk);
			this.layPrincipal.Controls.Add(this.btnLoadCertificateFromStore);
			this.layPrincipal.Controls.Add(this.btnAccept);
			this.layPrincipal.Controls.Add(this.btnCancel);
			this.layPrincipal.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layPrincipal.Location = new System.Drawing.Point(0, 0);
			this.layPrincipal.Margin = new System.Windows.Forms.Padding(0);
			this.layPrincipal.Name = "layPrincipal";
			this.layPrincipal.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(775, 229, 650, 625);
			this.layPrincipal.Root = this.lagRoot;
			this.layPrincipal.Size = new System.Drawing.Size(500, 500);
			this.layPrincipal.TabIndex = 0;
			// 
			// sclLblCertificateInfo
			// 
			this.sclLblCertificateInfo.Controls.Add(this.lblCertificateInfo);
			this.sclLblCertificateInfo.Location = new System.Drawing.Point(15, 60);
			this.sclLblCertificateInfo.Margin = new System.Windows.Forms.Padding(0);
			this.sclLblCertificateInfo.Name = "sclLblCertificateInfo";
			this.sclLblCertificateInfo.Size = new System.Drawing.Size(470, 380);
			this.sclLblCertificateInfo.TabIndex = 6;
			// 
			// lblCertificateInfo
			// 
			this.lblCertificateInfo.AllowHtmlString = true;
			this.lblCertificateInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.lblCertificateInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
			this.lblCertificateInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.lblCertificateInfo.Location = new System.Drawing.Point(0, 0);
			this.lblCertificateInfo.Margin = new System.Windows.Forms.Padding(0);
			this.lblCertificateInfo.Name = "lblCertificateInfo";
			this.lblCertificateInfo.Padding = new System.Windows.Forms.Padding(10);
			this.lblCertificateInfo.Size = new System.Drawing.Size(470, 20);
			this.lblCertificateInfo.TabIndex = 1;
			// 
			// btnLoadCertificateFromDisk
			// 
			this.btnLoadCertificateFromDisk.Location = new System.Drawing.Point(230, 15);
			this.btnLoadCertificateFromDisk.Name = "btnLoadCertificateFromDisk";
			this.btnLoadCertificateFromDisk.Size = new System.Drawing.Size(200, 30);
			this.btnLoadCertificateFromDisk.StyleController = this.layPrincipal;
			this.btnLoadCertificateFromDisk.TabIndex = 1;
			this.btnLoadCertificateFromDisk.Text = "Load from Disk";
			this.btnLoadCertificateFromDisk.Click += new System.EventHandler(this.btnLoadCertificateFromDisk_Click);
			// 
			// btnLoadCertificateFromStore
			// 
			this.btnLoadCertificateFromStore.Appearance.Options.UseFont = true;
			this.btnLoadCertificateFromStore.Location = new System.Drawing.Point(15, 15);
			this.btnLoadCertificateFromStore.Name = "btnLoadCertificateFromStore";
			this.btnLoadCertificateFromStore.Size = new System.Drawing.Size(200, 30);
			this.btnLoadCertificateFromStore.StyleController = this.layPrincipal;
			this.btnLoadCertificateFromStore.TabIndex = 0;
			this.btnLoadCertificateFromStore.Text = "Load from Store";
			this.btnLoadCertificateFromStore.Click += new System.EventHandler(this.btnLoadCertificateFromStore_Click);
			// 
			// btnAccept
			// 
			this.btnAccept.Appearance.Options.UseFont = true;
			this.btnAccept.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnAccept.ImageOptions.ImageIndex = 0;
			this.btnAccept.ImageOptions.ImageList = this.svgImageCollectionButtonIcons;
			this.btnAccept.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
			this.btnAccept.ImageOptions.ImageToTextIndent = 15;
			this.btnAccept.Location = new System.Drawing.Point(170, 455);
			this.btnAccept.Margin = new System.Windows.Forms.Padding(0);
			this.btnAccept.Name = "btnAccept";
			this.btnAccept.Size = new System.Drawing.Size(150, 30);
			this.btnAccept.StyleController = this.layPrincipal;
			this.btnAccept.TabIndex = 4;
			this.btnAccept.Text = "Accept";
			this.btnAccept.Click += new System.EventHandler(this.btnAccept_Click);
			// 
			// svgImageCollectionButtonIcons
			// 
			this.svgImageCollectionButtonIcons.Add("log_in", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("svgImageCollectionButtonIcons.log_in"))));
			this.svgImageCollectionButtonIcons.Add("window_close", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("svgImageCollectionButtonIcons.window_close"))));
			// 
			// btnCancel
			// 
			this.btnCancel.Appearance.Options.UseFont = true;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.ImageOptions.ImageIndex = 1;
			this.btnCancel.ImageOptions.ImageList = this.svgImageCollectionButtonIcons;
			this.btnCancel.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
			this.btnCancel.ImageOptions.ImageToTextIndent = 15;
			this.btnCancel.Location = new System.Drawing.Point(335, 455);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(0);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(150, 30);
			this.btnCancel.StyleController = this.layPrincipal;
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// lagRoot
			// 
			this.lagRoot.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.lagRoot.GroupBordersVisible = false;
			this.lagRoot.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciBtnLoadCertificateFromStore,
            this.lciBtnLoadCertificateFromDisk,
            this.emptySpaceItem1,
            this.lciBtnCancel,
            this.emptySpaceItem2,
            this.lciBtnAccept,
            this.lciSclLblCertificateInfo,
            this.emptySpaceItem3,
            this.emptySpaceItem4});
			this.lagRoot.Name = "Root";
			this.lagRoot.Padding = new DevExpress.XtraLayout.Utils.Padding(15, 15, 15, 15);
			this.lagRoot.Size = new System.Drawing.Size(500, 500);
			this.lagRoot.TextVisible = false;
			// 
			// lciBtnLoadCertificateFromStore
			// 
			this.lciBtnLoadCertificateFromStore.Control = this.btnLoadCertificateFromStore;
			this.lciBtnLoadCertificateFromStore.CustomizationFormText = "lciBtnLoadCertificateFromStore";
			this.lciBtnLoadCertificateFromStore.Location = new System.Drawing.Point(0, 0);
			this.lciBtnLoadCertificateFromStore.MaxSize = new System.Drawing.Size(200, 30);
			this.lciBtnLoadCertificateFromStore.MinSize = new System.Drawing.Size(200, 30);
			this.lciBtnLoadCertificateFromStore.Name = "lciBtnLoadCertificateFromStore";
			this.lciBtnLoadCertificateFromStore.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lciBtnLoadCertificateFromStore.Size = new System.Drawing.Size(200, 30);
			this.lciBtnLoadCertificateFromStore.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciBtnLoadCertificateFromStore.TextSize = new System.Drawing.Size(0, 0);
			this.lciBtnLoadCertificateFromStore.TextVisible = false;
			// 
			// lciBtnLoadCertificateFromDisk
			// 
			this.lciBtnLoadCertificateFromDisk.Control = this.btnLoadCertificateFromDisk;
			this.lciBtnLoadCertificateFromDisk.CustomizationFormText = "lciBtnLoadCertificateFromDisk";
			this.lciBtnLoadCertificateFromDisk.Location = new System.Drawing.Point(215, 0);
			this.lciBtnLoadCertificateFromDisk.MaxSize = new System.Drawing.Size(200, 30);
			this.lciBtnLoadCertificateFromDisk.MinSize = new System.Drawing.Size(200, 30);
			this.lciBtnLoadCertificateFromDisk.Name = "lciBtnLoadCertificateFromDisk";
			this.lciBtnLoadCertificateFromDisk.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lciBtnLoadCertificateFromDisk.Size = new System.Drawing.Size(200, 30);
			this.lciBtnLoadCertificateFromDisk.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciBtnLoadCertificateFromDisk.Text = "lciBtnLoadCertificateFromStore";
			this.lciBtnLoadCertificateFromDisk.TextSize = new System.Drawing.Size(0, 0);
			this.lciBtnLoadCertificateFromDisk.TextVisible = false;
			// 
			// emptySpaceItem1
			// 
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(415, 0);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.emptySpaceItem1.Size = new System.Drawing.Size(55, 30);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciBtnCancel
			// 
			this.lciBtnCancel.Control = this.btnCancel;
			this.lciBtnCancel.CustomizationFormText = "lciBtnCancel";
			this.lciBtnCancel.Location = new System.Drawing.Point(320, 440);
			this.lciBtnCancel.MaxSize = new System.Drawing.Size(150, 30);
			this.lciBtnCancel.MinSize = new System.Drawing.Size(150, 30);
			this.lciBtnCancel.Name = "lciBtnCancel";
			this.lciBtnCancel.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lciBtnCancel.Size = new System.Drawing.Size(150, 30);
			this.lciBtnCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciBtnCancel.TextSize = new System.Drawing.Size(0, 0);
			this.lciBtnCancel.TextVisible = false;
			// 
			// emptySpaceItem2
			// 
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(0, 440);
			this.emptySpaceItem2.MinSize = new System.Drawing.Size(100, 20);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.emptySpaceItem2.Size = new System.Drawing.Size(155, 30);
			this.emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			// 
			// lciBtnAccept
			// 
			this.lciBtnAccept.Control = this.btnAccept;
			this.lciBtnAccept.CustomizationFormText = "lciBtnAccept";
			this.lciBtnAccept.Location = new System.Drawing.Point(155, 440);
			this.lciBtnAccept.MaxSize = new System.Drawing.Size(150, 30);
			this.lciBtnAccept.MinSize = new System.Drawing.Size(150, 30);
			this.lciBtnAccept.Name = "lciBtnAccept";
			this.lciBtnAccept.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lciBtnAccept.Size = new System.Drawing.Size(150, 30);
			this.lciBtnAccept.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.lciBtnAccept.TextSize = new System.Drawing.Size(0, 0);
			this.lciBtnAccept.TextVisible = false;
			// 
			// lciSclLblCertificateInfo
			// 
			this.lciSclLblCertificateInfo.Control = this.sclLblCertificateInfo;
			this.lciSclLblCertificateInfo.CustomizationFormText = "lciSclLblCertificateInfo";
			this.lciSclLblCertificateInfo.Location = new System.Drawing.Point(0, 30);
			this.lciSclLblCertificateInfo.Name = "lciSclLblCertificateInfo";
			this.lciSclLblCertificateInfo.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 15, 15);
			this.lciSclLblCertificateInfo.Size = new System.Drawing.Size(470, 410);
			this.lciSclLblCertificateInfo.TextSize = new System.Drawing.Size(0, 0);
			this.lciSclLblCertificateInfo.TextVisible = false;
			// 
			// emptySpaceItem3
			// 
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new System.Drawing.Point(200, 0);
			this.emptySpaceItem3.MaxSize = new System.Drawing.Size(15, 0);
			this.emptySpaceItem3.MinSize = new System.Drawing.Size(15, 10);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.emptySpaceItem3.Size = new System.Drawing.Size(15, 30);
			this.emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			// 
			// emptySpaceItem4
			// 
			this.emptySpaceItem4.AllowHotTrack = false;
			this.emptySpaceItem4.Location = new System.Drawing.Point(305, 440);
			this.emptySpaceItem4.MaxSize = new System.Drawing.Size(15, 0);
			this.emptySpaceItem4.MinSize = new System.Drawing.Size(15, 10);
			this.emptySpaceItem4.Name = "emptySpaceItem4";
			this.emptySpaceItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.emptySpaceItem4.Size = new System.Drawing.Size(15, 30);
			this.emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
			this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
			// 
			// PickCertificate
			// 
			this.Appearance.Options.UseFont = true;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(500, 500);
			this.Controls.Add(this.layPrincipal);
			this.IconOptions.Icon = ((System.Drawing.Icon)(resources.GetObject("PickCertificate.IconOptions.Icon")));
			this.MaximizeBox = false;
			this.Name = "PickCertificate";
			this.Text = "Choose your certificate";
			((System.ComponentModel.ISupportInitialize)(this.layPrincipal)).EndInit();
			this.layPrincipal.ResumeLayout(false);
			this.sclLblCertificateInfo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.svgImageCollectionButtonIcons)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lagRoot)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBtnLoadCertificateFromStore)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBtnLoadCertificateFromDisk)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBtnCancel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciBtnAccept)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lciSclLblCertificateInfo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private DevExpress.XtraLayout.LayoutControl layPrincipal;
		private DevExpress.XtraEditors.SimpleButton btnLoadCertificateFromDisk;
		private DevExpress.XtraEditors.SimpleButton btnLoadCertificateFromStore;
		private DevExpress.XtraLayout.LayoutControlGroup lagRoot;
		private DevExpress.XtraLayout.LayoutControlItem lciBtnLoadCertificateFromStore;
		private DevExpress.XtraLayout.LayoutControlItem lciBtnLoadCertificateFromDisk;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraEditors.SimpleButton btnAccept;
		private DevExpress.XtraEditors.SimpleButton btnCancel;
		private DevExpress.XtraLayout.LayoutControlItem lciBtnCancel;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.LayoutControlItem lciBtnAccept;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
		private DevExpress.Utils.SvgImageCollection svgImageCollectionButtonIcons;
		private DevExpress.XtraEditors.XtraScrollableControl sclLblCertificateInfo;
		private DevExpress.XtraEditors.LabelControl lblCertificateInfo;
		private DevExpress.XtraLayout.LayoutControlItem lciSclLblCertificateInfo;
	}
}
