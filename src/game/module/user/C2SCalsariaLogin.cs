/*
 * Holds one required string, access_token, in field 1, encoded length-prefixed after tag 0x0A.
 */
using System;
using ProtoBuf;

namespace game.module.user
{
    [Serializable, ProtoContract(Name = @"C2SCalsariaLogin")]
    public class C2SCalsariaLogin : IExtensible
    {
        /// <summary>
        /// Has no initializer, so the token is null on a fresh instance until it is assigned.
        /// </summary>
        private string _access_token;
        [ProtoMember(1, IsRequired = true, Name = @"access_token", DataFormat = DataFormat.Default)]
        public string access_token
        {
            get { return _access_token; }
            set { _access_token = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
