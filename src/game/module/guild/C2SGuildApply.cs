/*
 * Protobuf message with one required guild id at tag 1. It has the same layout as C2SGuildFind, so
 * the bytes alone do not tell which of the two was sent.
 */
using System;
using ProtoBuf;

namespace game.module.guild
{
    [Serializable, ProtoContract(Name = @"C2SGuildApply")]
    public class C2SGuildApply : IExtensible
    {
        private int _guild_id;
        [ProtoMember(1, IsRequired = true, Name = @"guild_id", DataFormat = DataFormat.TwosComplement)]
        public int guild_id
        {
            get { return _guild_id; }
            set { _guild_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
