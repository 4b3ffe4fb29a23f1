/*
 * Defines a protobuf-net message with one required integer, position, in field 1.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"S2CUnlockRune")]
    public class S2CUnlockRune : IExtensible
    {
        private int _position;
        /// <summary>
        /// position is field 1 here but field 2 in C2SUnlockRune, so the two layouts differ on the
        /// wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"position", DataFormat = DataFormat.TwosComplement)]
        public int position
        {
            get { return _position; }
            set { _position = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
