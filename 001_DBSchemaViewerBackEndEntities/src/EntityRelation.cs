/*
 * Describes a link between two tables, stored as the two tables' integer IDs, together with the
 * field pairs that make up the link. RelationFields holds the pairs as an ObservableCollection.
 * LstRelationFields is write-only: it accepts a plain List, such as an EntityRelationFields, and
 * replaces RelationFields with whatever ListConverter returns for it. Copy returns an instance
 * with its own new list of pairs, so editing the copy's pairs leaves the original's unchanged.
 * EntityRelations is a plain List of relations with no added behavior.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DBSchemaViewer.BackEnd.CommonHelpers;

namespace DBSchemaViewer.BackEnd.Entities
{
    public class EntityRelation : EntityBase
    {
        private int _tableOriginID;

        public int TableOriginID
        {
            get => _tableOriginID;
            set
            {
                _tableOriginID = value;
            }
        }


        private int _tableDestinationID;

        public int TableDestinationID
        {
            get => _tableDestinationID;
            set
            {
                _tableDestinationID = value;
            }
        }


        private ObservableCollection<EntityRelationField> _relationFields;

        public ObservableCollection<EntityRelationField> RelationFields
        {
            get => _relationFields;
            set
            {
                _relationFields = value;
            }
        }

        /// <summary>
        /// This is used for load purpouses.
        /// </summary>
        public List<EntityRelationField> LstRelationFields
        {
            set
            {
                RelationFields = ListConverter<EntityRelationField>.ConvertListToObservableCollection(value);
            }
        }

        public EntityRelation Copy()
        {

            EntityRelation l_copy = new EntityRelation();
            //First basic propoeties
            l_copy.InternalID = this.InternalID;
            l_copy.TableOriginID = this.TableOriginID;
            l_copy.TableDestinationID = this.TableDestinationID;
            //Create a new structure for the fields
            l_copy.RelationFields = new ObservableCollection<EntityRelationField>();
            // RelationFields must be set before calling, because foreach over a null collection
            // throws NullReferenceException. An empty collection yields a copy with an empty but
            // separate list.
            foreach (EntityRelationField l_oldField in RelationFields)
            {
                EntityRelationField l_newField = new EntityRelationField();
                l_newField.FieldOrigin = l_oldField.FieldOrigin;
                l_newField.FieldDestination = l_oldField.FieldDestination;
                l_copy.RelationFields.Add(l_newField);

            }


            return l_copy;
        }
    }

    public class EntityRelations : System.Collections.Generic.List<EntityRelation>
    {
        public EntityRelations() { }
    }
}
