namespace DBSchemaViewer.Business.Controller.Messages
{
    /// <summary>
    /// Carries a whole diagram document, as DocumentDAL.DocumentContent gives it.
    /// </summary>
    public class MsgLoadStringContentIntoDiag : MsgBase
    {
        public string xmlContent { get; set; }

        public MsgLoadStringContentIntoDiag(MessageType messageType) : base(messageType)
        {
        }
    }
}
