/*
 * Carries one required 64-bit session_id at tag 1 from server to client, written as a varint even
 * when zero.
 */
using System;
using ProtoBuf;

namespace game.module.user
{
    [Serializable, ProtoContract(Name = @"S2CCalsariaLogin")]
    public class S2CCalsariaLogin : IExtensible
    {
        /// <summary>
        /// Held as long, so the full 64-bit range survives the round trip; narrowing it to int on
        /// either side would cut ids.
        /// </summary>
        private long _session_id;
        [ProtoMember(1, IsRequired = true, Name = @"session_id", DataFormat = DataFormat.TwosComplement)]
        public long session_id
        {
            get { return _session_id; }
            set { _session_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
