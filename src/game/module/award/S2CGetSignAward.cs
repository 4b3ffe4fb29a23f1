/*
 * Protobuf-net message with a single required site int at tag 1. It is identical on the wire to
 * C2SGetSignAward and is written even when the value is 0.
 */
using System;
using ProtoBuf;

namespace game.module.award
{
    [Serializable, ProtoContract(Name = @"S2CGetSignAward")]
    public class S2CGetSignAward : IExtensible
    {
        private int _site;
        [ProtoMember(1, IsRequired = true, Name = @"site", DataFormat = DataFormat.TwosComplement)]
        public int site
        {
            get { return _site; }
            set { _site = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
