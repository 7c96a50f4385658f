/*
 * Drives ControllerRunner with a view that records each call as a short string, then checks the
 * call sequence and the store. The store is read through fresh DAL instances, so these checks rely
 * on every DAL instance working on one shared document. Each test first loads a saved Customer and
 * Order diagram, so the controller starts from a known document.
 */
using System.Collections.Generic;
using System.Windows;
using DBSchemaViewer.BackEnd.Entities;
using DBSchemaViewer.BackEnd.ModelXML;
using DBSchemaViewer.Business.Controller;
using DBSchemaViewer.Business.Controller.IViews;
using DBSchemaViewer.Business.Controller.Messages;
using Xunit;

namespace DBSchemaViewer.Tests
{
    public class ControllerRunnerTests
    {
        /// <summary>
        /// Each interface call adds exactly one string. UpdateTableEntityOnControlButNotUI reads
        /// Fields[0], so it throws for a table without fields.
        /// </summary>
        private class RecordingView : IViewMainPage
        {
            public List<string> Calls = new List<string>();

            public void WipeAllTheDiagramUIControls() { Calls.Add("Wipe"); }
            public void ResetSelectedControl() { Calls.Add("Reset"); }
            public void UpdateCanvasSize(Size newSize) { Calls.Add($"Canvas {newSize.Width}x{newSize.Height}"); }
            public void CreateTableControl(EntityTable newTable) { Calls.Add("Table " + newTable.Name); }
            public void CreateRelationControl(EntityRelation newRelation) { Calls.Add($"Relation {newRelation.TableOriginID}->{newRelation.TableDestinationID}"); }
            public void RefreshMainCanvas() { Calls.Add("Refresh"); }
            public void UpdateRelationControlCanvasPosition(EntityRelation relation) { Calls.Add("MoveRelation " + relation.InternalID); }
            public void UpdateTableEntityOnControlButNotUI(EntityTable modifiedTable) { Calls.Add($"TableEntity {modifiedTable.Name} FK {modifiedTable.Fields[0].IsForeignKey}"); }
        }

        /// <summary>
        /// xUnit builds a new class instance for each test, so the controller and view are fresh
        /// each time; the document store is not reset by this.
        /// </summary>
        private readonly ControllerRunner _controller = new ControllerRunner();
        private readonly RecordingView _view = new RecordingView();
        private EntityTable _customer, _order;
        private EntityRelation _relation;

        /// <summary>
        /// Sends Customer and Order with a relation, saved and then replaced by an empty document,
        /// as the page's script does.
        /// </summary>
        private void LoadSavedDiagram()
        {
            (_customer, _order) = TestData.CustomerAndOrder();
            // The relation is written straight into the store, from Customer's first field to
            // Order's second field.
            _relation = new RelationDAL().CreateRelation(
                TestData.Relation(_customer.InternalID, _customer.Fields[0].InternalID, _order.InternalID, _order.Fields[1].InternalID));
            DocumentDAL documentDAL = new DocumentDAL();
            // Captured before NewDocument empties the store, so the controller can only see these
            // tables by loading this text back.
            string saved = documentDAL.DocumentContent;
            documentDAL.NewDocument();

            // The view is added before the load message so that it receives the load calls.
            _controller.AddView(_view);
            _controller.RunCommand(_view, new MsgLoadStringContentIntoDiag(MessageType.LoadStringContentIntoDiag) { xmlContent = saved });
        }

        [Fact]
        public void LoadFillsTheStoreAndDrawsTablesBeforeRelations()
        {
            LoadSavedDiagram();

            // "Canvas 2048x1200" is the new-document default (also checked in DocumentTests) that
            // has survived the save and the load.
            Assert.Equal(new[] { "Wipe", "Reset", "Canvas 2048x1200", "Table Customer", "Table Order",
                $"Relation {_customer.InternalID}->{_order.InternalID}", "Refresh" }, _view.Calls);
            Assert.Equal(2, new TableDAL().GetTables().Length);
            Assert.Single(new RelationDAL().GetRelations());
        }

        [Fact]
        public void MoveStoresThePositionAndMovesTheTablesRelations()
        {
            LoadSavedDiagram();
            // Drops the load calls so only the move's calls are compared.
            _view.Calls.Clear();

            MsgUpdateTableCanvasPosition msg = new MsgUpdateTableCanvasPosition();
            msg.MessageType_info = MessageType.UpdateTableCanvasPosition;
            msg.tableID = _order.InternalID;
            // Whole numbers are used because TableDAL stores rounded positions; 150.2 would read
            // back as 150.
            msg.newPosition = new Point(520, 180);
            _controller.RunCommand(_view, msg);

            // Exactly one relation touches Order, so there is one move call and no table call.
            Assert.Equal(new[] { "MoveRelation " + _relation.InternalID }, _view.Calls);
            Assert.Equal(new Point(520, 180), new TableDAL().GetTable(_order.InternalID).CanvasCoordinates);
        }

        [Fact]
        public void CreateRelationStoresItMarksTheForeignKeyAndDrawsIt()
        {
            LoadSavedDiagram();
            _view.Calls.Clear();
            // This relation ends at Order.Fields[0], not Fields[1] like the loaded one. The view's
            // record of Fields[0]'s flag therefore shows what this command sets.
            EntityRelation dragged = TestData.Relation(_customer.InternalID, _customer.Fields[0].InternalID, _order.InternalID, _order.Fields[0].InternalID);

            _controller.RunCommand(_view, new MsgCreateRelation(MessageType.CreateRelation) { relation = dragged });

            EntityRelation stored = new RelationDAL().GetRelationByRelationID(dragged.InternalID);
            Assert.Equal(_order.Fields[0].InternalID, stored.RelationFields[0].FieldDestination);
            Assert.True(new TableDAL().GetTableField(_order.InternalID, _order.Fields[0].InternalID).IsForeignKey);
            // Only the new relation control and the destination table's entity are sent; there is
            // no wipe or refresh.
            Assert.Equal(new[] { $"Relation {_customer.InternalID}->{_order.InternalID}", "TableEntity Order FK True" }, _view.Calls);
        }
    }
}
