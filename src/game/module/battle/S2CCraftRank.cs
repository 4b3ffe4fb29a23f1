/*
 * An empty protobuf-net message; nothing is declared, so any incoming field is retained only as
 * unknown extension data.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CCraftRank")]
    public class S2CCraftRank : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
