/*
 * Holds two repeated lists of BeanPvpPlayer, left_pvp_player under field 1 and right_pvp_player
 * under field 2, in a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushPvpStart")]
    public class PushPvpStart : IExtensible
    {
        /// <summary>
        /// Both lists are readonly and start empty. Neither is required, so an empty side sends no
        /// bytes and arrives as an empty list. The two sides stay apart only through their field
        /// numbers.
        /// </summary>
        private readonly List<BeanPvpPlayer> _left_pvp_player = new List<BeanPvpPlayer>();
        private readonly List<BeanPvpPlayer> _right_pvp_player = new List<BeanPvpPlayer>();
        [ProtoMember(1, Name = @"left_pvp_player", DataFormat = DataFormat.Default)]
        public List<BeanPvpPlayer> left_pvp_player
        {
            get { return _left_pvp_player; }
        }
        [ProtoMember(2, Name = @"right_pvp_player", DataFormat = DataFormat.Default)]
        public List<BeanPvpPlayer> right_pvp_player
        {
            get { return _right_pvp_player; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
