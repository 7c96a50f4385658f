/*
 * Dispatches each message a view sends to one of three commands. Each command first changes the
 * shared document through the DALs, then reads back what changed and calls every added view in
 * turn. The controller owns the list of views and one instance of each DAL; RunCommand returns
 * nothing, so views learn the outcome only from the calls made on them. A load rebuilds each view
 * from scratch, a move only repositions the relations that touch the moved table, and a new
 * relation is drawn while its destination table's entity is refreshed.
 */
using System.Collections.Generic;
using DBSchemaViewer.BackEnd.Entities;
using DBSchemaViewer.BackEnd.ModelXML;
using DBSchemaViewer.Business.Controller.IViews;
using DBSchemaViewer.Business.Controller.Messages;

namespace DBSchemaViewer.Business.Controller
{
    /// <summary>
    /// Joins the views to the back end: a view sends a message with RunCommand, the controller
    /// changes the document through the DALs and then tells every added view what to show.
    /// </summary>
    public class ControllerRunner
    {
        #region Private Fields
        /// <summary>
        /// Views are called in the order they were added. The sender given to RunCommand gets the
        /// same calls as any other view, and only if it was added here.
        /// </summary>
        private List<IViewMainPage> _views = new List<IViewMainPage>();
        private DocumentDAL _documentDAL = new DocumentDAL();
        private MetadataDAL _metadataDAL = new MetadataDAL();
        private TableDAL _tableDAL = new TableDAL();
        private RelationDAL _relationDAL = new RelationDAL();
        #endregion

        #region Public Methods
        /// <summary>
        /// Duplicates are not checked, so adding the same view twice makes every command call it
        /// twice.
        /// </summary>
        public void AddView(IViewMainPage view)
        {
            _views.Add(view);
        }

        /// <summary>
        /// The cast is chosen by MessageType_info alone, so it must match the message's class or an
        /// InvalidCastException follows. For example, MsgUpdateTableCanvasPosition has no
        /// constructor that sets the type. If the caller leaves it at 0
        /// (LoadStringContentIntoDiag), the message is cast to MsgLoadStringContentIntoDiag and
        /// throws.
        /// </summary>
        public void RunCommand(IViewMainPage sender, MsgBase msg)
        {
            switch (msg.MessageType_info)
            {
                case MessageType.LoadStringContentIntoDiag:
                    LoadStringContentIntoDiag((MsgLoadStringContentIntoDiag)msg);
                    break;
                case MessageType.UpdateTableCanvasPosition:
                    UpdateTableCanvasPosition((MsgUpdateTableCanvasPosition)msg);
                    break;
                case MessageType.CreateRelation:
                    CreateRelation((MsgCreateRelation)msg);
                    break;
                // Values outside the enum do nothing.
                default:
                    break;
            }
        }
        #endregion

        #region Commands
        private void LoadStringContentIntoDiag(MsgLoadStringContentIntoDiag msg)
        {
            // The reads below see whatever this load put in the store, so it has to come first.
            // Its result is not looked at here.
            _documentDAL.LoadDocument(msg.xmlContent);
            EntityDocumentSettings settings = _metadataDAL.RetrieveDocumentSettings();
            EntityTable[] tables = _tableDAL.GetTables();
            EntityRelation[] relations = _relationDAL.GetRelations();

            // Every view gets the same sequence: wipe, reset selection, canvas size, tables,
            // relations, then refresh last, once all controls exist.
            foreach (IViewMainPage view in _views)
            {
                view.WipeAllTheDiagramUIControls();
                view.ResetSelectedControl();
                view.UpdateCanvasSize(settings.CanvasSize);
                // A relation control looks up the controls of its tables, so tables come first.
                foreach (EntityTable table in tables)
                {
                    view.CreateTableControl(table);
                }
                foreach (EntityRelation relation in relations)
                {
                    view.CreateRelationControl(relation);
                }
                view.RefreshMainCanvas();
            }
        }

        private void UpdateTableCanvasPosition(MsgUpdateTableCanvasPosition msg)
        {
            // The position is stored before the views are called. Only relations with this table
            // at either end are read, and with none the views get no call at all.
            _tableDAL.UpdateTableCanvasPosition(msg.tableID, msg.newPosition);
            EntityRelations relations = _relationDAL.GetRelationsByTableID(msg.tableID);

            foreach (IViewMainPage view in _views)
            {
                // The table control itself gets no call; only its relation controls are
                // repositioned.
                foreach (EntityRelation relation in relations)
                {
                    view.UpdateRelationControlCanvasPosition(relation);
                }
            }
        }

        /// <summary>
        /// Stores the relation and marks each of its destination fields as a foreign key.
        /// </summary>
        private void CreateRelation(MsgCreateRelation msg)
        {
            // The returned relation carries the newly assigned InternalID, which the views need.
            EntityRelation relation = _relationDAL.CreateRelation(msg.relation);
            foreach (EntityRelationField field in relation.RelationFields)
            {
                // Flags are only set to true here, once for each field pair of the relation.
                _tableDAL.UpdateFKField(relation.TableDestinationID, field.FieldDestination, true);
            }
            // Read after the flags are set, so the entity sent to the views already shows
            // IsForeignKey true.
            EntityTable destinationTable = _tableDAL.GetTable(relation.TableDestinationID);

            foreach (IViewMainPage view in _views)
            {
                view.CreateRelationControl(relation);
                view.UpdateTableEntityOnControlButNotUI(destinationTable);
            }
        }
        #endregion
    }
}
