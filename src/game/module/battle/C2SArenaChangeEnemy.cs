/*
 * Carries no data of its own; an instance writes nothing unless unknown fields were kept from an
 * earlier read.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SArenaChangeEnemy")]
    public class C2SArenaChangeEnemy : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
