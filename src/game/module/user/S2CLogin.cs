/*
 * Carries two required numbers from server to client: a 64-bit session_id at tag 1 and a 32-bit
 * uid at tag 2. This is the reverse of S2CGuestLogin's order, so decoding relies on the tags
 * alone.
 */
using System;
using ProtoBuf;

namespace game.module.user
{
    [Serializable, ProtoContract(Name = @"S2CLogin")]
    public class S2CLogin : IExtensible
    {
        /// <summary>
        /// Changing a tag number here would break decoding against a peer that still uses the old
        /// number.
        /// </summary>
        private long _session_id;
        private int _uid;
        [ProtoMember(1, IsRequired = true, Name = @"session_id", DataFormat = DataFormat.TwosComplement)]
        public long session_id
        {
            get { return _session_id; }
            set { _session_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"uid", DataFormat = DataFormat.TwosComplement)]
        public int uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
