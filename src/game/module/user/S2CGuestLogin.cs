/*
 * Carries two required numbers from server to client: a 32-bit account_id at tag 1 and a 64-bit
 * session_id at tag 2. The widths differ, so the session id needs a long wherever it is stored.
 */
using System;
using ProtoBuf;

namespace game.module.user
{
    [Serializable, ProtoContract(Name = @"S2CGuestLogin")]
    public class S2CGuestLogin : IExtensible
    {
        /// <summary>
        /// Both fields use TwosComplement varints; an account id of 300 takes two bytes, and a
        /// negative one takes ten.
        /// </summary>
        private int _account_id;
        private long _session_id;
        [ProtoMember(1, IsRequired = true, Name = @"account_id", DataFormat = DataFormat.TwosComplement)]
        public int account_id
        {
            get { return _account_id; }
            set { _account_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"session_id", DataFormat = DataFormat.TwosComplement)]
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
