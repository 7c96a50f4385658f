/*
 * Reads an image packaged under the application's Resources folder, by relative URI, into a
 * BitmapImage.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace DBSchemaViewer.FrontEnd.Main.Helpers
{
	public static class ResourceHelper
	{
        public static BitmapImage LoadImageFromResourceFolderContent(string imageName)
        {
            var st = Application.GetResourceStream(new Uri("Resources/" + imageName, UriKind.Relative));
            BitmapImage photo = new BitmapImage();
            // The stream is disposed right after SetSource has read it.
            using (Stream stream = st.Stream)
            {
                photo.SetSource(stream);
            }
            return photo;
        }
	}
}
