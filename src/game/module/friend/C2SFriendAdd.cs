/*
 * Defines a protobuf-net message of a required integer type (field 1) and a required string name
 * (field 2).
 */
using System;
using ProtoBuf;

namespace game.module.friend
{
    [Serializable, ProtoContract(Name = @"C2SFriendAdd")]
    public class C2SFriendAdd : IExtensible
    {
        private int _type;
        private string _name;
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Strings are length-delimited UTF-8: a name of "ab" encodes as 0x12 0x02 0x61 0x62.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
