/*
 * Protobuf-net message with one required varint, site at tag 1, which is always written.
 * S2CGetSignAward shares this layout, while S2CListSign puts its site field at tag 2.
 */
using System;
using ProtoBuf;

namespace game.module.award
{
    [Serializable, ProtoContract(Name = @"C2SGetSignAward")]
    public class C2SGetSignAward : IExtensible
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
