/*
 * Exercises RelationDAL over the Customer and Order tables from TestData. It covers creating
 * relations and reading them all, by table and by ID, counting how often a field is a destination,
 * searching by field IDs, and deleting. Relations take their IDs from the same counter as tables
 * and fields.
 */
using System.Collections.Generic;
using System.Linq;
using DBSchemaViewer.BackEnd.Entities;
using DBSchemaViewer.BackEnd.ModelXML;
using Xunit;

namespace DBSchemaViewer.Tests
{
    public class RelationDALTests
    {
        private readonly RelationDAL _relationDAL = new RelationDAL();

        [Fact]
        public void CreatedRelationIsReadAllByTableAndById()
        {
            var (customer, order) = TestData.CustomerAndOrder();
            // "Other" is created after Customer and Order, so it holds the highest table ID so
            // far.
            EntityTable other = new TableDAL().CreateTable(TestData.Table("Other", 0, 0));

            EntityRelation created = _relationDAL.CreateRelation(
                TestData.Relation(customer.InternalID, customer.Fields[0].InternalID, order.InternalID, order.Fields[1].InternalID));

            // The relation's ID is higher still, which shows tables and relations draw from one
            // counter.
            Assert.True(created.InternalID > other.InternalID);
            EntityRelation read = Assert.Single(_relationDAL.GetRelations());
            Assert.Equal(created.InternalID, read.InternalID);
            Assert.Equal(customer.InternalID, read.TableOriginID);
            Assert.Equal(order.InternalID, read.TableDestinationID);
            Assert.Equal(order.Fields[1].InternalID, Assert.Single(read.RelationFields).FieldDestination);
            // GetRelationsByTableID finds a relation from either end, origin (Customer) or
            // destination (Order).
            Assert.Equal(created.InternalID, Assert.Single(_relationDAL.GetRelationsByTableID(customer.InternalID)).InternalID);
            Assert.Single(_relationDAL.GetRelationsByTableID(order.InternalID));
            // A table with no relations gives an empty result, not null.
            Assert.Empty(_relationDAL.GetRelationsByTableID(other.InternalID));
            EntityRelation byID = _relationDAL.GetRelationByRelationID(created.InternalID);
            Assert.Equal(customer.Fields[0].InternalID, byID.RelationFields[0].FieldOrigin);
        }

        [Fact]
        public void DestinationsAndFieldsAreCounted()
        {
            var (customer, order) = TestData.CustomerAndOrder();
            int fkID = order.Fields[1].InternalID;
            // Both relations end at the same Order field, fkID, and start from different Customer
            // fields.
            EntityRelation first = _relationDAL.CreateRelation(
                TestData.Relation(customer.InternalID, customer.Fields[0].InternalID, order.InternalID, fkID));
            _relationDAL.CreateRelation(
                TestData.Relation(customer.InternalID, customer.Fields[1].InternalID, order.InternalID, fkID));

            // Counts relations that have the field as a destination: fkID is in two,
            // Customer.Fields[0] is only an origin, so 0.
            Assert.Equal(2, _relationDAL.CountNumberOfFKRelationDestinationsASingleFieldHas(fkID));
            Assert.Equal(0, _relationDAL.CountNumberOfFKRelationDestinationsASingleFieldHas(customer.Fields[0].InternalID));
            // Returns relation IDs. A relation matches when it touches the table at either end and
            // any listed field ID appears on either side of its field pairs. Here only the first
            // relation uses Customer.Fields[0].
            Assert.Equal(new List<int> { first.InternalID },
                _relationDAL.GetRelationsHaving(order.InternalID, new List<int> { customer.Fields[0].InternalID }));
            // Both relations touch Customer and both contain fkID, so both match.
            Assert.Equal(2, _relationDAL.GetRelationsHaving(customer.InternalID, new List<int> { fkID, order.Fields[0].InternalID }).Count);
            // Order.Fields[0] is in neither relation, so nothing matches.
            Assert.Empty(_relationDAL.GetRelationsHaving(customer.InternalID, new List<int> { order.Fields[0].InternalID }));
        }

        [Fact]
        public void DeleteRemovesTheRelationAndUnknownIdsGiveNull()
        {
            var (customer, order) = TestData.CustomerAndOrder();
            EntityRelation created = _relationDAL.CreateRelation(
                TestData.Relation(customer.InternalID, customer.Fields[0].InternalID, order.InternalID, order.Fields[1].InternalID));

            // An unknown ID is ignored without an exception.
            _relationDAL.DeleteRelation(999);
            Assert.Single(_relationDAL.GetRelations());
            _relationDAL.DeleteRelation(created.InternalID);

            Assert.Empty(_relationDAL.GetRelations());
            // A missing relation ID gives null.
            Assert.Null(_relationDAL.GetRelationByRelationID(created.InternalID));
        }
    }
}
