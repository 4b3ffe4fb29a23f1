/*
 * Protobuf-net message for one hero's id and starting hp and sp; the member tags 1 to 3, not the
 * property order, fix the wire layout.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"BeanCraftHeroInit")]
    public class BeanCraftHeroInit : IExtensible
    {
        private int _hero_id;
        private int _init_hp;
        private int _init_sp;
        /// <summary>
        /// IsRequired writes each field even at 0; TwosComplement is a plain varint, so a negative
        /// hp costs ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
        public int hero_id
        {
            get { return _hero_id; }
            set { _hero_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"init_hp", DataFormat = DataFormat.TwosComplement)]
        public int init_hp
        {
            get { return _init_hp; }
            set { _init_hp = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"init_sp", DataFormat = DataFormat.TwosComplement)]
        public int init_sp
        {
            get { return _init_sp; }
            set { _init_sp = value; }
        }
        /// <summary>
        /// Keeps fields of unknown tags so a message that is read and written again still has them.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
