using System;

namespace Braletra.Core.CustomControls
{
    /// <summary>
    /// One of a row of buttons: a click reports the button's index to its owner.
    /// </summary>
    public class CustomIndexedButton : CustomButton
    {
        private readonly int _index;
        private readonly ButtonClicked _clicked;

        public CustomIndexedButton(int index, ButtonClicked clicked)
        {
            _index = index;
            _clicked = clicked;
        }

        public int GetIndex()
        {
            return _index;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            if (_clicked != null)
            {
                _clicked(_index);
            }
        }
    }
}
