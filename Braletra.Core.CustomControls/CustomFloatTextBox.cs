using System.Globalization;
using System.Windows.Forms;

namespace Braletra.Core.CustomControls
{
    /// <summary>
    /// A text box for a decimal number: typing accepts digits, one decimal separator and a leading
    /// minus sign. Registered keys go to its owner's handler.
    /// </summary>
    public class CustomFloatTextBox : TextBox
    {
        private readonly RegisteredKeys _keys = new RegisteredKeys();
        private readonly RegisteredKeys _keysDown = new RegisteredKeys();

        /// <summary>
        /// The given keys go to handler before any other handling (Tab no longer moves focus).
        /// </summary>
        public void RegisterKeys(OnProcessKey handler, Keys[] keys)
        {
            _keys.Register(handler, keys);
        }

        /// <summary>
        /// The given keys go to handler when they arrive as key down, in place of the KeyDown
        /// event.
        /// </summary>
        public void RegisterKeys4KeyDown(OnProcessKey handler, Keys[] keys)
        {
            _keysDown.Register(handler, keys);
        }

        /// <summary>
        /// Whether typing c is accepted, given the text around the selection.
        /// </summary>
        protected virtual bool AcceptsChar(char c, string before, string after)
        {
            if (char.IsDigit(c))
            {
                return true;
            }

            string separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            if (c.ToString() == separator)
            {
                return !(before + after).Contains(separator);
            }

            return c == '-' && before.Length == 0 && !after.StartsWith("-");
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return _keys.Process(this, keyData) || base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (_keysDown.Process(this, e.KeyData))
            {
                e.Handled = true;
                return;
            }

            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // Control characters (Backspace, Return, Ctrl+C ...) pass.
            if (!char.IsControl(e.KeyChar))
            {
                string before = Text.Substring(0, SelectionStart);
                string after = Text.Substring(SelectionStart + SelectionLength);
                e.Handled = !AcceptsChar(e.KeyChar, before, after);
            }

            if (!e.Handled)
            {
                base.OnKeyPress(e);
            }
        }
    }
}
