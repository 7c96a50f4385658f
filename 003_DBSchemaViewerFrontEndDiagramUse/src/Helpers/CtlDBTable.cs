/*
 * Empty helper class sharing the table control's name in another namespace.
 */
using DBSchemaViewer.FrontEnd.DiagramUserControls.CustomEvents;
using DBSchemaViewer.BackEnd.Entities;

namespace DBSchemaViewer.FrontEnd.DiagramUserControls.Helpers
{
    public class CtlDBTable
    {
        public CtlDBTable()
        { }

    }
}
