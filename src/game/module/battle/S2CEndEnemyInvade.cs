/*
 * A protobuf-net message reporting a win flag together with a repeated list of raw item records
 * taken from the question namespace.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CEndEnemyInvade")]
    public class S2CEndEnemyInvade : IExtensible
    {
        private bool _is_win;
        private readonly List<game.module.question.ProtoItemInfoRaw> _reward_items = new List<game.module.question.ProtoItemInfoRaw>();
        /// <summary>
        /// Marked required, so the flag is written even when it is false; a decoded message that
        /// lacks tag 1 leaves it false.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"is_win", DataFormat = DataFormat.Default)]
        public bool is_win
        {
            get { return _is_win; }
            set { _is_win = value; }
        }
        /// <summary>
        /// Get-only list that protobuf-net fills by appending; an empty list writes nothing, and
        /// each item is encoded as its own length-prefixed nested message.
        /// </summary>
        [ProtoMember(2, Name = @"reward_items", DataFormat = DataFormat.Default)]
        public List<game.module.question.ProtoItemInfoRaw> reward_items
        {
            get { return _reward_items; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
