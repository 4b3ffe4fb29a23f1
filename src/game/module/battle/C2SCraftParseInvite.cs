/*
 * Answers an invite from target_player_id, with is_refuse as required bool field 2. Both fields
 * are always written, so for player 7 an acceptance encodes as 08 07 10 00 and a refusal as 08 07
 * 10 01.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SCraftParseInvite")]
    public class C2SCraftParseInvite : IExtensible
    {
        private int _target_player_id;
        private bool _is_refuse;
        [ProtoMember(1, IsRequired = true, Name = @"target_player_id", DataFormat = DataFormat.TwosComplement)]
        public int target_player_id
        {
            get { return _target_player_id; }
            set { _target_player_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"is_refuse", DataFormat = DataFormat.Default)]
        public bool is_refuse
        {
            get { return _is_refuse; }
            set { _is_refuse = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
