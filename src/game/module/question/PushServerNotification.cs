/*
 * A protobuf-net message holding a required string, content at tag 1, and a required int, count at
 * tag 2. A new instance encodes as 0A 00 10 00.
 */
using System;
using ProtoBuf;

namespace game.module.question
{
    [Serializable, ProtoContract(Name = @"PushServerNotification")]
    public class PushServerNotification : IExtensible
    {
        private string _content = string.Empty;
        private int _count;
        /// <summary>
        /// The length prefix counts the UTF-8 bytes of content, not its characters.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
