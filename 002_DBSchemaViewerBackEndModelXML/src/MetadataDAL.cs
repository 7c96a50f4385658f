/*
 * Reads and writes document settings (canvas width and height plus the selected database engine)
 * as attributes of the canvassize and dbengine elements under DataStoreXML's settings branch.
 * RetrieveDocumentSettings fills a fresh EntityDocumentSettings from those attributes.
 * SetDocumentSettings writes an instance back into the same attributes, so the two round-trip
 * through one XML shape.
 */
using DBSchemaViewer.BackEnd.Entities;
using System;
using System.Globalization;
using System.Xml.Linq;

namespace DBSchemaViewer.BackEnd.ModelXML
{
    public class MetadataDAL 
    {
        #region Public Methods

        public EntityDocumentSettings RetrieveDocumentSettings()
        {
            EntityDocumentSettings entityDocumentSettings = new EntityDocumentSettings();

            XElement settings = _dataStoreXML.SettingsBranch;
            // Without a settings branch, the defaults of a new EntityDocumentSettings are returned
            // unchanged.
            if (settings != null)
            {
                XElement settingsCanvas = settings.Element("canvassize");
                XElement settingsDBEngine = settings.Element("dbengine");

                if (settingsCanvas != null)
                {
                    // With the invariant culture, "1280.5" parses the same whatever the machine's
                    // locale.
                    entityDocumentSettings.CanvasSize.Width = Convert.ToDouble(settingsCanvas.Attribute("x").Value, CultureInfo.InvariantCulture);
                    entityDocumentSettings.CanvasSize.Height = Convert.ToDouble(settingsCanvas.Attribute("y").Value, CultureInfo.InvariantCulture);
                    entityDocumentSettings.SelectedDBEngine = settingsDBEngine.Attribute("type").Value;
                }
            }

            return entityDocumentSettings;
        }



        public void SetDocumentSettings(EntityDocumentSettings entityDocumentSettings)
        {
            XElement settingsParent = _dataStoreXML.SettingsBranch;
            // Without a settings branch nothing is written. The attributes must already exist,
            // since this only updates their values.
            if (settingsParent != null)
            {

                XElement settingsCanvas = settingsParent.Element("canvassize");
                XElement settingsDBEngine = settingsParent.Element("dbengine");

                settingsCanvas.Attribute("x").SetValue(entityDocumentSettings.CanvasSize.Width);
                settingsCanvas.Attribute("y").SetValue(entityDocumentSettings.CanvasSize.Height);
                settingsDBEngine.Attribute("type").SetValue(entityDocumentSettings.SelectedDBEngine);


            }
        }





        #endregion


        #region Private Fields
        private DataStoreXML _dataStoreXML = DataStoreXML.Instance;
        #endregion
    }
}
