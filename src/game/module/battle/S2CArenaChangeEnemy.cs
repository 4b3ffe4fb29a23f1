/*
 * Wraps a repeated list of IOArenaToAttackPlayer entries as the only field of a protobuf-net
 * message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CArenaChangeEnemy")]
    public class S2CArenaChangeEnemy : IExtensible
    {
        /// <summary>
        /// Readonly and created empty, so a message with no entries reads back as an empty list
        /// rather than null.
        /// </summary>
        private readonly List<IOArenaToAttackPlayer> _to_attack_player = new List<IOArenaToAttackPlayer>();
        [ProtoMember(1, Name = @"to_attack_player", DataFormat = DataFormat.Default)]
        public List<IOArenaToAttackPlayer> to_attack_player
        {
            get { return _to_attack_player; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
