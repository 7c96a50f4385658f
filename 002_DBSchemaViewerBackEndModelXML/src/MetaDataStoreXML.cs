using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Resources;
using System.Xml.Linq;

namespace DBSchemaViewer.BackEnd.ModelXML
{
    /// <summary>
    /// Class to manage the storage of the project and all its objects
    /// Should implement an singleton kind of interface, in order to allow to be used by all the model from just one file with stored data
    /// </summary>
    public class MetaDataStoreXML
    {
        #region Public Methods
        /// <summary>
        /// The single shared instance, built once by the static constructor below on first use of
        /// the type.
        /// </summary>
        private static readonly MetaDataStoreXML instance;

        /// <summary>
        ///  Explicit static constructor to tell C# compiler
        /// not to mark type as beforefieldinit
        /// </summary>
        static MetaDataStoreXML()
        {
            instance = new MetaDataStoreXML();
        }
        #endregion

        #region Private Fields

        private XElement _root = null;
        #endregion

        #region Constructors
        /// <summary>
        /// Loads the bundled type metadata resource and parses it once; the store holds only the
        /// parsed root afterwards.
        /// </summary>
        private MetaDataStoreXML()
        {
            // An exception here surfaces as a type initialization error on first use of the class.
            StreamResourceInfo info = Application.GetResourceStream(new Uri("Resources/DBTypeRosetta.xml", UriKind.Relative));
            StreamReader sr = new StreamReader(info.Stream);
            string xmlData = sr.ReadToEnd();

            _root = XElement.Parse(xmlData);
            // The reader is not closed if parsing throws.
            sr.Close();
        }
        #endregion Constructors

        #region Public Methods
        /// <summary>
        /// Retrieve the singleton instance of the xml supporting file for metadata
        /// </summary>
        public static MetaDataStoreXML Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// Gets the Xelement pointer to the DB Engines branch
        /// </summary>
        public XElement DBEnginesBranch
        {
            get
            {
                // Returns null when the resource has no dbEngines element; the name is case
                // sensitive and differs in casing from dbtypes.
                return _root.Element("dbEngines");
            }
        }

        /// <summary>
        /// Gets the Xelement pointer to the DB Types branch
        /// </summary>
        public XElement DBTypesBranch
        {
            get
            {
                return _root.Element("dbtypes");
            }
        }
        #endregion
    }
}
