/*
 * Forwards creating, loading and serializing the XML document to the DataStoreXML object read from
 * DataStoreXML.Instance when each DocumentDAL is constructed. LoadDocument passes back that
 * object's success flag unchanged.
 */
namespace DBSchemaViewer.BackEnd.ModelXML
{
    public class DocumentDAL
    {
        #region Public Methods

        public void NewDocument()
        {
            _dataStoreXML.NewDocument();
        }


        public string DocumentContent
        {
            get { return _dataStoreXML.DocumentContent(); }
        }

        public bool LoadDocument(string xmlContent)
        {
            return _dataStoreXML.LoadDocument(xmlContent);
        }

        #endregion

        #region Private fields
        private DataStoreXML _dataStoreXML = DataStoreXML.Instance;
        #endregion
    }
}
