using System;
using ProtoBuf;

namespace game.module.question
{
    /// <summary>
    /// Sends a chat line with a required ChatType, required text content and a required target id.
    /// </summary>
    [Serializable, ProtoContract(Name = @"C2SChat")]
    public class C2SChat : IExtensible
    {
        private ChatType _chat_type;
        /// <summary>
        /// content starts empty rather than null, so an unfilled message still has a string to
        /// encode.
        /// </summary>
        private string _content = string.Empty;
        private int _target_id;
        /// <summary>
        /// The ChatType enum goes out as its underlying integer in a plain varint under key 0x08.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"chat_type", DataFormat = DataFormat.TwosComplement)]
        public ChatType chat_type
        {
            get { return _chat_type; }
            set { _chat_type = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"target_id", DataFormat = DataFormat.TwosComplement)]
        public int target_id
        {
            get { return _target_id; }
            set { _target_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
