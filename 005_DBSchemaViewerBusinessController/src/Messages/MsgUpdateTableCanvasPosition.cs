using System.Windows;

namespace DBSchemaViewer.Business.Controller.Messages
{
    /// <summary>
    /// A table's new unscaled canvas position, sent while its heading is dragged.
    /// </summary>
    public class MsgUpdateTableCanvasPosition : MsgBase
    {
        public int tableID { get; set; }

        public Point newPosition { get; set; }
    }
}
