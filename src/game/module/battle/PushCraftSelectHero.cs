/*
 * Carries three required ints, a hero id, a position index and a select index, as protobuf-net
 * fields 1 to 3.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushCraftSelectHero")]
    public class PushCraftSelectHero : IExtensible
    {
        private int _hero_id;
        private int _position_index;
        private int _select_index;
        [ProtoMember(1, IsRequired = true, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
        public int hero_id
        {
            get { return _hero_id; }
            set { _hero_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"position_index", DataFormat = DataFormat.TwosComplement)]
        public int position_index
        {
            get { return _position_index; }
            set { _position_index = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"select_index", DataFormat = DataFormat.TwosComplement)]
        public int select_index
        {
            get { return _select_index; }
            set { _select_index = value; }
        }
        /// <summary>
        /// Holds unrecognised fields so they survive a read and a later write. It stays null until
        /// protobuf-net asks for it with createIfMissing set.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
