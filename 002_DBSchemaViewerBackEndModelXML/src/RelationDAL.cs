/*
 * Maps relations between tables to and from relation elements in DataStoreXML's relations branch.
 * Each relation element carries an id attribute, tablefromid and tabletoid child elements, and a
 * fieldsmapping list of fieldmapping pairs. CreateRelation writes that shape, and every reader
 * parses it back with Convert.ToInt32, so a missing element or non-numeric text throws.
 * GetRelationsHaving builds on GetRelationsByTableID, and the counting method scans every stored
 * relation.
 */
using DBSchemaViewer.BackEnd.Entities;
using DBSchemaViewer.BackEnd.ModelXML.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace DBSchemaViewer.BackEnd.ModelXML
{
    public class RelationDAL
    {
        #region Public methods

        /// <summary>
        /// Mutates and returns the caller's object: its InternalID is overwritten with the store's
        /// next ID before being written as the id attribute.
        /// </summary>
        public EntityRelation CreateRelation(EntityRelation relation)
        {
            relation.InternalID = _dataStoreXML.NextID;

            // Each field pair becomes a fieldmapping element with fieldfromid and fieldtoid
            // attributes. The query runs once, when the fieldsmapping XElement constructor
            // enumerates it.
            var fieldMappings = from f in relation.RelationFields
                                select new XElement("fieldmapping",
                                    new XAttribute("fieldfromid", f.FieldOrigin),
                                    new XAttribute("fieldtoid", f.FieldDestination));

            var fieldsMapping = new XElement("fieldsmapping", fieldMappings);

            var rel = new XElement("relation",
                            new XAttribute("id", relation.InternalID),
                            new XElement("tablefromid", relation.TableOriginID),
                            new XElement("tabletoid", relation.TableDestinationID),
                            fieldsMapping);

            var relations = _dataStoreXML.RelationsBranch;

            // Adds the element to the tree returned by RelationsBranch; nothing else is saved or
            // validated here.
            relations.Add(rel);

            return relation;
        }

        /// <summary>
        /// Parses every relation element, including its field pairs, into an EntityRelation and
        /// returns them as an array in the order ReturnAllRelations supplies.
        /// </summary>
        public EntityRelation[] GetRelations()
        {
            EntityRelation[] relations = null;

            XElement[] xelements = null;
            xelements = _dataStoreXML.ReturnAllRelations();

            relations = (from r in xelements
                         select new EntityRelation
                         {
                             InternalID = Convert.ToInt32(r.Attribute("id").Value),
                             TableOriginID = Convert.ToInt32(r.Element("tablefromid").Value),
                             TableDestinationID = Convert.ToInt32(r.Element("tabletoid").Value),
                             LstRelationFields = (from pFieldRels in r.Element("fieldsmapping").Elements("fieldmapping")
                                                  select new EntityRelationField
                                                  {
                                                      FieldOrigin = Convert.ToInt32(pFieldRels.Attribute("fieldfromid").Value),
                                                      FieldDestination = Convert.ToInt32(pFieldRels.Attribute("fieldtoid").Value)
                                                  }).ToList()




                         }).ToArray();

            return relations;
        }

        /// <summary>
        /// Returns null, not an empty collection, when the store's search yields null; otherwise
        /// copies each parsed relation into a new EntityRelations.
        /// </summary>
        public EntityRelations GetRelationsByTableID(int tableID)
        {
            XElement[] xelements = _dataStoreXML.SearchRelationsByTableID(tableID);

            EntityRelations tableRelations = null;
            if (xelements != null)
            {
                List<EntityRelation> relations = (from r in xelements
                                                  select new EntityRelation
                                                  {
                                                      InternalID = Convert.ToInt32(r.Attribute("id").Value),
                                                      TableOriginID = Convert.ToInt32(r.Element("tablefromid").Value),
                                                      TableDestinationID = Convert.ToInt32(r.Element("tabletoid").Value),
                                                      LstRelationFields = (from pFieldRels in r.Element("fieldsmapping").Elements("fieldmapping")
                                                                           select new EntityRelationField
                                                                           {
                                                                               FieldOrigin = Convert.ToInt32(pFieldRels.Attribute("fieldfromid").Value),
                                                                               FieldDestination = Convert.ToInt32(pFieldRels.Attribute("fieldtoid").Value)
                                                                           }).ToList()




                                                  }).ToList();

                tableRelations = new EntityRelations();
                foreach (EntityRelation r in relations)
                {
                    tableRelations.Add(r);
                }

            }

            return tableRelations;
        }

        /// <summary>
        /// Returns null when no relation has that ID. The InternalID is taken from the argument
        /// rather than reread from the id attribute.
        /// </summary>
        public EntityRelation GetRelationByRelationID(int internalID)
        {
            EntityRelation relation = null;
            XElement xelement = null;
            xelement = _dataStoreXML.SearchRelation(internalID);

            if (xelement != null)
            {
                relation = new EntityRelation();
                relation.InternalID = internalID;
                relation.TableOriginID = Convert.ToInt32(xelement.Element("tablefromid").Value);
                relation.TableDestinationID = Convert.ToInt32(xelement.Element("tabletoid").Value);
                relation.LstRelationFields = (from fmapping in xelement.Element("fieldsmapping").Elements("fieldmapping")
                                              select new EntityRelationField
                                              {
                                                  FieldOrigin = Convert.ToInt32(fmapping.Attribute("fieldfromid").Value),
                                                  FieldDestination = Convert.ToInt32(fmapping.Attribute("fieldtoid").Value)
                                              }).ToList();
            }

            return relation;
        }

        /// <summary>
        /// Counts field mappings, not relations, and compares only the destination side
        /// (fieldtoid). For example, with fkInternalID 9, relation A mapping 5 to 9 and 6 to 9 plus
        /// relation B mapping 7 to 9 gives 3.
        /// </summary>
        public int CountNumberOfFKRelationDestinationsASingleFieldHas(int fkInternalID)
        {
            int count = 0;
            XElement[] xelements = null;

            xelements = _dataStoreXML.ReturnAllRelations();

            foreach (XElement relation in xelements)
            {
                count = count + (from pfieldMapping in relation.Element("fieldsmapping").Elements("fieldmapping")
                                 where Convert.ToInt32(pfieldMapping.Attribute("fieldtoid").Value) == fkInternalID
                                 select 1).Count();
            }

            return count;

        }

        /// <summary>
        /// Removal is delegated entirely to the store; this class does not check that the ID
        /// exists.
        /// </summary>
        public void DeleteRelation(int relationID)
        {
            _dataStoreXML.DeleteRelation(relationID);
        }

        /// <summary>
        /// Returns the IDs of relations touching tableID in which any mapped field, origin or
        /// destination, appears in fieldsToPing. For example, fieldsToPing {4} and relation 10
        /// mapping 4 to 8 yields [10].
        /// </summary>
        public List<int> GetRelationsHaving(int tableID, List<int> fieldsToPing)
        {
            List<int> relationsList = new List<int>();
            int count = 0;
            // Relies on GetRelationsByTableID for both the table filter and the XML parsing.
            EntityRelations relations = GetRelationsByTableID(tableID);
            foreach (var rel in relations)
            {
                count = 0;
                count = (from prelFields in rel.RelationFields
                         where fieldsToPing.Contains(prelFields.FieldOrigin) || fieldsToPing.Contains(prelFields.FieldDestination)
                         select 1).Count();

                // Testing the count per relation adds each relation ID at most once, however many
                // of its pairs match.
                if (count > 0)
                    relationsList.Add(rel.InternalID);
            }
            return relationsList;
        }
        #endregion


        #region Private Fields
        /// <summary>
        /// Taken from DataStoreXML.Instance once, when this DAL is constructed.
        /// </summary>
        private DataStoreXML _dataStoreXML = DataStoreXML.Instance;
        #endregion
    }
}
