/*
 * Protobuf-net message with a required invite_str at tag 1, a repeated int list invited_temp_id at
 * tag 2, and a required invite_cnt at tag 3.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.award
{
    [Serializable, ProtoContract(Name = @"S2CInviteList")]
    public class S2CInviteList : IExtensible
    {
        private string _invite_str;
        /// <summary>
        /// Get-only and pre-created, so it is never null. Each int is written as its own tag-2
        /// varint, since no packed option is set, and reading appends to this list.
        /// </summary>
        private readonly List<int> _invited_temp_id = new List<int>();
        private int _invite_cnt;
        [ProtoMember(1, IsRequired = true, Name = @"invite_str", DataFormat = DataFormat.Default)]
        public string invite_str
        {
            get { return _invite_str; }
            set { _invite_str = value; }
        }
        [ProtoMember(2, Name = @"invited_temp_id", DataFormat = DataFormat.TwosComplement)]
        public List<int> invited_temp_id
        {
            get { return _invited_temp_id; }
        }
        [ProtoMember(3, IsRequired = true, Name = @"invite_cnt", DataFormat = DataFormat.TwosComplement)]
        public int invite_cnt
        {
            get { return _invite_cnt; }
            set { _invite_cnt = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
