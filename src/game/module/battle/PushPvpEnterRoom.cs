/*
 * Holds a repeated my_player list of BeanPvpTeamPlayer and a required other_count int in a
 * protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushPvpEnterRoom")]
    public class PushPvpEnterRoom : IExtensible
    {
        /// <summary>
        /// Readonly and created empty. protobuf-net adds one element for each field 1 it reads, so
        /// the count equals the number of entries the sender wrote.
        /// </summary>
        private readonly List<BeanPvpTeamPlayer> _my_player = new List<BeanPvpTeamPlayer>();
        private int _other_count;
        [ProtoMember(1, Name = @"my_player", DataFormat = DataFormat.Default)]
        public List<BeanPvpTeamPlayer> my_player
        {
            get { return _my_player; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"other_count", DataFormat = DataFormat.TwosComplement)]
        public int other_count
        {
            get { return _other_count; }
            set { _other_count = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
