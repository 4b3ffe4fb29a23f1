/*
 * Protobuf-net message holding one required varint, count at tag 1. Its wire layout is identical
 * to C2SActivityMineExcavate's, so either type can decode the other's bytes.
 */
using System;
using ProtoBuf;

namespace game.module.activity
{
    [Serializable, ProtoContract(Name = @"S2CActivityMineExcavate")]
    public class S2CActivityMineExcavate : IExtensible
    {
        private int _count;
        [ProtoMember(1, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
