/*
 * protobuf-net contract pairing a text content string with an integer sender_id as required fields
 * 1 and 2.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushChatPvp")]
    public class PushChatPvp : IExtensible
    {
        /// <summary>
        /// content is written as a length-prefixed UTF-8 string. A new instance holds an empty
        /// string, which encodes as just the tag and a zero length.
        /// </summary>
        private string _content = string.Empty;
        private int _sender_id;
        [ProtoMember(1, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"sender_id", DataFormat = DataFormat.TwosComplement)]
        public int sender_id
        {
            get { return _sender_id; }
            set { _sender_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
