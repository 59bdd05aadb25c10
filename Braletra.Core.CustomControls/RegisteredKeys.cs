using System;
using System.Windows.Forms;

namespace Braletra.Core.CustomControls
{
    /// <summary>
    /// The keys a control hands to its owner's handler instead of handling them itself.
    /// </summary>
    internal class RegisteredKeys
    {
        private OnProcessKey _handler;
        private Keys[] _keys = new Keys[0];

        public void Register(OnProcessKey handler, Keys[] keys)
        {
            _handler = handler;
            _keys = keys ?? new Keys[0];
        }

        /// <summary>
        /// Calls the handler when keyData is one of the registered keys (modifiers included, so
        /// Tab and Shift+Tab are told apart) and returns whether it did.
        /// </summary>
        public bool Process(object sender, Keys keyData)
        {
            if (_handler == null || Array.IndexOf(_keys, keyData) < 0)
            {
                return false;
            }

            _handler(sender, keyData);
            return true;
        }
    }
}
