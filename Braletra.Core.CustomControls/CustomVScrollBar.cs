using System.Windows.Forms;

namespace Braletra.Core.CustomControls
{
    /// <summary>
    /// A vertical scroll bar whose registered keys go to its owner's handler.
    /// </summary>
    public class CustomVScrollBar : VScrollBar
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
        /// event and the bar's own stepping.
        /// </summary>
        public void RegisterKeys4KeyDown(OnProcessKey handler, Keys[] keys)
        {
            _keysDown.Register(handler, keys);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return _keys.Process(this, keyData) || base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The arrow keys belong to the bar (as with the Windows scroll bar), so they reach
        /// KeyDown instead of moving focus.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up:
                case Keys.Down:
                case Keys.Left:
                case Keys.Right:
                    return true;
            }

            return base.IsInputKey(keyData);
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
    }
}
