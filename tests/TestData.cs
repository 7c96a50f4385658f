/*
 * Builds test fixtures: Table and Relation wrap their arguments in entity objects, and
 * CustomerAndOrder starts a new shared XML document through DocumentDAL, then adds two tables
 * through TableDAL and returns what CreateTable gave back.
 */
using System.Collections.ObjectModel;
using System.Windows;
using DBSchemaViewer.BackEnd.Entities;
using DBSchemaViewer.BackEnd.ModelXML;
using Xunit;

// Every DAL shares the one DataStoreXML document.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DBSchemaViewer.Tests
{
    internal static class TestData
    {
        public static EntityTable Table(string name, double x, double y, params EntityTableFieldEntry[] fields)
        {
            // The params array is copied into a new ObservableCollection, so calling with no
            // fields gives an empty collection.
            return new EntityTable
            {
                Name = name,
                CanvasCoordinates = new Point(x, y),
                Fields = new ObservableCollection<EntityTableFieldEntry>(fields)
            };
        }

        public static EntityRelation Relation(int tableFrom, int fieldFrom, int tableTo, int fieldTo)
        {
            // The relation holds exactly one field pair, linking fieldFrom in tableFrom to fieldTo
            // in tableTo.
            return new EntityRelation
            {
                TableOriginID = tableFrom,
                TableDestinationID = tableTo,
                RelationFields = new ObservableCollection<EntityRelationField>
                {
                    new EntityRelationField { FieldOrigin = fieldFrom, FieldDestination = fieldTo }
                }
            };
        }

        /// <summary>
        /// A new document holding Customer (Id key, Name) and Order (Id key, CustomerId), without
        /// relations.
        /// </summary>
        public static (EntityTable customer, EntityTable order) CustomerAndOrder()
        {
            // Runs before the tables are created so that each call begins on a new document.
            new DocumentDAL().NewDocument();
            TableDAL tableDAL = new TableDAL();
            EntityTable customer = tableDAL.CreateTable(Table("Customer", 10, 20,
                new EntityTableFieldEntry("Id", true, false, 1, 4),
                new EntityTableFieldEntry("Name", false, false, 2, 50)));
            EntityTable order = tableDAL.CreateTable(Table("Order", 300, 40,
                new EntityTableFieldEntry("Id", true, false, 1, 4),
                new EntityTableFieldEntry("CustomerId", false, false, 1, 4)));
            // Returns the objects that CreateTable produced, not the inputs built by Table.
            return (customer, order);
        }
    }
}
