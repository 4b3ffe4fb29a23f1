/*
 * Carries an invitor id and name, a target id and name, and a team id as five required fields of a
 * protobuf-net message.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushPVPTeamInviteFriend")]
    public class PushPVPTeamInviteFriend : IExtensible
    {
        private int _invitor_id;
        /// <summary>
        /// Both name fields start as an empty string rather than null, so a freshly built instance
        /// already holds a writable value for these required fields. The setters accept any value,
        /// null included.
        /// </summary>
        private string _invitor_name = string.Empty;
        private int _target_id;
        private string _target_name = string.Empty;
        private int _team_id;
        [ProtoMember(1, IsRequired = true, Name = @"invitor_id", DataFormat = DataFormat.TwosComplement)]
        public int invitor_id
        {
            get { return _invitor_id; }
            set { _invitor_id = value; }
        }
        /// <summary>
        /// Strings use DataFormat.Default, which protobuf-net writes as UTF-8 bytes prefixed by
        /// their length.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"invitor_name", DataFormat = DataFormat.Default)]
        public string invitor_name
        {
            get { return _invitor_name; }
            set { _invitor_name = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"target_id", DataFormat = DataFormat.TwosComplement)]
        public int target_id
        {
            get { return _target_id; }
            set { _target_id = value; }
        }
        [ProtoMember(4, IsRequired = true, Name = @"target_name", DataFormat = DataFormat.Default)]
        public string target_name
        {
            get { return _target_name; }
            set { _target_name = value; }
        }
        /// <summary>
        /// Field 5. Changing any member's number changes the wire layout that both sides must agree
        /// on.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name = @"team_id", DataFormat = DataFormat.TwosComplement)]
        public int team_id
        {
            get { return _team_id; }
            set { _team_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
