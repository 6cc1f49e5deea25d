// Stand-in for the DevExpress WinForms suite (DevExpress.XtraEditors): forms, buttons, labels,
// editors, message and input boxes, built on the plain System.Windows.Forms controls. Only the
// members that the parts use.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.Utils.Controls;
using DevExpress.Utils.Localization;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public enum ImageAlignToText
    {
        None,
        LeftCenter,
        RightCenter,
        TopCenter,
        BottomCenter
    }

    public enum LabelAutoSizeMode
    {
        Default,
        None,
        Horizontal,
        Vertical
    }

    /// <summary>
    /// Application-wide settings; the fonts are kept.
    /// </summary>
    public static class WindowsFormsSettings
    {
        public static Font DefaultFont { get; set; }

        public static Font DefaultMenuFont { get; set; }

        public static Font DefaultPrintFont { get; set; }

        /// <summary>
        /// The stand-in saves no settings, so there is nothing to load.
        /// </summary>
        public static void LoadApplicationSettings()
        {
        }
    }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            IconOptions = new FormIconOptions(this);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public FormIconOptions IconOptions { get; }
    }

    /// <summary>
    /// Icon settings that act on the form's own icon.
    /// </summary>
    public class FormIconOptions
    {
        private readonly Form _form;

        internal FormIconOptions(Form form)
        {
            _form = form;
        }

        public bool ShowIcon
        {
            get => _form.ShowIcon;
            set => _form.ShowIcon = value;
        }

        public Icon Icon
        {
            get => _form.Icon;
            set => _form.Icon = value;
        }
    }

    public class SimpleButton : Button
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();

        public IStyleController StyleController { get; set; }
    }

    public class SimpleButtonImageOptions
    {
        public int ImageIndex { get; set; } = -1;

        public object ImageList { get; set; }

        public ImageAlignToText ImageToTextAlignment { get; set; }

        public int ImageToTextIndent { get; set; }
    }

    /// <summary>
    /// A label. With <see cref="AllowHtmlString"/> its text is shown with &lt;br&gt; as line breaks
    /// and the other tags left out; <see cref="Control.Text"/> keeps the text as given.
    /// </summary>
    public class LabelControl : Label
    {
        private static readonly Regex LineBreak = new Regex(@"<br\s*/?>", RegexOptions.IgnoreCase);
        private static readonly Regex HtmlTag = new Regex("<[^>]*>");

        private bool _allowHtmlString;

        public bool AllowHtmlString
        {
            get => _allowHtmlString;
            set
            {
                _allowHtmlString = value;
                Invalidate();
            }
        }

        /// <summary>
        /// With <see cref="LabelAutoSizeMode.Vertical"/> the height follows the shown text, wrapped to
        /// the width; a height set from outside is replaced by that one.
        /// </summary>
        public LabelAutoSizeMode AutoSizeMode { get; set; }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (AutoSizeMode == LabelAutoSizeMode.Vertical) Height = 0;
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            if (AutoSizeMode == LabelAutoSizeMode.Vertical)
            {
                var textSize = new Size(Math.Max(width - Padding.Horizontal, 1), int.MaxValue);
                height = TextRenderer.MeasureText(DisplayText, Font, textSize, TextFormatFlags.WordBreak).Height + Padding.Vertical;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        public new BorderStyles BorderStyle
        {
            get => base.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default;
            set => base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
        }

        /// <summary>
        /// The text as it is shown.
        /// </summary>
        public string DisplayText => AllowHtmlString ? HtmlTag.Replace(LineBreak.Replace(Text ?? "", "\n"), "") : Text;

        protected override void OnPaint(PaintEventArgs e)
        {
            if (!AllowHtmlString)
            {
                base.OnPaint(e);
                return;
            }

            var bounds = new Rectangle(Padding.Left, Padding.Top, Width - Padding.Horizontal, Height - Padding.Vertical);
            TextRenderer.DrawText(e.Graphics, DisplayText, Font, bounds, ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.Left | TextFormatFlags.Top);
        }
    }

    /// <summary>
    /// A panel that scrolls its content.
    /// </summary>
    public class XtraScrollableControl : Panel
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
        }
    }

    public static class XtraMessageBox
    {
        /// <summary>
        /// Kept; the plain message box shows the text as given.
        /// </summary>
        public static bool AllowHtmlText { get; set; }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }
    }

    /// <summary>
    /// A text box with editor buttons. <see cref="Properties"/> holds its settings.
    /// </summary>
    public class ButtonEdit : TextBox
    {
        public ButtonEdit()
        {
            Properties = new RepositoryItemButtonEdit(this);
        }

        public RepositoryItemButtonEdit Properties { get; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Properties.RaiseMouseDown(this, e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            Properties.RaiseMouseUp(this, e);
        }
    }

    public class RepositoryItemButtonEdit
    {
        private readonly TextBox _owner;

        internal RepositoryItemButtonEdit(TextBox owner)
        {
            _owner = owner;
        }

        public event MouseEventHandler MouseDown;

        public event MouseEventHandler MouseUp;

        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();

        public bool UseSystemPasswordChar
        {
            get => _owner.UseSystemPasswordChar;
            set => _owner.UseSystemPasswordChar = value;
        }

        internal void RaiseMouseDown(object sender, MouseEventArgs e) => MouseDown?.Invoke(sender, e);

        internal void RaiseMouseUp(object sender, MouseEventArgs e) => MouseUp?.Invoke(sender, e);
    }

    public class XtraInputBoxArgs
    {
        public IWin32Window Owner { get; set; }

        public string Caption { get; set; }

        public string Prompt { get; set; }

        public object DefaultResponse { get; set; }

        /// <summary>
        /// The editor that takes the answer; a text box when none is given.
        /// </summary>
        public Control Editor { get; set; }
    }

    public static class XtraInputBox
    {
        /// <summary>
        /// Shows a modal input dialog and returns the editor's text after OK, null otherwise.
        /// </summary>
        public static object Show(XtraInputBoxArgs args)
        {
            using var form = new XtraInputBoxForm(args);
            return form.ShowDialog(args.Owner) == DialogResult.OK ? form.Editor.Text : null;
        }
    }

    /// <summary>
    /// The dialog of <see cref="XtraInputBox"/>. Its button captions come from the localizer.
    /// </summary>
    internal class XtraInputBoxForm : XtraForm
    {
        public XtraInputBoxForm(XtraInputBoxArgs args)
        {
            var resources = new XtraLocalizer.DXComponentResourceManager(typeof(XtraInputBoxForm));
            Editor = args.Editor ?? new TextBox();
            Editor.Text = args.DefaultResponse?.ToString() ?? "";
            Editor.SetBounds(12, 40, 296, 24);
            var prompt = new Label { Text = args.Prompt, Location = new Point(12, 12), Size = new Size(296, 24) };
            var btnOk = new Button { Name = "btnOk", Text = resources.GetString("btnOk.Text"), DialogResult = DialogResult.OK, Location = new Point(132, 76), Size = new Size(84, 28) };
            var btnCancel = new Button { Name = "btnCancel", Text = resources.GetString("btnCancel.Text"), DialogResult = DialogResult.Cancel, Location = new Point(224, 76), Size = new Size(84, 28) };
            Text = args.Caption;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ClientSize = new Size(320, 116);
            Controls.AddRange(new[] { prompt, Editor, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
        }

        public Control Editor { get; }
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles
    {
        Default,
        NoBorder
    }

    public enum ButtonPredefines
    {
        Ellipsis,
        Glyph
    }

    public class EditorButton
    {
        public ButtonPredefines Kind { get; set; } = ButtonPredefines.Ellipsis;

        public Image Image { get; set; }
    }

    public class EditorButtonCollection : Collection<EditorButton>
    {
    }
}
