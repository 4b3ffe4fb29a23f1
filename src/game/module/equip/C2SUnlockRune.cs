/*
 * Defines a protobuf-net message of two required integers, hero_id in field 1 and position in
 * field 2.
 */
using System;
using ProtoBuf;

namespace game.module.equip
{
    [Serializable, ProtoContract(Name = @"C2SUnlockRune")]
    public class C2SUnlockRune : IExtensible
    {
        private int _hero_id;
        private int _position;
        [ProtoMember(1, IsRequired = true, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
        public int hero_id
        {
            get { return _hero_id; }
            set { _hero_id = value; }
        }
        /// <summary>
        /// Required, so a position of 0 still goes out as 0x10 0x00.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"position", DataFormat = DataFormat.TwosComplement)]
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
