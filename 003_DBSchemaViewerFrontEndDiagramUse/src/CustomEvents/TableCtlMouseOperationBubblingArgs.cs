/*
 * Event data for table mouse presses and releases. It holds the mouse position, the command (drag
 * the table or create a relation) and a field's InternalID, where -1 means no field. All values
 * are fixed at construction.
 */
using System;

namespace DBSchemaViewer.FrontEnd.DiagramUserControls.CustomEvents
{
    public class TableCtlMouseOperationBubblingArgs
    {
        public enum MouseOperationCommandsEnum
        {
            DRAG_TABLE,
            CREATE_RELATION
        }

        public MouseOperationCommandsEnum mouseCommand
        {
            get;
            private set;
        }
        
        public System.Windows.Point mousePosition 
        { 
            get; 
            private set; 
        }

        public Int32 fieldID
        {
            get;
            private set;
        }

        public TableCtlMouseOperationBubblingArgs(System.Windows.Point theMousePosition, MouseOperationCommandsEnum theMouseCommand, Int32 theFieldID)
        {
            this.mousePosition = theMousePosition;
            this.mouseCommand = theMouseCommand;
            this.fieldID = theFieldID;
        }
    }
}
