using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DBSchemaViewer.BackEnd.CommonHelpers
{
    /// <summary>
    /// Copies list items, in order, into a new ObservableCollection; the source list is left as it
    /// is.
    /// </summary>
    public static class ListConverter<T>
    {
        #region Public Methods
        public static ObservableCollection<T> ConvertListToObservableCollection(List<T> listToConvert)
        {
            return new ObservableCollection<T>(listToConvert);
        }
        #endregion
    }
}
