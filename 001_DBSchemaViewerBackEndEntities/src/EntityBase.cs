namespace DBSchemaViewer.BackEnd.Entities
{
    /// <summary>
    /// Base class for object entiries
    /// Implements base functionalities for all entries
    /// </summary>
    public class EntityBase
    {
        /// <summary>
        /// The identification of the element
        /// Internally used by the program to identify the instance of the object
        /// </summary>
        private int _internalID;
        /// <summary>
        /// Copies made by Copy keep this value, so an original and its copy share the same
        /// InternalID.
        /// </summary>
        public int InternalID {
            get => _internalID;
            set
            {
                _internalID = value;
            }
        }
    }
}
