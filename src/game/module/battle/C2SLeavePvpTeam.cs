/*
 * Has no fields; an instance serializes to zero bytes unless unknown data was kept earlier.
 */
using System;
using ProtoBuf;

namespace game.module.battle
{
    [Serializable, ProtoContract(Name = @"C2SLeavePvpTeam")]
    public class C2SLeavePvpTeam : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
