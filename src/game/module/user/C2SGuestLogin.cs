/*
 * Holds one required varint account id in field 1, read and written through a plain property.
 */
using System;
using ProtoBuf;

namespace game.module.user
{
    [Serializable, ProtoContract(Name = @"C2SGuestLogin")]
    public class C2SGuestLogin : IExtensible
    {
        private int _account_id;
        /// <summary>
        /// For example, account 1000 encodes as 08 E8 07, three bytes; a negative id takes eleven
        /// bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"account_id", DataFormat = DataFormat.TwosComplement)]
        public int account_id
        {
            get { return _account_id; }
            set { _account_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
