/*
 * A protobuf-net message with no declared fields; any tags that arrive on the wire are held as
 * unknown data by the extension object.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CCraftCancelMatch")]
    public class S2CCraftCancelMatch : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
