/*
 * Protobuf-net message holding one required varint, count at tag 1, written even when 0.
 * S2CActivityMineExcavate has the identical layout.
 */
using System;
using ProtoBuf;

namespace game.module.activity
{
    [Serializable, ProtoContract(Name = @"C2SActivityMineExcavate")]
    public class C2SActivityMineExcavate : IExtensible
    {
        private int _count;
        /// <summary>
        /// TwosComplement means a plain varint, so a negative count is legal on the wire but takes
        /// ten bytes.
        /// </summary>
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
