/*
 * Requests matching with one required int, type, in varint field 1. Even type 0 is written, as 08
 * 00.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SPvpMatch")]
    public class C2SPvpMatch : IExtensible
    {
        private int _type;
        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
