/*
 * Centres a popup on a canvas: offsets are half the size difference, so canvas 800x600 and popup
 * 200x100 give 300, 250.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace DBSchemaViewer.FrontEnd.Main.Helpers
{
    public class MainPageHelper
    {
        public void CenterPopup(Popup popupCtl, Canvas rootCanvas)
        {
            popupCtl.VerticalOffset = (rootCanvas.Height - popupCtl.Height) / 2;
            popupCtl.HorizontalOffset = rootCanvas.Width / 2 - popupCtl.Width / 2;
        }
    }
}
