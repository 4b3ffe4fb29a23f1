/*
 * A protobuf-net message of seven fields: four required scalars (a float cooldown, two int ranks
 * and an int count) plus three repeated lists. The lists are get-only and filled in place on
 * decode, so several messages decoded into one instance would merge their entries. The int lists
 * encode each element as a separately tagged varint, and the player list nests one length-prefixed
 * message per element.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CViewArenaPanel")]
    public class S2CViewArenaPanel : IExtensible
    {
        private float _attatck_cd_time;
        private int _best_rank;
        private int _current_rank;
        private readonly List<int> _defence_team = new List<int>();
        private int _left_attack_count;
        private readonly List<int> _selected_hero = new List<int>();
        private readonly List<IOArenaToAttackPlayer> _to_attack_player = new List<IOArenaToAttackPlayer>();
        /// <summary>
        /// FixedSize writes the float as four bytes with the 32-bit wire type; as a required field,
        /// it is sent even at 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"attatck_cd_time", DataFormat = DataFormat.FixedSize)]
        public float attatck_cd_time
        {
            get { return _attatck_cd_time; }
            set { _attatck_cd_time = value; }
        }
        /// <summary>
        /// best_rank and current_rank are both required, so each is written even when it is 0; a
        /// negative value would take ten bytes as a varint.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"best_rank", DataFormat = DataFormat.TwosComplement)]
        public int best_rank
        {
            get { return _best_rank; }
            set { _best_rank = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"current_rank", DataFormat = DataFormat.TwosComplement)]
        public int current_rank
        {
            get { return _current_rank; }
            set { _current_rank = value; }
        }
        /// <summary>
        /// Not packed: every int in the list gets its own tag-4 key, so the list costs at least two
        /// bytes per element.
        /// </summary>
        [ProtoMember(4, Name = @"defence_team", DataFormat = DataFormat.TwosComplement)]
        public List<int> defence_team
        {
            get { return _defence_team; }
        }
        /// <summary>
        /// Required, so a count of 0 is still encoded rather than left implicit.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"left_attack_count", DataFormat = DataFormat.TwosComplement)]
        public int left_attack_count
        {
            get { return _left_attack_count; }
            set { _left_attack_count = value; }
        }
        /// <summary>
        /// Like defence_team, an unpacked list of varints, each element carrying tag 6.
        /// </summary>
        [ProtoMember(6, Name = @"selected_hero", DataFormat = DataFormat.TwosComplement)]
        public List<int> selected_hero
        {
            get { return _selected_hero; }
        }
        /// <summary>
        /// Each element is encoded as a length-prefixed nested message under tag 7; an empty list
        /// writes nothing.
        /// </summary>
        [ProtoMember(7, Name = @"to_attack_player", DataFormat = DataFormat.Default)]
        public List<IOArenaToAttackPlayer> to_attack_player
        {
            get { return _to_attack_player; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
