/*
 * Holds one database engine choice as an integer ID and two strings, xmlDescription and
 * Description. It has no logic: each property only reads and writes its backing field.
 */
namespace DBSchemaViewer.BackEnd.Entities.MetaEntities
{
    /// <summary>
    /// Class for the database engine
    /// </summary>
    public class DatabaseEngine
    {
        private int _ID;

        public int ID {
            get => _ID;
            set
            {
                _ID = value;
            }
        }
        
        private string _xmlDescription;

        public string xmlDescription  {
            get => _xmlDescription;
            set
            {
                _xmlDescription = value;
            }
        }

        private string _description;

        public string Description  {
            get => _description;
            set
            {
                _description = value;
            }
        }
    }
}
