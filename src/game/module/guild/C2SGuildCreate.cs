/*
 * Protobuf message carrying one required guild name string at tag 1, encoded as length-prefixed
 * UTF-8. The field starts as null until guild_name is assigned.
 */
using System;
using ProtoBuf;

namespace game.module.guild
{
    [Serializable, ProtoContract(Name = @"C2SGuildCreate")]
    public class C2SGuildCreate : IExtensible
    {
        private string _guild_name;
        [ProtoMember(1, IsRequired = true, Name = @"guild_name", DataFormat = DataFormat.Default)]
        public string guild_name
        {
            get { return _guild_name; }
            set { _guild_name = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
