/*
 * Checks the save and load round trip, the settings header, the metadata store's contents and the
 * Copy methods of tables and relations. The first test shows that IDs continue from a seed saved
 * in the document header. Loading a document therefore also sets the ID counter back to that
 * document's seed.
 */
using System.Linq;
using System.Xml.Linq;
using DBSchemaViewer.BackEnd.Entities;
using DBSchemaViewer.BackEnd.ModelXML;
using Xunit;

namespace DBSchemaViewer.Tests
{
    public class DocumentTests
    {
        [Fact]
        public void SavedContentLoadsBackAndNextIDCarriesOnFromItsSeed()
        {
            DocumentDAL documentDAL = new DocumentDAL();
            TableDAL tableDAL = new TableDAL();
            documentDAL.NewDocument();
            EntityTable stored = tableDAL.CreateTable(TestData.Table("Customer", 10, 20,
                new EntityTableFieldEntry("Id", true, false, 1, 4)));
            string saved = documentDAL.DocumentContent;
            // The header's lastid is the last ID handed out. The table takes one ID and its only
            // field the next, so the seed equals the field's ID: table 5, field 6, lastid 6.
            int seed = (int)XElement.Parse(saved).Element("header").Element("idseed").Attribute("lastid");
            Assert.Equal(stored.Fields[0].InternalID, seed);

            // The store is changed after saving, so the load below has to replace it.
            tableDAL.CreateTable(TestData.Table("Later", 0, 0));
            Assert.True(documentDAL.LoadDocument(saved));

            // "Later" is gone, so loading replaces the tables instead of merging them in.
            Assert.Equal(new[] { "Customer" }, tableDAL.GetTables().Select(t => t.Name));
            // The next ID is seed + 1 even though "Later" took IDs above the seed before the load.
            Assert.Equal(seed + 1, tableDAL.CreateTable(TestData.Table("Next", 0, 0)).InternalID);
        }

        [Fact]
        public void SettingsAreReadAndWritten()
        {
            new DocumentDAL().NewDocument();
            MetadataDAL metadataDAL = new MetadataDAL();

            EntityDocumentSettings settings = metadataDAL.RetrieveDocumentSettings();
            Assert.Equal(2048, settings.CanvasSize.Width);
            Assert.Equal(1200, settings.CanvasSize.Height);
            Assert.Equal("SQLSERVER", settings.SelectedDBEngine);

            // Assigning CanvasSize.Width in place compiles only because CanvasSize is a field.
            // Size is a struct, so through a property this would change a copy and fail to
            // compile.
            settings.CanvasSize.Width = 800;
            settings.CanvasSize.Height = 600;
            settings.SelectedDBEngine = "MYSQL";
            // The written values are compared against a fresh read, not against the object that
            // was changed.
            metadataDAL.SetDocumentSettings(settings);

            EntityDocumentSettings read = metadataDAL.RetrieveDocumentSettings();
            Assert.Equal(800, read.CanvasSize.Width);
            Assert.Equal(600, read.CanvasSize.Height);
            Assert.Equal("MYSQL", read.SelectedDBEngine);
        }

        [Fact]
        public void MetadataStoreHoldsEnginesAndTypes()
        {
            MetaDataStoreXML store = MetaDataStoreXML.Instance;

            // The engine list includes SQLSERVER, the default SelectedDBEngine of a new document.
            Assert.Contains(store.DBEnginesBranch.Elements(), e => (string)e.Attribute("xmlDescription") == "SQLSERVER");
            Assert.NotEmpty(store.DBTypesBranch.Elements());
        }

        [Fact]
        public void CopiesAreDeep()
        {
            EntityTable table = TestData.Table("Customer", 10, 20, new EntityTableFieldEntry("Id", true, false, 1, 4));
            table.InternalID = 7;
            // Changing the copy's field name leaves the original unchanged, so Fields is copied
            // item by item, not shared.
            EntityTable tableCopy = table.Copy();
            tableCopy.Fields[0].FieldName = "Changed";
            Assert.Equal("Id", table.Fields[0].FieldName);
            Assert.Equal(7, tableCopy.InternalID);
            Assert.Equal(20, tableCopy.CanvasCoordinates.Y);
            Assert.True(tableCopy.Fields[0].IsPrimaryKey);

            EntityRelation relation = TestData.Relation(1, 2, 3, 4);
            EntityRelation relationCopy = relation.Copy();
            // The same holds for RelationFields in a relation copy.
            relationCopy.RelationFields[0].FieldDestination = 9;
            Assert.Equal(4, relation.RelationFields[0].FieldDestination);
            Assert.Equal(3, relationCopy.TableDestinationID);
            Assert.Equal(2, relationCopy.RelationFields[0].FieldOrigin);
        }
    }
}
