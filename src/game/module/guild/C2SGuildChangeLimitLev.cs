/*
 * Protobuf message with two required ints, joinCondition at tag 1 and newLimitLev at tag 2, both
 * always written even when 0.
 */
using System;
using ProtoBuf;

namespace game.module.guild
{
    [Serializable, ProtoContract(Name = @"C2SGuildChangeLimitLev")]
    public class C2SGuildChangeLimitLev : IExtensible
    {
        private int _joinCondition;
        private int _newLimitLev;
        [ProtoMember(1, IsRequired = true, Name = @"joinCondition", DataFormat = DataFormat.TwosComplement)]
        public int joinCondition
        {
            get { return _joinCondition; }
            set { _joinCondition = value; }
        }
        /// <summary>
        /// Reordering these declarations does not change the bytes, because the tag number decides
        /// placement on the wire; changing a tag number does change them.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"newLimitLev", DataFormat = DataFormat.TwosComplement)]
        public int newLimitLev
        {
            get { return _newLimitLev; }
            set { _newLimitLev = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
