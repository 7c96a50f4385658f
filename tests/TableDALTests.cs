/*
 * Tests TableDAL: how IDs are assigned and read back, whole-table and single-field updates, moves,
 * foreign-key flags and deletion. It also covers what unknown IDs do and how stored positions are
 * parsed when all tables are read.
 */
using System;
using System.Linq;
using System.Windows;
using DBSchemaViewer.BackEnd.Entities;
using DBSchemaViewer.BackEnd.ModelXML;
using Xunit;

namespace DBSchemaViewer.Tests
{
    public class TableDALTests
    {
        private readonly TableDAL _tableDAL = new TableDAL();

        [Fact]
        public void CreateGivesConsecutiveIdsAndReadsBack()
        {
            var (customer, _) = TestData.CustomerAndOrder();

            // A table takes one ID and its fields the following ones, in order: Customer 5 gives
            // Id 6 and Name 7.
            Assert.Equal(customer.InternalID + 1, customer.Fields[0].InternalID);
            Assert.Equal(customer.InternalID + 2, customer.Fields[1].InternalID);
            Assert.Equal(new[] { "Customer", "Order" }, _tableDAL.GetTables().Select(t => t.Name));

            EntityTable read = _tableDAL.GetTable(customer.InternalID);
            Assert.Equal(new Point(10, 20), read.CanvasCoordinates);
            Assert.Equal(new[] { "Id", "Name" }, read.Fields.Select(f => f.FieldName));
            Assert.True(read.Fields[0].IsPrimaryKey);
            Assert.Equal(50, read.Fields[1].Length);
            // The column type is stored and read back as a number.
            Assert.Equal(2, read.Fields[1].Type);
        }

        [Fact]
        public void UpdateKeepsStoredFieldIdsAndGivesNewFieldsOne()
        {
            var (customer, _) = TestData.CustomerAndOrder();
            int storedID = customer.Fields[0].InternalID;
            customer.Name = "Client";
            customer.Fields.RemoveAt(1);
            // The added field has no stored ID yet.
            customer.Fields.Add(new EntityTableFieldEntry("Email", false, false, 2, 80));

            // UpdateTable gives the new field an ID from the counter, higher than any ID already
            // stored.
            _tableDAL.UpdateTable(customer);

            EntityTable read = _tableDAL.GetTable(customer.InternalID);
            Assert.Equal("Client", read.Name);
            // A kept field keeps its ID; the removed field is dropped from the stored table.
            Assert.Equal(storedID, read.Fields[0].InternalID);
            Assert.Equal("Email", read.Fields[1].FieldName);
            Assert.True(read.Fields[1].InternalID > storedID);
        }

        [Fact]
        public void OneFieldIsUpdated()
        {
            var (customer, _) = TestData.CustomerAndOrder();
            EntityTableFieldEntry field = customer.Fields[1];
            field.FieldName = "FullName";
            field.Length = 120;
            field.IsForeignKey = true;

            // Finds the field by its InternalID within the given table and overwrites name, length
            // and FK flag.
            _tableDAL.UpdateTableField(customer.InternalID, field);

            EntityTableFieldEntry read = _tableDAL.GetTableField(customer.InternalID, field.InternalID);
            Assert.Equal("FullName", read.FieldName);
            Assert.Equal(120, read.Length);
            Assert.True(read.IsForeignKey);
        }

        [Fact]
        public void MoveAndForeignKeyFlagAreStored()
        {
            var (_, order) = TestData.CustomerAndOrder();

            // A fractional position, to show how it is stored.
            _tableDAL.UpdateTableCanvasPosition(order.InternalID, new Point(150.2, 75.6));
            _tableDAL.UpdateFKField(order.InternalID, order.Fields[1].InternalID, true);

            EntityTable read = _tableDAL.GetTable(order.InternalID);
            // Stored positions are rounded to whole numbers: 150.2 becomes 150 and 75.6 becomes
            // 76.
            Assert.Equal(new Point(150, 76), read.CanvasCoordinates);
            Assert.True(read.Fields[1].IsForeignKey);
            // Only the named field is flagged; the other field keeps false.
            Assert.False(read.Fields[0].IsForeignKey);
        }

        [Fact]
        public void DeleteRemovesTheTable()
        {
            var (customer, _) = TestData.CustomerAndOrder();

            _tableDAL.DeleteTable(customer.InternalID);

            // After deletion the table reads as null and is missing from GetTables.
            Assert.Null(_tableDAL.GetTable(customer.InternalID));
            Assert.Equal(new[] { "Order" }, _tableDAL.GetTables().Select(t => t.Name));
        }

        [Fact]
        public void UnknownIdsAreIgnoredOrGiveNull()
        {
            var (customer, _) = TestData.CustomerAndOrder();
            DocumentDAL documentDAL = new DocumentDAL();
            // A snapshot of the whole document, to prove the calls with unknown IDs below change
            // nothing.
            string before = documentDAL.DocumentContent;

            // Each call below uses 999, which no table or field in this store has.
            _tableDAL.UpdateTableField(customer.InternalID, new EntityTableFieldEntry { InternalID = 999, FieldName = "X" });
            _tableDAL.UpdateFKField(999, customer.Fields[0].InternalID, true);
            _tableDAL.UpdateTableCanvasPosition(999, new Point(1, 1));
            _tableDAL.DeleteTable(999);

            Assert.Equal(before, documentDAL.DocumentContent);
            Assert.Null(_tableDAL.GetTable(999));
            // An unknown table gives null, while an unknown field in a known table throws
            // InvalidOperationException instead.
            Assert.Null(_tableDAL.GetTableField(999, customer.Fields[0].InternalID));
            Assert.Throws<InvalidOperationException>(() => _tableDAL.GetTableField(customer.InternalID, 999));
        }

        [Fact]
        public void PositionsAreCutAtACommaWhenAllTablesAreRead()
        {
            // posx is written with a comma as the decimal separator.
            new DocumentDAL().LoadDocument(
                "<root><header><canvassize x='800' y='600' scalefactor='1' /><idseed lastid='1' /><dbengine type='SQLSERVER' /></header>" +
                "<body><tables><table id='1' posx='120,75' posy='40'><name>T</name><fields /></table></tables><relations /></body></root>");

            // GetTables reads "120,75" as 120, so everything from the comma on is dropped rather
            // than read as a decimal part.
            Assert.Equal(new Point(120, 40), _tableDAL.GetTables()[0].CanvasCoordinates);
            // A dot-decimal string passes through trimDecimalValues unchanged; only a comma causes
            // the cut.
            Assert.Equal("120.75", _tableDAL.trimDecimalValues("120.75"));
        }
    }
}
