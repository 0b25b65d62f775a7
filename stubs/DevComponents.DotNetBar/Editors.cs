// Stand-in for the DevComponents DotNetBar control suite (namespace DevComponents.Editors),
// written from the callers in src/.
using System.Drawing;
using DevComponents.DotNetBar;

namespace DevComponents.Editors
{
    /// <summary>ComboBoxEx 的选项；DisplayMember "Text" 或 ToString() 显示 Text（前景色不绘制）。</summary>
    public class ComboItem
    {
        public ComboItem()
        {
        }

        public ComboItem(string text, Color foreColor)
        {
            Text = text;
        }

        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    public enum eDateTimePickerFormat { Short, Custom }

    /// <summary>DateTimeInput.ButtonDropDown。</summary>
    public class InputButtonSettings
    {
        public eShortcut Shortcut { get; set; }
        public bool Visible { get; set; }
    }
}
