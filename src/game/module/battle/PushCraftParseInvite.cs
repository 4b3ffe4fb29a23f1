/*
 * protobuf-net contract with a required is_refuse flag and a required target_name string under
 * tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"PushCraftParseInvite")]
    public class PushCraftParseInvite : IExtensible
    {
        /// <summary>
        /// Both fields are written on every instance, so false and an empty name are encoded
        /// explicitly rather than omitted. On a new instance the name is empty, not null.
        /// </summary>
        private bool _is_refuse;
        private string _target_name = string.Empty;
        [ProtoMember(1, IsRequired = true, Name = @"is_refuse", DataFormat = DataFormat.Default)]
        public bool is_refuse
        {
            get { return _is_refuse; }
            set { _is_refuse = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"target_name", DataFormat = DataFormat.Default)]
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
