/*
 * A protobuf-net message whose only field is a repeated list of raw item records from the question
 * namespace, under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CStartEnemyInvade")]
    public class S2CStartEnemyInvade : IExtensible
    {
        /// <summary>
        /// Created once and never replaced, so protobuf-net appends decoded items here and callers
        /// add items to it instead of assigning a new list.
        /// </summary>
        private readonly List<game.module.question.ProtoItemInfoRaw> _reward_items = new List<game.module.question.ProtoItemInfoRaw>();
        [ProtoMember(1, Name = @"reward_items", DataFormat = DataFormat.Default)]
        public List<game.module.question.ProtoItemInfoRaw> reward_items
        {
            get { return _reward_items; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
