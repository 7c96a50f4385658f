using DBSchemaViewer.BackEnd.Entities;

namespace DBSchemaViewer.Business.Controller.Messages
{
    /// <summary>
    /// A relation drawn by dragging from a field to a field, not yet stored.
    /// </summary>
    public class MsgCreateRelation : MsgBase
    {
        public EntityRelation relation { get; set; }

        public MsgCreateRelation(MessageType messageType) : base(messageType)
        {
        }
    }
}
