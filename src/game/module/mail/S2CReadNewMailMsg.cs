using System;
using ProtoBuf;

namespace game.module.mail
{
    /// <summary>
    /// Carries two required integers, is_del and mail_id, from server to client. Both are always
    /// present on the wire.
    /// </summary>
    [Serializable, ProtoContract(Name = @"S2CReadNewMailMsg")]
    public class S2CReadNewMailMsg : IExtensible
    {
        private int _is_del;
        private int _mail_id;
        [ProtoMember(1, IsRequired = true, Name = @"is_del", DataFormat = DataFormat.TwosComplement)]
        public int is_del
        {
            get { return _is_del; }
            set { _is_del = value; }
        }
        /// <summary>
        /// Key 0x10, so a mail_id of 300 encodes as 10 AC 02.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"mail_id", DataFormat = DataFormat.TwosComplement)]
        public int mail_id
        {
            get { return _mail_id; }
            set { _mail_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
