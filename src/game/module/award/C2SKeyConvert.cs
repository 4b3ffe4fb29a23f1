/*
 * Protobuf-net message carrying one required string, key at tag 1, sent as length-prefixed UTF-8.
 * S2CKeyConvert returns a result and a reward list but no key field.
 */
using System;
using ProtoBuf;

namespace game.module.award
{
    [Serializable, ProtoContract(Name = @"C2SKeyConvert")]
    public class C2SKeyConvert : IExtensible
    {
        private string _key;
        [ProtoMember(1, IsRequired = true, Name = @"key", DataFormat = DataFormat.Default)]
        public string key
        {
            get { return _key; }
            set { _key = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
