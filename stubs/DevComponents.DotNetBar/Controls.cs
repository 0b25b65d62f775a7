// Stand-in for the DevComponents DotNetBar control suite (namespace DevComponents.DotNetBar.Controls),
// written from the callers in src/: plain WinForms controls with the members the callers set.
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class TextBoxX : TextBox
    {
        public ElementStyle Border { get; } = new ElementStyle();
        public bool FocusHighlightEnabled { get; set; }
    }

    public class ComboBoxEx : ComboBox
    {
        public ComboBoxEx()
        {
            // Mono's ComboBox moves the selection on arrow keys in its own KeyDown handler; as on
            // Windows, a key marked Handled by OnKeyDown (e.g. MyComboBox's Up/Down) must not move it.
            System.Reflection.MethodInfo m = typeof(ComboBox).GetMethod("OnKeyDownCB",
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            if (m != null)
            {
                KeyEventHandler mono = (KeyEventHandler)System.Delegate.CreateDelegate(typeof(KeyEventHandler), this, m);
                KeyDown -= mono;
                KeyDown += (s, e) => { if (!e.Handled) mono(s, e); };
            }
        }

        public eDotNetBarStyle Style { get; set; }
        public string WatermarkText { get; set; }

        /// <summary>Owner-drawn (as the callers set it), the box draws its items' text itself, as DotNetBar's does.</summary>
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);
            if (e.Index < 0) return;
            e.DrawBackground();
            TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), e.Font, e.Bounds, e.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
            e.DrawFocusRectangle();
        }
    }

    public class DataGridViewX : DataGridView
    {
        public bool HighlightSelectedColumnHeaders { get; set; }
        public bool PaintEnhancedSelection { get; set; }
    }
}
