/*
 * Pairs a repeated list of hero ids with one required select index in a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushCraftSelectHeroConfirm")]
    public class PushCraftSelectHeroConfirm : IExtensible
    {
        /// <summary>
        /// Readonly and created empty, so the list is never null. With no setter, protobuf-net
        /// appends decoded ids into this same instance, and an empty list puts nothing on the wire.
        /// </summary>
        private readonly List<int> _hero_id = new List<int>();
        private int _select_index;
        [ProtoMember(1, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
        public List<int> hero_id
        {
            get { return _hero_id; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"select_index", DataFormat = DataFormat.TwosComplement)]
        public int select_index
        {
            get { return _select_index; }
            set { _select_index = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
