using System.Drawing;
using System.Windows.Forms;
using Braletra.MelroVik.Properties;

namespace Braletra.MelroVik.UserControls
{
    /// <summary>
    /// The page that the main window shows first and returns to: the start picture.
    /// </summary>
    public class StartControl : CustomUserControl
    {
        public StartControl()
        {
            PictureBox picture = new PictureBox();
            picture.Dock = DockStyle.Fill;
            picture.SizeMode = PictureBoxSizeMode.CenterImage;
            picture.Image = Resources.StartPicture;
            Controls.Add(picture);
            Size = new Size(741, 540);
            _callerDialog = CustomUserControls.StartControl;
        }
    }
}
