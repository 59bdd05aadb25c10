namespace Braletra.Core.CustomControls
{
    /// <summary>
    /// A text box for a whole number: typing accepts digits only. It is a float box otherwise, so
    /// its owners check and handle it like their other number boxes.
    /// </summary>
    public class CustomNumericTextBox : CustomFloatTextBox
    {
        protected override bool AcceptsChar(char c, string before, string after)
        {
            return char.IsDigit(c);
        }
    }
}
