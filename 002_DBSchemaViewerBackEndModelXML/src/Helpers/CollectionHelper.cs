/*
 * Copies a list of table field entries, in order, into a new ObservableCollection; the entries
 * themselves are shared, not cloned.
 */
using DBSchemaViewer.BackEnd.Entities;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DBSchemaViewer.BackEnd.ModelXML.Helpers
{
    public static class CollectionHelper
    {
        #region Public Methods
        public static ObservableCollection<EntityTableFieldEntry> ConvertFromListToObservableCollection(List<EntityTableFieldEntry> listToConvert)
        {
            ObservableCollection<EntityTableFieldEntry> observableCollection = new ObservableCollection<EntityTableFieldEntry>();

            // A null list makes this loop throw a NullReferenceException, and an empty list yields
            // an empty collection.
            foreach (EntityTableFieldEntry obj in listToConvert)
            {
                observableCollection.Add(obj);
            }

            return observableCollection;
        }
        #endregion
    }
}
