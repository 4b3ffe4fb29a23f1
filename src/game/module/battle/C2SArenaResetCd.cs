/*
 * Has no members to fill; it serializes to nothing unless unknown fields were kept from an earlier
 * read.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SArenaResetCd")]
    public class C2SArenaResetCd : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
