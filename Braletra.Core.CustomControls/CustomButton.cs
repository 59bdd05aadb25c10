using System.Windows.Forms;

namespace Braletra.Core.CustomControls
{
    /// <summary>
    /// A button whose registered keys go to its owner's handler.
    /// </summary>
    public class CustomButton : Button
    {
        private readonly RegisteredKeys _keys = new RegisteredKeys();

        /// <summary>
        /// The given keys go to handler instead of the button's own handling (Tab no longer moves
        /// focus, Return no longer clicks).
        /// </summary>
        public void RegisterKeys(OnProcessKey handler, Keys[] keys)
        {
            _keys.Register(handler, keys);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return _keys.Process(this, keyData) || base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
