/*
 * Filters typing into a DotNetBar text box. Each key press is first converted by the character
 * mode, then, for numeric input, rejected unless the text it would produce still fits a pattern
 * built from AllowNegative and DecimalPlaces. Pasted or assigned text is converted again when the
 * text changes.
 */
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Frame
{
    /// <summary>
    /// TextBoxX with input rules: InputType Decimal/数值 takes a number (digits, one point, a leading
    /// minus when AllowNegative, at most DecimalPlaces decimals); Input_字符输入控制 lower-cases or
    /// turns full-width characters half-width. Enter/Down/Up move the focus like MyComboBox.
    /// </summary>
    public class TextNumBox : DevComponents.DotNetBar.Controls.TextBoxX
    {
        public enum enumInputType
        {
            /// <summary>任意文本</summary>
            String = 0,
            /// <summary>
            /// 不限 and None are aliases of String, so all three compare equal and only Decimal turns
            /// number checking on.
            /// </summary>
            不限 = String,
            None = String,
            /// <summary>数值</summary>
            Decimal = 1,
            数值 = Decimal
        }

        public enum enum_字符输入控制
        {
            不限,
            小写字母,
            全角转半角
        }

        private enumInputType _inputType = enumInputType.String;
        private enum_字符输入控制 _charControl = enum_字符输入控制.不限;

        public enumInputType InputType
        {
            get { return _inputType; }
            set { _inputType = value; }
        }

        public enum_字符输入控制 Input_字符输入控制
        {
            get { return _charControl; }
            set
            {
                _charControl = value;
                // Setting the mode converts the current text too, not only later typing.
                ApplyCharControl();
            }
        }

        public bool AllowNegative { get; set; } = true;
        public int DecimalPlaces { get; set; } = 2;
        public bool allowEnter { get; set; } = true;
        public bool allowDown { get; set; } = true;
        public bool allowUp { get; set; } = true;

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Conversion runs before the number check, so a full-width '１' is checked as '1'.
            e.KeyChar = ConvertChar(e.KeyChar, _charControl);
            if (_inputType == enumInputType.Decimal
                && !IsNumberKeyAccepted(Text, SelectionStart, SelectionLength, e.KeyChar, AllowNegative, DecimalPlaces))
            {
                e.Handled = true;
            }
            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            // Pasted or assigned text gets the same conversion; setting Text raises the event again
            // with the converted text.
            if (ApplyCharControl()) return;
            // Only the unchanged pass reaches handlers, so they see converted text.
            base.OnTextChanged(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            Control parent = Parent;
            if (parent == null) return;
            bool forward = (e.KeyCode == Keys.Enter && allowEnter) || (e.KeyCode == Keys.Down && allowDown);
            bool back = e.KeyCode == Keys.Up && allowUp;
            if (!forward && !back) return;
            Control c = parent.GetNextControl(this, forward);
            if (c != null)
            {
                c.Select();
                // SelectAll is found by reflection, so a next control without a public
                // parameterless SelectAll is only focused.
                CommonX.RunMethod(c, "SelectAll");
            }
        }

        private bool ApplyCharControl()
        {
            string s = ConvertText(Text, _charControl);
            if (s == Text) return false;
            // Each character maps to one character, so the length is unchanged and the caret stays
            // where it was.
            int pos = SelectionStart;
            Text = s;
            SelectionStart = System.Math.Min(pos, s.Length);
            return true;
        }

        /// <summary>
        /// Whether typing c into text (with the given selection replaced) leaves a number that is
        /// still valid while typing: control keys always pass.
        /// </summary>
        private static bool IsNumberKeyAccepted(string text, int selStart, int selLength, char c, bool allowNegative, int decimalPlaces)
        {
            if (char.IsControl(c)) return true;
            text = text ?? "";
            selStart = System.Math.Max(0, System.Math.Min(selStart, text.Length));
            // Clamping keeps Remove and Insert inside the text.
            selLength = System.Math.Max(0, System.Math.Min(selLength, text.Length - selStart));
            string result = text.Remove(selStart, selLength).Insert(selStart, c.ToString());
            // With a minus allowed and 2 places the pattern is ^-?[0-9]*(\.[0-9]{0,2})?$: "12.3"
            // accepts '4' but then rejects '5', while a lone "-" or "." passes so that a number
            // can be started.
            string pattern = "^" + (allowNegative ? "-?" : "") + "[0-9]*"
                             + (decimalPlaces > 0 ? @"(\.[0-9]{0," + decimalPlaces + "})?" : "") + "$";
            return Regex.IsMatch(result, pattern);
        }

        private static char ConvertChar(char c, enum_字符输入控制 mode)
        {
            // The invariant lower case does not depend on the current culture.
            if (mode == enum_字符输入控制.小写字母) return char.ToLowerInvariant(c);
            if (mode == enum_字符输入控制.全角转半角)
            {
                // The ideographic space lies outside the full-width range below, so it maps on its
                // own.
                if (c == '\u3000') return ' ';
                // Full-width forms sit 0xFEE0 above '!' to '~': 'Ａ' (U+FF21) becomes 'A' (U+0041).
                if (c >= '\uFF01' && c <= '\uFF5E') return (char)(c - 0xFEE0);
            }
            return c;
        }

        private static string ConvertText(string s, enum_字符输入控制 mode)
        {
            // Null or empty text comes back unchanged, and 不限 skips the copy.
            if (string.IsNullOrEmpty(s) || mode == enum_字符输入控制.不限) return s;
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s) sb.Append(ConvertChar(c, mode));
            return sb.ToString();
        }
    }
}
