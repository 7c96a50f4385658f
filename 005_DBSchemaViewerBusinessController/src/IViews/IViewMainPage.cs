using System.Windows;
using DBSchemaViewer.BackEnd.Entities;

namespace DBSchemaViewer.Business.Controller.IViews
{
    /// <summary>
    /// The calls the controller makes on the main page, as the page declares them.
    /// </summary>
    public interface IViewMainPage
    {
        void WipeAllTheDiagramUIControls();
        void ResetSelectedControl();
        void UpdateCanvasSize(Size newSize);
        void CreateTableControl(EntityTable newTable);
        void CreateRelationControl(EntityRelation newRelation);
        void RefreshMainCanvas();
        void UpdateRelationControlCanvasPosition(EntityRelation relation);
        void UpdateTableEntityOnControlButNotUI(EntityTable modifiedTable);
    }
}
