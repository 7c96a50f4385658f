/*
 * Holds one entry of the program's own list of column types: an integer code, a description, a
 * length, and whether that length may be edited. Every property only stores and returns its
 * backing field without checks, so any value, even a negative length, is kept as given.
 * DatabaseTypeCollection is a plain List of these with no added behavior.
 */
using System.Collections.Generic;

namespace DBSchemaViewer.BackEnd.Entities.MetaEntities
{
    /// <summary>
    /// Class for DDB types.
    /// This values are for the software, it's not related with the database details
    /// </summary>
    public class DatabaseType
    {
        private int _DBType;

        public int DBType {
            get => _DBType;
            set
            {
                _DBType = value;
            }
        }
        private string _description;

        public string Description
        {
            get => _description;
            set
            {
                _description = value;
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


        private bool _lengthCanBeEditable;

        public bool lengthCanBeEditable
        {
            get => _lengthCanBeEditable;
            set
            {
                _lengthCanBeEditable = value;
            }
        }
    }

    public class DatabaseTypeCollection : List<DatabaseType>
    {
        public DatabaseTypeCollection()
        {
        }
    }
}
