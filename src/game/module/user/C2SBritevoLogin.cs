/*
 * Carries one required string, user_id, in field 1, written as tag 0x0A, a length and the UTF-8
 * bytes.
 */
using System;
using ProtoBuf;

namespace game.module.user
{
    [Serializable, ProtoContract(Name = @"C2SBritevoLogin")]
    public class C2SBritevoLogin : IExtensible
    {
        /// <summary>
        /// Unlike the strings in S2CZyGetOrderId, this field has no initializer and starts null.
        /// </summary>
        private string _user_id;
        [ProtoMember(1, IsRequired = true, Name = @"user_id", DataFormat = DataFormat.Default)]
        public string user_id
        {
            get { return _user_id; }
            set { _user_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
