using System.Windows;

namespace DBSchemaViewer.BackEnd.Entities
{
    /// <summary>
    /// Plain public fields, so assigning them raises no change notifications and binding targets
    /// are not refreshed.
    /// </summary>
    public class EntityDocumentSettings
    {
        /// <summary>
        /// Actual canvas size.
        /// This property does not contain observer programming, so you will need to do in the
        /// calling code something like e_Document.CanvasSize = winMain.cCanvasDrawing.RenderSize;
        /// </summary>
        public Size CanvasSize;

        /// <summary>
        /// Description.
        /// </summary>
        public string SelectedDBEngine;
    }
}
