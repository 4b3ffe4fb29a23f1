/*
 * Carries one required long, t, as a protobuf-net message.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CArenaStartBattle")]
    public class S2CArenaStartBattle : IExtensible
    {
        /// <summary>
        /// A 64-bit value written as a varint under TwosComplement, so a negative value takes ten
        /// bytes.
        /// </summary>
        private long _t;
        [ProtoMember(1, IsRequired = true, Name = @"t", DataFormat = DataFormat.TwosComplement)]
        public long t
        {
            get { return _t; }
            set { _t = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
