/*
 * Serves as the element of S2CListSecret's randomAward list. It pairs two required varints,
 * copy_id and is_get, with a repeated list of SecretAward sub-messages in field 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.secret
{
    [Serializable, ProtoContract(Name = @"SecretRandomAward")]
    public class SecretRandomAward : IExtensible
    {
        private int _copy_id;
        private int _is_get;
        /// <summary>
        /// Readonly and reached only by getter. Each decoded SecretAward is appended, and an empty
        /// list adds nothing to the encoding.
        /// </summary>
        private readonly List<SecretAward> _secretAward = new List<SecretAward>();
        [ProtoMember(1, IsRequired = true, Name = @"copy_id", DataFormat = DataFormat.TwosComplement)]
        public int copy_id
        {
            get { return _copy_id; }
            set { _copy_id = value; }
        }
        /// <summary>
        /// is_get is an int, not a bool, so any int value passes through the serializer unchanged.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"is_get", DataFormat = DataFormat.TwosComplement)]
        public int is_get
        {
            get { return _is_get; }
            set { _is_get = value; }
        }
        [ProtoMember(3, Name = @"secretAward", DataFormat = DataFormat.Default)]
        public List<SecretAward> secretAward
        {
            get { return _secretAward; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
