/*
 * Defines a protobuf-net message carrying a single required integer, success_rate, in field 1.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"S2CRuneCombineRate")]
    public class S2CRuneCombineRate : IExtensible
    {
        private int _success_rate;
        /// <summary>
        /// No scale is fixed by this type; a value such as 50 encodes as 0x08 0x32.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"success_rate", DataFormat = DataFormat.TwosComplement)]
        public int success_rate
        {
            get { return _success_rate; }
            set { _success_rate = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
