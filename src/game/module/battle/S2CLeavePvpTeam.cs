/*
 * An empty protobuf-net message; any field it receives is unknown to it and is held in the
 * extension store.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CLeavePvpTeam")]
    public class S2CLeavePvpTeam : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
