/*
 * Maps EntityTable objects to and from "table" XML elements held in the DataStoreXML object
 * returned by its static Instance property. Writes build a full table element with a nested
 * "fields" list and hand it to the store to append or replace. Reads parse attributes and child
 * values back into new entity objects. Table and field IDs come from the store's NextID, so IDs
 * are assigned here before a node is written. Field-level and position updates edit the stored
 * element in place rather than rebuilding it.
 */
using DBSchemaViewer.BackEnd.Entities;
using DBSchemaViewer.BackEnd.CommonHelpers;
using System;
using System.Linq;
using System.Windows;
using System.Xml.Linq;

namespace DBSchemaViewer.BackEnd.ModelXML
{
	public class TableDAL
	{
		/// <summary>
		/// Fetched once per TableDAL from the static Instance property; every method reads and
		/// writes through this object.
		/// </summary>
		private DataStoreXML _dataStoreXML = DataStoreXML.Instance;

		private XElement GenerateTableNodeFromEntity(EntityTable table)
		{
			// Canvas coordinates are rounded to whole numbers by Convert.ToInt32 before being
			// written, so an X of 12.6 is stored as "13" and the fraction is lost.
			var tableNode = new XElement("table",
				new XAttribute("id", table.InternalID),
				new XAttribute("posx", Convert.ToInt32(table.CanvasCoordinates.X).ToString()),
				new XAttribute("posy", Convert.ToInt32(table.CanvasCoordinates.Y).ToString()),
				new XElement("name", table.Name)
			);

			var fields =
				from p in table.Fields
				select new XElement("field"
					, new XAttribute("id", p.InternalID)
					, new XElement("name", p.FieldName)
					, new XElement("type", p.Type)
					, new XElement("length", p.Length)
					, new XElement("pk", p.IsPrimaryKey)
					, new XElement("fk", p.IsForeignKey)
				);

			var fieldsNode = new XElement("fields", fields);

			tableNode.Add(fieldsNode);
			return tableNode;
		}

		public EntityTable CreateTable(EntityTable table)
		{
			// The table and its fields draw IDs from the same NextID sequence, and every field is
			// given a new ID even if it already carried one.
			table.InternalID = _dataStoreXML.NextID;


			foreach (var field in table.Fields)
			{
				field.InternalID = _dataStoreXML.NextID;
			}


			XElement tableNode = GenerateTableNodeFromEntity(table);
			XElement tablesBranch = _dataStoreXML.TablesBranch;
			tablesBranch.Add(tableNode);

			return table;
		}

		private void AssignInternalIDToNewFields(EntityTable table)
		{
			foreach (var field in table.Fields)
			{
				// Only fields with an ID below 1 count as new, so fields already stored keep their
				// IDs when the table is rewritten.
				if (field.InternalID < 1)
				{
					field.InternalID = _dataStoreXML.NextID;
				}
			}
		}

		public EntityTable UpdateTable(EntityTable entityTable)
		{
			AssignInternalIDToNewFields(entityTable);

			// The whole element, including all fields and the entity's current position, is
			// regenerated and passed to the store to replace the node with this table's ID.
			XElement tableNode = GenerateTableNodeFromEntity(entityTable);
			_dataStoreXML.UpdateTable(entityTable.InternalID, tableNode);

			return entityTable;
		}

		public void UpdateTableField(int tableID, EntityTableFieldEntry field)
		{
			// Edits the stored field element in place; if the table or field is not found, nothing
			// changes. The field's id attribute is left as it was.
			XElement fieldNode = _dataStoreXML.SearchTableField(tableID, field.InternalID);
			if (fieldNode != null)
			{
				fieldNode.Element("name").Value = field.FieldName;
				fieldNode.Element("fk").Value = field.IsForeignKey.ToString();
				fieldNode.Element("pk").Value = field.IsPrimaryKey.ToString();
				fieldNode.Element("length").Value = field.Length.ToString();
				fieldNode.Element("type").Value = field.Type.ToString();
			}
		}

		public void DeleteTable(int tableID)
		{
			_dataStoreXML.DeleteTable(tableID);
		}

		public EntityTable[] GetTables()
		{
			EntityTable[] tables = null;

			var xmlTables = _dataStoreXML.ReturnAllTables();
			// Tables and their fields come out in document order. Positions pass through
			// trimDecimalValues before parsing, so a stored "12,5" is read as 12.
			tables = xmlTables.Select(p =>
					new EntityTable
					{
						InternalID = Convert.ToInt32(p.Attribute("id").Value),
						Name = p.Element("name").Value,
						Fields = ListConverter<EntityTableFieldEntry>.ConvertListToObservableCollection(
								(
									from pFields in p.Element("fields").Elements("field")
									select new EntityTableFieldEntry
									{
										InternalID = Convert.ToInt32(pFields.Attribute("id").Value),
										FieldName = pFields.Element("name").Value,
										IsForeignKey = Convert.ToBoolean(pFields.Element("fk").Value),
										IsPrimaryKey = Convert.ToBoolean(pFields.Element("pk").Value),
										Length = Convert.ToInt32(pFields.Element("length").Value),
										Type = Convert.ToInt32(pFields.Element("type").Value)
									}
								).ToList()),
						CanvasCoordinates = new Point()
						{
							X = Convert.ToSingle(trimDecimalValues(p.Attribute("posx").Value)),
							Y = Convert.ToSingle(trimDecimalValues(p.Attribute("posy").Value)),
						}
					}
				).ToArray();

			return tables;
		}

		/// <summary>
		/// Cuts the string at the first comma and keeps what comes before it, e.g. "12,5" gives
		/// "12"; a string with no comma is returned unchanged.
		/// </summary>
		public string trimDecimalValues(string fullvalue)
		{
			string trimed = fullvalue;
			int indexOfComma = trimed.IndexOf(',');
			if (indexOfComma != -1)
			{
				trimed = trimed.Remove(indexOfComma);
			}
			indexOfComma = trimed.IndexOf(',');
			if (indexOfComma != -1)
			{
				trimed = trimed.Remove(indexOfComma);
			}
			return trimed;
		}

		public EntityTable GetTable(int tableID)
		{
			EntityTable table = null;
			XElement tableNode = null;
			tableNode = _dataStoreXML.SearchTable(tableID);
			if (tableNode != null)
			{
				table = fillUpEntityTableFromXMLTableNode(tableNode);
			}

			return table;
		}

		/// <summary>
		/// A null node yields an empty EntityTable rather than null. Positions here are parsed
		/// directly, without trimDecimalValues.
		/// </summary>
		protected EntityTable fillUpEntityTableFromXMLTableNode(XElement tableNode)
		{
			EntityTable table = new EntityTable();
			if (tableNode != null)
			{
				table.InternalID = Convert.ToInt32(tableNode.Attribute("id").Value);
				table.Name = tableNode.Element("name").Value;
				table.CanvasCoordinates = new Point(
						Convert.ToSingle(tableNode.Attribute("posx").Value),
						Convert.ToSingle(tableNode.Attribute("posy").Value)
						);
				table.Fields = ListConverter<EntityTableFieldEntry>.ConvertListToObservableCollection(
								(
									from pFields in tableNode.Element("fields").Elements("field")
									select new EntityTableFieldEntry()
									{
										InternalID = Convert.ToInt32(pFields.Attribute("id").Value),
										FieldName = pFields.Element("name").Value,
										IsForeignKey = Convert.ToBoolean(pFields.Element("fk").Value),
										IsPrimaryKey = Convert.ToBoolean(pFields.Element("pk").Value),
										Length = Convert.ToInt32(pFields.Element("length").Value),
										Type = Convert.ToInt32(pFields.Element("type").Value)
									}
								).ToList());
			}

			return table;
		}

		public EntityTableFieldEntry GetTableField(int tableID, int fieldID)
		{
			EntityTable table = GetTable(tableID);
			EntityTableFieldEntry field = null;
			if (table != null)
			{
				// A missing table gives null, but First throws InvalidOperationException if the
				// table exists and has no field with this ID.
				field = table.Fields.Where(p => p.InternalID == fieldID).First();
			}
			return field;
		}

		public void UpdateTableCanvasPosition(int tableID, Point newPosition)
		{
			XElement tableNode = null;
			tableNode = _dataStoreXML.SearchTable(tableID);
			if (tableNode != null)
			{
				// Rounded the same way as on creation, e.g. 40.4 becomes "40"; a table that is not
				// found is silently ignored.
				tableNode.Attribute("posx").Value = Convert.ToInt32(newPosition.X).ToString();
				tableNode.Attribute("posy").Value = Convert.ToInt32(newPosition.Y).ToString();
			}
		}


		public void UpdateFKField(int tableID, int fieldID, bool isFK)
		{
			// Only the fk value is rewritten; the other field values stay as stored, and a missing
			// field is ignored.
			XElement fieldNode = _dataStoreXML.SearchTableField(tableID, fieldID);
			if (fieldNode != null)
			{
				fieldNode.Element("fk").Value = isFK.ToString();
			}
		}


	}
}
