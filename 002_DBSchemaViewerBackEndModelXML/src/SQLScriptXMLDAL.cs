/*
 * Builds simplified XML descriptions of the current schema for script and report generation. Both
 * public methods put a tables subtree and a relations subtree under a database element, and differ
 * only in writing the database name or the engine number as its first child. Tables come from
 * TableDAL.GetTables and relations from RelationDAL.GetRelations, and the relations' table and
 * field ids are turned into names through TableDAL lookups. Each method returns the finished tree
 * as XML text.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using DBSchemaViewer.BackEnd.Entities;

namespace DBSchemaViewer.BackEnd.ModelXML
{
    /// <summary>
    /// Generate an xml simplified structure  used to in order to generate the sql database creation script
    /// </summary>
    public class SQLScriptXMLDAL
    {
        DataStoreXML _dataStoreXML = DataStoreXML.Instance;
        
        public SQLScriptXMLDAL()
        {

        }

        /// <summary>
        /// Generate a xml document used to simplify sql scripting generation.
        /// </summary>
        public string GenerateSimplifiedXMLForSQLScriptGeneration(String databaseName)
        {
            // Both subtrees reflect what the data layer returns at the moment of the call.
            XElement tableStatement = generateTablesXMLSubStree();

            //---------------------------------------------EXTRACT RELATION INNER DOM INFORMATION (TABLE RELATIONS)
            XElement relationStatement = generateRelationsXMLSubtree();
            
            //---------------------------------------------BUILD A STRUCTURED XML DOCUMENT

            XElement databaseNode = new XElement("database",
                                    new XElement("name", databaseName),
                                   tableStatement,
                                   relationStatement
                                   );

            // Yields text shaped like a database element holding name, tables and relations.
            return (databaseNode.ToString());
        }

        private XElement generateTablesXMLSubStree()
        {
            XElement tableSubTree = null;

            TableDAL tableDAL = new TableDAL();
            EntityTable[] tables = tableDAL.GetTables();

            // Each table gives a name, a columns list with name, type and length per field, and a
            // pk element naming the primary-key fields; fields Id (key) and Name give two column
            // elements and one pk field Id. The query runs when the tables element below
            // enumerates it.
            var tableStatement = from p in tables
                                 select new XElement("table",
                                            new XElement("name", p.Name),
                                            new XElement("columns", from pcolumns in p.Fields
                                                                            select new XElement("column",
                                                                                                        new XElement("name", pcolumns.FieldName),
                                                                                                        new XElement("type", pcolumns.Type),
                                                                                                        new XElement("length", pcolumns.Length)
                                                                                                         )),
                                            new XElement("pk", from pcolumns in p.Fields where pcolumns.IsPrimaryKey == true
                                                               select new XElement("field", pcolumns.FieldName)

                                            )
                                         );

            tableSubTree =  new XElement("tables", tableStatement);
            return (tableSubTree);
        }

        private XElement generateRelationsXMLSubtree()
        {
            XElement relationSubTree = null;

            RelationDAL relationDAL = new RelationDAL();

            TableDAL tableDAL = new TableDAL();
            EntityRelation[] relations = relationDAL.GetRelations();

            // Table ids become names through GetTable and each field pair through GetTableField;
            // master lists origin fields and detail lists destination fields in the same order, so
            // the nth master field pairs with the nth detail field. The columns element stays
            // empty.
            var relationStatement = from p in relations
                                    select new XElement("relation",
                                            new XElement("tableMaster", tableDAL.GetTable(p.TableOriginID).Name),
                                            new XElement("tableDetail", tableDAL.GetTable(p.TableDestinationID).Name),
                                            new XElement("columns"),
                                            new XElement("master", from pFieldRelations in p.RelationFields
                                                                   select new XElement("field", tableDAL.GetTableField(p.TableOriginID, pFieldRelations.FieldOrigin).FieldName)),
                                            new XElement("detail", from pFieldRelations in p.RelationFields
                                                                   select new XElement("field", tableDAL.GetTableField(p.TableDestinationID, pFieldRelations.FieldDestination).FieldName))
                                            );

            // The deferred query above is enumerated here, where every lookup actually runs.
            relationSubTree =   new XElement("relations", relationStatement);
            return relationSubTree;
        }

        /// <param name="dbEngine">a dbengine as => http://www.connectionstrings.com/all-providers/</param>
        public string GenerateSimplifiedXMLForTabularReportGeneration(int dbEngine)
        {
            // Uses the same subtrees as the script version; only the engine number, written as
            // decimal text, replaces the name.
            XElement tableStatement = generateTablesXMLSubStree();

            //---------------------------------------------EXTRACT RELATION INNER DOM INFORMATION (TABLE RELATIONS)
            XElement relationStatement = generateRelationsXMLSubtree();

            //---------------------------------------------BUILD A STRUCTURED XML DOCUMENT

            XElement databaseNode = new XElement("database",
                                    new XElement("dbEngine", dbEngine.ToString()),
                                   tableStatement, relationStatement
                                   );

            return (databaseNode.ToString());
        }
    }
}
