/*
 * Holds the float attatck_cd_time, an is_win flag, a left_attack_count int and a repeated
 * reward_items list of ProtoItemInfoRaw from the question module, as a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CArenaEndBattle")]
    public class S2CArenaEndBattle : IExtensible
    {
        /// <summary>
        /// The spelling attatck is kept in the contract Name. Renaming the property does not affect
        /// the wire, which matches field number 1, but it changes schema output only if the Name
        /// changes too.
        /// </summary>
        private float _attatck_cd_time;
        private bool _is_win;
        private int _left_attack_count;
        /// <summary>
        /// Readonly and created empty. No rewards means no field 4 on the wire and an empty list on
        /// read.
        /// </summary>
        private readonly List<game.module.question.ProtoItemInfoRaw> _reward_items = new List<game.module.question.ProtoItemInfoRaw>();
        [ProtoMember(1, IsRequired = true, Name = @"attatck_cd_time", DataFormat = DataFormat.FixedSize)]
        public float attatck_cd_time
        {
            get { return _attatck_cd_time; }
            set { _attatck_cd_time = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"is_win", DataFormat = DataFormat.Default)]
        public bool is_win
        {
            get { return _is_win; }
            set { _is_win = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"left_attack_count", DataFormat = DataFormat.TwosComplement)]
        public int left_attack_count
        {
            get { return _left_attack_count; }
            set { _left_attack_count = value; }
        }
        [ProtoMember(4, Name = @"reward_items", DataFormat = DataFormat.Default)]
        public List<game.module.question.ProtoItemInfoRaw> reward_items
        {
            get { return _reward_items; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
