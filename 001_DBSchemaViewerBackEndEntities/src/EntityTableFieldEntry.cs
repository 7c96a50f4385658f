/*
 * Describes one column of a table: two key flags, a name, an integer type code and a length, plus
 * InternalID from EntityBase. EntityTable.Copy copies these members one by one, so a member added
 * here must also be added there, or copies will lose it.
 */
using System;
using System.Collections.ObjectModel;

namespace DBSchemaViewer.BackEnd.Entities
{
    /// <summary>
    /// Class for define the table fields
    /// </summary>
    public class EntityTableFieldEntry : EntityBase
    {
        private bool _isPrimaryKey;

        public bool IsPrimaryKey
        {
            get => _isPrimaryKey;
            set
            {
                _isPrimaryKey = value;
            }
        }

        private bool _isForeignKey;

        public bool IsForeignKey
        {
            get => _isForeignKey;
            set
            {
                _isForeignKey = value;
            }
        }

        private string _fieldName;

        public string FieldName
        {
            get => _fieldName;
            set
            {
                _fieldName = value;
            }
        }

        private int _type;

        public int Type
        {
            get => _type;
            set
            {
                _type = value;
            }
        }

        private int _length;

        public int Length
        {
            get => _length;
            set
            {
                _length = value;
            }
        }

        /// <summary>
        /// Leaves every member at its default (false, null or 0). EntityTable.Copy uses this
        /// constructor and then fills in each member.
        /// </summary>
        public EntityTableFieldEntry()
        {
        }

        /// <summary>
        /// This constructor does not touch InternalID, so it stays 0; callers that need a distinct
        /// ID must set it afterward.
        /// </summary>
        public EntityTableFieldEntry(
            string fieldName,
            bool isPrimaryKey,
            bool isForeignKey,
            int type,
            int length
        )
        {
            this.FieldName = fieldName;
            this.IsForeignKey = isForeignKey;
            this.IsPrimaryKey = isPrimaryKey;
            this.Type = type;
            this.Length = length;
        }

    }
    /// <summary>
    /// Collection of table fields.
    /// Inherits from observable collection
    /// </summary>
    public class EntityTableFieldEntries : ObservableCollection<EntityTableFieldEntry>
    {
        /// <summary>
        /// Because this class derives from ObservableCollection&lt;EntityTableFieldEntry&gt;, an
        /// instance can be assigned directly to EntityTable.Fields.
        /// </summary>
        public EntityTableFieldEntries()
        {
        }
    }
}
