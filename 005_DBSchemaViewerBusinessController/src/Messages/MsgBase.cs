namespace DBSchemaViewer.Business.Controller.Messages
{
    public enum MessageType
    {
        LoadStringContentIntoDiag,
        UpdateTableCanvasPosition,
        CreateRelation
    }

    /// <summary>
    /// Base of every message a view sends through ControllerRunner.RunCommand; the type tells the
    /// controller which message it is.
    /// </summary>
    public class MsgBase
    {
        public MessageType MessageType_info { get; set; }

        public MsgBase()
        {
        }

        public MsgBase(MessageType messageType)
        {
            this.MessageType_info = messageType;
        }
    }
}
