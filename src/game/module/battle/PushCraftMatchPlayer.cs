/*
 * protobuf-net contract with a required current_select_hero_player int under tag 1 and a repeated
 * player_id list under tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushCraftMatchPlayer")]
    public class PushCraftMatchPlayer : IExtensible
    {
        private int _current_select_hero_player;
        /// <summary>
        /// The id list is read-only and never null, and protobuf-net adds decoded ids to it. An
        /// empty list writes nothing; otherwise each id gets its own tag.
        /// </summary>
        private readonly List<int> _player_id = new List<int>();
        [ProtoMember(1, IsRequired = true, Name = @"current_select_hero_player", DataFormat = DataFormat.TwosComplement)]
        public int current_select_hero_player
        {
            get { return _current_select_hero_player; }
            set { _current_select_hero_player = value; }
        }
        [ProtoMember(2, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
        public List<int> player_id
        {
            get { return _player_id; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
