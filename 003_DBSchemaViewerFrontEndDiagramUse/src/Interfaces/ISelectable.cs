/*
 * Contract for diagram items that can be selected, unselected, and queried.
 */
namespace DBSchemaViewer.FrontEnd.DiagramUserControls.Interfaces
{
    public interface ISelectable
    {
        bool IsSelected{ get; }
        void Select();
        void unSelect();
    }
}
