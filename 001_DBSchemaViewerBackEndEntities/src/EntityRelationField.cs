/*
 * Pairs the two integers that one relation links, FieldOrigin and FieldDestination. Unlike the
 * other entities, it does not derive from EntityBase and has no InternalID. EntityRelationFields
 * is a List, so it can be passed to EntityRelation.LstRelationFields.
 */
namespace DBSchemaViewer.BackEnd.Entities
{
    /// <summary>
    /// Class for the relations between tables
    /// </summary>
    public class EntityRelationField
    {
        private int _fieldOrigin;

        public int FieldOrigin {
            get => _fieldOrigin;
            set
            {
                _fieldOrigin = value;
            }
        }


        private int _fieldDestination;

        public int FieldDestination {
            get => _fieldDestination;
            set
            {
                _fieldDestination = value;
            }
        }
    }
    /// <summary>
    /// Collections of relations
    /// </summary>
    public class EntityRelationFields : System.Collections.Generic.List<EntityRelationField>
    {
        public EntityRelationFields() { }
    }
}
