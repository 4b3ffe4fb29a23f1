/*
 * Carries die_count, die_player_id, kill_count and killer_id as required ints, plus a repeated
 * total_score list of ints, in a protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushScoreChange")]
    public class PushScoreChange : IExtensible
    {
        private int _die_count;
        private int _die_player_id;
        private int _kill_count;
        private int _killer_id;
        /// <summary>
        /// Readonly and created empty. The list holds as many scores as the sender wrote, in the
        /// same order, so whatever each index means is set by the sender.
        /// </summary>
        private readonly List<int> _total_score = new List<int>();
        /// <summary>
        /// The members are listed alphabetically, so die_count is field 1 and kill_count is field
        /// 3. The reader relies only on these numbers, not on declaration order.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"die_count", DataFormat = DataFormat.TwosComplement)]
        public int die_count
        {
            get { return _die_count; }
            set { _die_count = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"die_player_id", DataFormat = DataFormat.TwosComplement)]
        public int die_player_id
        {
            get { return _die_player_id; }
            set { _die_player_id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"kill_count", DataFormat = DataFormat.TwosComplement)]
        public int kill_count
        {
            get { return _kill_count; }
            set { _kill_count = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"killer_id", DataFormat = DataFormat.TwosComplement)]
        public int killer_id
        {
            get { return _killer_id; }
            set { _killer_id = value; }
        }
        [ProtoMember(5, Name = @"total_score", DataFormat = DataFormat.TwosComplement)]
        public List<int> total_score
        {
            get { return _total_score; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
