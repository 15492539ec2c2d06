// Stand-in for the plug-in SDK's base form: a caption strip and a frame in the host's theme colours.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NAF.Plugin.UI
{
    public class LogoBaseForm : Form
    {
        public static string DefaultThemeColor = "#9EC0CC";
        public static string DefaultPassiveThemeColor = "#B1D7E6";

        public IntPtr MainERPFormHandleId { get; set; }

        public string FormCaption
        {
            get { return Text; }
            set
            {
                Text = value;
                Invalidate();
            }
        }

        public LogoBaseForm()
        {
            Padding = new Padding(5, 26, 5, 5);
            BackColor = ColorTranslator.FromHtml(DefaultPassiveThemeColor);
        }

        protected override void OnActivated(EventArgs e)
        {
            BackColor = ColorTranslator.FromHtml(DefaultThemeColor);
            base.OnActivated(e);
        }

        protected override void OnDeactivate(EventArgs e)
        {
            BackColor = ColorTranslator.FromHtml(DefaultPassiveThemeColor);
            base.OnDeactivate(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextRenderer.DrawText(e.Graphics, FormCaption, Font, new Point(Padding.Left, 6), Color.White);
        }
    }
}
