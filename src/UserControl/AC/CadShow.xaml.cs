using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace DalnoRio.UserControl.AC
{
    /// <summary>
    /// Shows the current fan's outline picture, scaled to fit this control.
    /// </summary>
    public partial class CadShow : System.Windows.Controls.UserControl
    {
        public CadShow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Scales the picture by the smaller of the two ratios of this control's size to the
        /// picture's, so the whole outline fits; without a size or a picture nothing changes.
        /// </summary>
        public void UpdateRenderTransform()
        {
            if (OutlineImage.Source is BitmapSource bitmap && bitmap.Width > 0 && bitmap.Height > 0 && Width > 0 && Height > 0)
            {
                var scale = Math.Min(Width / bitmap.Width, Height / bitmap.Height);
                OutlineScale.ScaleX = scale;
                OutlineScale.ScaleY = scale;
            }
        }

        private void OutlineImage_TargetUpdated(object sender, DataTransferEventArgs e)
        {
            UpdateRenderTransform();
        }
    }
}
