// Stand-in for the DevComponents DotNetBar control suite (namespace DevComponents.DotNetBar),
// written from the callers in src/: plain WinForms controls with the members the callers set.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>按钮；IButtonControl、DialogResult、PerformClick 来自 Button。</summary>
    public class ButtonX : Button
    {
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public eButtonTextAlignment TextAlignment { get; set; }
        public string Tooltip { get; set; }
        public SubItemsCollection SubItems { get; } = new SubItemsCollection();

        /// <summary>点击按钮，按钮隐藏时也点击（Button.PerformClick 此时什么也不做）。</summary>
        public new void PerformClick() { OnClick(System.EventArgs.Empty); }
    }

    /// <summary>ButtonX 的子项集合。</summary>
    public class SubItemsCollection : Collection<object>
    {
    }

    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public int PaddingLeft { get; set; }
        public int PaddingTop { get; set; }
        public StringAlignment TextAlignment { get; set; }
        public StringAlignment TextLineAlignment { get; set; }
    }

    public class PanelEx : Panel
    {
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        /// <summary>
        /// Style and CanvasColor are only stored; the panel paints as a plain Panel, whereas
        /// DotNetBar's PanelEx draws these colours and gradients.
        /// </summary>
        public ItemStyle Style { get; } = new ItemStyle();
    }

    /// <summary>
    /// This is a plain Form here, without the Office 2007 styled frame that DotNetBar draws.
    /// </summary>
    public class Office2007Form : Form
    {
    }

    /// <summary>气泡提示：ShowBalloon 用 ToolTip 显示为控件设置的标题和文字。</summary>
    public class BalloonTip : Component
    {
        private readonly ToolTip toolTip = new ToolTip { IsBalloon = true };
        private readonly Dictionary<Control, string> captions = new Dictionary<Control, string>();
        private readonly Dictionary<Control, string> texts = new Dictionary<Control, string>();

        public bool AntiAlias { get; set; }
        /// <summary>
        /// ShowCloseButton and AntiAlias are only stored. The WinForms ToolTip used here draws no
        /// close button, unlike DotNetBar's balloon.
        /// </summary>
        public bool ShowCloseButton { get; set; }

        public int InitialDelay
        {
            get { return toolTip.InitialDelay; }
            set { toolTip.InitialDelay = value; }
        }

        public void SetBalloonCaption(Control control, string caption)
        {
            captions[control] = caption;
        }

        public void SetBalloonText(Control control, string text)
        {
            texts[control] = text;
        }

        public void ShowBalloon(Control control)
        {
            string caption;
            captions.TryGetValue(control, out caption);
            toolTip.ToolTipTitle = caption ?? "";
            string text;
            if (texts.TryGetValue(control, out text) && text.Length > 0)
                toolTip.Show(text, control, 0, control.Height, toolTip.AutoPopDelay);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>颜色（PanelEx.Style 的各颜色项）。</summary>
    public class ColorEx
    {
        public Color Color { get; set; }
        public eColorSchemePart ColorSchemePart { get; set; }
    }

    /// <summary>PanelEx.Style。</summary>
    public class ItemStyle
    {
        public StringAlignment Alignment { get; set; }
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public eGradientType BackColorGradientType { get; set; }
        public eBorderType Border { get; set; }
        public ColorEx BorderColor { get; } = new ColorEx();
        public eBorderSide BorderSide { get; set; }
        public ColorEx ForeColor { get; } = new ColorEx();
        public int GradientAngle { get; set; }
    }

    /// <summary>TextBoxX.Border、LabelX.BackgroundStyle 等的样式。</summary>
    public class ElementStyle
    {
        public Color BackColor { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public Color BorderBottomColor { get; set; }
        public int BorderBottomWidth { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public eColorSchemePart BorderTopColorSchemePart { get; set; }
        public int BorderTopWidth { get; set; }
        public string Class { get; set; }
    }

    public enum eBorderSide { Bottom }
    public enum eBorderType { SingleLine }
    public enum eButtonColor { BlueWithBackground, Orange, OrangeWithBackground }
    public enum eButtonTextAlignment { Left }
    public enum eColorSchemePart { BarBackground, BarBackground2, BarDockedBorder, PanelBackground, PanelBackground2, PanelBorder, PanelText }
    public enum eDotNetBarStyle { StyleManagerControlled, Windows7 }
    public enum eGradientType { Linear }
    public enum eShortcut { AltDown }
    public enum eStyleBorderType { Solid }
}
