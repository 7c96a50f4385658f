/*
 * Empty public class in the ModelXML namespace that declares no members.
 */
namespace DBSchemaViewer.BackEnd.ModelXML
{
    public class ModelXMLMarker
    {
    }
}
