/*
 * Holds one in-memory XML schema document: a root with a header (canvas size, id seed, database
 * engine) and a body holding the tables and relations branches. NewDocument or LoadDocument must
 * run first, because the branch accessors and NextID read _root and throw while it is null. The
 * lookup methods query those branches with LINQ to XML and return the live elements, so editing or
 * removing a returned element changes the stored document itself. NextID keeps the counter field
 * and the header's lastid attribute equal, so a saved and reloaded document carries on from the
 * same number.
 */
using System;
using System.Xml.Linq;
using System.Linq;

namespace DBSchemaViewer.BackEnd.ModelXML
{
    internal sealed class DataStoreXML
    { //I follow the strict singleton pattern as instance are generated when loading the static constructor
        #region Singleton Implementation
        /// <summary>
        /// Created during type initialization; the explicit static constructor below keeps that
        /// from happening before the type is first used.
        /// </summary>
        private static readonly DataStoreXML instance = new DataStoreXML();
        #endregion

        /// <summary>
        /// Null until NewDocument or LoadDocument assigns a tree.
        /// </summary>
        private XElement _root = null;
        /// <summary>
        /// Mirrors the header's idseed lastid attribute; NextID raises both together.
        /// </summary>
        private int _lastInternalID = 0;

        //Explicit static constructor to tell C# compiler
        //not to mark type as beforefieldinit
        static DataStoreXML()
        {
        }

        private DataStoreXML() { }

        public static DataStoreXML Instance
        {
            get { return instance; }
        }

        public XElement SettingsBranch
        {
            get
            {
                // Returns null if the root has no header element.
                return _root.Element("header");
            }
        }

        public XElement RelationsBranch
        {
            get
            {
                // Throws NullReferenceException when body is missing, since Element is then called
                // on null.
                return _root.Element("body").Element("relations");
            }
        }

        public XElement TablesBranch
        {
            get
            {
                return _root.Element("body").Element("tables");
            }
        }

        /// <summary>
        /// Replaces any current document. The seed starts at 1 and the counter is reset to it, so
        /// the first NextID gives 2.
        /// </summary>
        public void NewDocument()
        {
            //Header elements
            object[] header = { new XElement("canvassize",
                                                    new XAttribute("x",2048),
                                                    new XAttribute("y",1200),
                                                    new XAttribute("scalefactor",1)),
                                        new XElement("idseed", new XAttribute("lastid",1)),
                                        new XElement("dbengine", new XAttribute("type", "SQLSERVER")) };

            //Body Content
            object[] body = { new XElement("tables"), new XElement("relations") };
            //Root

            _root = new XElement("root", new XElement("header", header), new XElement("body", body));
            // Set to the same value written into idseed above, so field and attribute agree.
            _lastInternalID = 1;
        }

        public string DocumentContent()
        {
            // Empty string before any document exists, otherwise the whole tree as indented XML
            // text.
            return (_root == null) ? string.Empty : _root.ToString();
        }

        public XElement[] SearchRelationsByTableID(int tableID)
        {
            XElement db = RelationsBranch;

            if (db != null)
            {
                // A relation matches when either end is the table, so a relation from a table to
                // itself is returned once; casting a missing tablefromid or tabletoid child to int
                // throws.
                return (from prelation in db.Elements("relation")
                        where
                            (int)prelation.Element("tablefromid") == tableID ||
                            (int)prelation.Element("tabletoid") == tableID
                        select prelation).ToArray();
                
            }
            else
            {
                return null;
            }
        }

        public XElement SearchTable(int tableID)
        {
            XElement db = TablesBranch;
            XElement foundResult = null;

            // Only the first table with that id attribute is returned, or null when none matches.
            foundResult = (from table in db.Elements("table")
                           where (int)table.Attribute("id") == tableID
                           select table).FirstOrDefault();

            return foundResult;
        }

        public void UpdateTable(int tableInternalID, XElement newUpdatedTableSubTree)
        {
            XElement foundXMLTable = SearchTable(tableInternalID);

            if (foundXMLTable != null)
            {
                // The replacement is appended at the end of the tables branch, so the table's
                // position changes; when the id is not found nothing is added.
                foundXMLTable.Remove();
                TablesBranch.Add(newUpdatedTableSubTree);
            }
        }

        public XElement SearchTableField(int tableID, int fieldID)
        {
            XElement foundResult = null;

            XElement table = SearchTable(tableID);
            if (table != null)
            {
                // Field ids are read as text and parsed with Convert.ToInt32; a table without a
                // fields element throws here.
                foundResult = (from pField in table.Element("fields").Elements("field")
                               where fieldID == Convert.ToInt32(pField.Attribute("id").Value)
                               select pField).FirstOrDefault();
            }

            return foundResult;
        }

        public void DeleteRelation(int relationID)
        {
            // Unknown relation ids are ignored.
            XElement foundRelation = SearchRelation(relationID);

            if (foundRelation != null)
                foundRelation.Remove();
        }

        public void DeleteTable(int tableID)
        {
            // Unknown table ids are ignored; relations that refer to the table are left in place.
            XElement foundTable = SearchTable(tableID);

            if (foundTable != null)
                foundTable.Remove();
        }

        public XElement[] ReturnAllTables()
        {
            XElement db = TablesBranch;
            // The array is a snapshot of the current children, but its elements are still the live
            // nodes.
            return (from ptable in db.Elements("table")
                    select ptable).ToArray();
        }

        public XElement[] ReturnAllRelations()
        {
            XElement db = RelationsBranch;
            return (from prelation in db.Elements("relation")
                    select prelation).ToArray();
        }

        public XElement SearchRelation(int relationID)
        {
            XElement foundResult = null;
            
                // Relations are matched on their id attribute, while SearchRelationsByTableID
                // reads their child elements.
                foundResult = (from prelation in RelationsBranch.Elements("relation")
                               where (int)prelation.Attribute("id") == relationID
                               select prelation).FirstOrDefault();

            return foundResult;
        }

        public int NextID
        {
            get
            {
                // Every read advances the counter; after NewDocument the first read returns 2 and
                // sets lastid to 2.
                _lastInternalID++;
                _root.Element("header").Element("idseed").Attribute("lastid").SetValue(_lastInternalID);
                return _lastInternalID;
            }
        }

        public bool LoadDocument(string xmlContent)
        {
            // Parse throws on malformed text before _root is replaced.
            _root = XElement.Parse(xmlContent);
            // The counter resumes from the saved seed, so lastid of 7 makes the next NextID 8.
            _lastInternalID = Convert.ToInt32(_root.Element("header").Element("idseed").Attribute("lastid").Value);
            return true;
        }

        public float CanvasSizeX
        {
            set
            {
            }
        }

        public int ScaleFactor
        {
            set
            {
            }
        }
    }
}
