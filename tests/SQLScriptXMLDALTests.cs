/*
 * Builds both simplified XML outputs from a store holding one Customer to Order relation and
 * checks that they agree on tables, columns, keys and the relation. The script output takes a
 * database name and the report output an engine number, each written back as given.
 */
using System.Linq;
using System.Xml.Linq;
using DBSchemaViewer.BackEnd.ModelXML;
using Xunit;

namespace DBSchemaViewer.Tests
{
    public class SQLScriptXMLDALTests
    {
        [Fact]
        public void ScriptAndReportXMLHoldTablesKeysAndRelations()
        {
            var (customer, order) = TestData.CustomerAndOrder();
            new RelationDAL().CreateRelation(
                TestData.Relation(customer.InternalID, customer.Fields[0].InternalID, order.InternalID, order.Fields[1].InternalID));
            SQLScriptXMLDAL sqlScriptXMLDAL = new SQLScriptXMLDAL();

            // Parsing into XElement requires each output to be well-formed XML with a single root.
            XElement script = XElement.Parse(sqlScriptXMLDAL.GenerateSimplifiedXMLForSQLScriptGeneration("Shop"));
            XElement report = XElement.Parse(sqlScriptXMLDAL.GenerateSimplifiedXMLForTabularReportGeneration(1));

            Assert.Equal("Shop", script.Element("name").Value);
            Assert.Equal("1", report.Element("dbEngine").Value);
            // The same checks run on both outputs, so their tables and relations sections share
            // one shape.
            foreach (XElement database in new[] { script, report })
            {
                XElement[] tables = database.Element("tables").Elements("table").ToArray();
                Assert.Equal(new[] { "Customer", "Order" }, tables.Select(t => t.Element("name").Value));
                Assert.Equal(new[] { "Id", "Name" }, tables[0].Element("columns").Elements("column").Select(c => c.Element("name").Value));
                // Name's length of 50 is written as element text.
                Assert.Equal("50", tables[0].Element("columns").Elements("column").Last().Element("length").Value);
                // Order's primary key holds only Id.
                Assert.Equal("Id", Assert.Single(tables[1].Element("pk").Elements("field")).Value);
                XElement relation = Assert.Single(database.Element("relations").Elements("relation"));
                // The master is the relation's origin table and the detail is its destination;
                // tables and fields appear by name, not by ID.
                Assert.Equal("Customer", relation.Element("tableMaster").Value);
                Assert.Equal("Order", relation.Element("tableDetail").Value);
                Assert.Equal("Id", relation.Element("master").Element("field").Value);
                Assert.Equal("CustomerId", relation.Element("detail").Element("field").Value);
            }
        }
    }
}
