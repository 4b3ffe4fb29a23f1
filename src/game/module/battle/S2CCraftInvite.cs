/*
 * An empty protobuf-net contract with no members; fields it does not know survive a decode and
 * re-encode through the extension store.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CCraftInvite")]
    public class S2CCraftInvite : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
