/*
 * Names one mail by its required mail_id, client to server. An id of 0 still goes on the wire as
 * 08 00.
 */
using System;
using ProtoBuf;

namespace game.module.mail
{
    [Serializable, ProtoContract(Name = @"C2SGetAttach")]
    public class C2SGetAttach : IExtensible
    {
        private int _mail_id;
        [ProtoMember(1, IsRequired = true, Name = @"mail_id", DataFormat = DataFormat.TwosComplement)]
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
