/*
 * Has no fields, so it serializes to zero bytes unless the extension object holds unknown fields
 * read earlier.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SArenaBuyAttackCount")]
    public class C2SArenaBuyAttackCount : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
