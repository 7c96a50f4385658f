/*
 * Holds one table of the diagram: its position on the canvas, its name and its ordered list of
 * field entries, plus the InternalID inherited from EntityBase. Copy builds a detached duplicate
 * that other code can change without touching the original.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace DBSchemaViewer.BackEnd.Entities
{
    public class EntityTable : EntityBase
    {

        private Point _canvasCoordinates;

        public Point CanvasCoordinates {
            get => _canvasCoordinates;
            set
            {
                _canvasCoordinates = value;
            }
        }

        private string _name;

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
            }
        }

        private ObservableCollection<EntityTableFieldEntry> _fields;

        public ObservableCollection<EntityTableFieldEntry> Fields
        {
            get => _fields;
            set
            {
                _fields = value;
            }
        }

        public EntityTable Copy()
        {
            EntityTable l_copy = new EntityTable();
            //First basic propoeties
            l_copy.InternalID = this.InternalID;
            // Point is a struct, so the coordinates are copied by value. The name string is
            // shared, which is harmless because strings are immutable.
            l_copy.CanvasCoordinates = this.CanvasCoordinates;
            l_copy.Name = this.Name;
            //Create a new structure for the fields
            l_copy.Fields = new ObservableCollection<EntityTableFieldEntry>();
            // Each entry is rebuilt member by member, including its InternalID, so the copied
            // entries keep the same IDs. Fields must not be null, or foreach throws.
            foreach (EntityTableFieldEntry l_oldField in Fields)
            {
                EntityTableFieldEntry l_newField = new EntityTableFieldEntry();
                l_newField.InternalID = l_oldField.InternalID;
                l_newField.IsPrimaryKey = l_oldField.IsPrimaryKey;
                l_newField.IsForeignKey = l_oldField.IsForeignKey;
                l_newField.FieldName = l_oldField.FieldName;
                l_newField.Type = l_oldField.Type;
                l_newField.Length = l_oldField.Length;
                l_copy.Fields.Add(l_newField);

            }


            return l_copy;
        }
    }
}
