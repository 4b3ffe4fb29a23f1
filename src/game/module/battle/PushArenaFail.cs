/*
 * protobuf-net contract with a required new rank, a target id and a target name under tags 1 to 3.
 * Unknown fields are kept through IExtensible.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushArenaFail")]
    public class PushArenaFail : IExtensible
    {
        private int _new_rank;
        private int _target_id;
        private string _target_name = string.Empty;
        /// <summary>
        /// All three fields are required, so a rank of 0 is still written explicitly. On a new
        /// instance the name is an empty string, not null.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"new_rank", DataFormat = DataFormat.TwosComplement)]
        public int new_rank
        {
            get { return _new_rank; }
            set { _new_rank = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"target_id", DataFormat = DataFormat.TwosComplement)]
        public int target_id
        {
            get { return _target_id; }
            set { _target_id = value; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"target_name", DataFormat = DataFormat.Default)]
        public string target_name
        {
            get { return _target_name; }
            set { _target_name = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
