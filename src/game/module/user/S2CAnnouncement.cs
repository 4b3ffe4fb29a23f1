/*
 * Carries one required string, content at tag 1, from server to client as a protobuf message.
 */
using System;
using ProtoBuf;

namespace game.module.user
{
    [Serializable, ProtoContract(Name = @"S2CAnnouncement")]
    public class S2CAnnouncement : IExtensible
    {
        /// <summary>
        /// Starts as the empty string rather than null, so a new message already has a value to
        /// write for its required field.
        /// </summary>
        private string _content = string.Empty;
        [ProtoMember(1, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
