/*
 * Event data for a click on a relationship connector, holding the mouse position taken when the
 * click was raised.
 */
using System.Windows;

namespace DBSchemaViewer.FrontEnd.DiagramUserControls.CustomEvents
{
    public class RelationCtlMouseOperationBubblingArgs
    {
        public Point mousePosition { get; private set; }

        public RelationCtlMouseOperationBubblingArgs(Point theMousePosition)
        {
            this.mousePosition = theMousePosition;
        }
    }
}
