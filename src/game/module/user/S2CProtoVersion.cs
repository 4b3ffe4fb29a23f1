/*
 * Carries one required bool, is_match at tag 1, from server to client.
 */
using System;
using ProtoBuf;

namespace game.module.user
{
    [Serializable, ProtoContract(Name = @"S2CProtoVersion")]
    public class S2CProtoVersion : IExtensible
    {
        private bool _is_match;
        /// <summary>
        /// Because it is required, false is still sent, as a one-byte varint 0, so the receiver
        /// gets an explicit value rather than a missing field.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"is_match", DataFormat = DataFormat.Default)]
        public bool is_match
        {
            get { return _is_match; }
            set { _is_match = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
