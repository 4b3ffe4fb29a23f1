/*
 * A protobuf-net message with no fields; unknown tags it receives are kept in the extension
 * object.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"S2CPvpMatchCancel")]
    public class S2CPvpMatchCancel : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
