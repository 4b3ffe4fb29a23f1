/*
 * Carries a single required byte array, content_data, as a protobuf-net message.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CArenaBattleReport")]
    public class S2CArenaBattleReport : IExtensible
    {
        /// <summary>
        /// Opaque bytes written with a length prefix. The setter stores the array reference it is
        /// given, and this class does not parse the contents.
        /// </summary>
        private byte[] _content_data;
        [ProtoMember(1, IsRequired = true, Name = @"content_data", DataFormat = DataFormat.Default)]
        public byte[] content_data
        {
            get { return _content_data; }
            set { _content_data = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
