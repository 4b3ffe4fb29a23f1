/*
 * Declares a protobuf-net message with no fields of its own, so it encodes to nothing beyond any
 * unknown fields kept in its extension object.
 */
using System;
using ProtoBuf;

namespace game.module.secret
{
  [ProtoContract(Name = @"C2SSecretUsedHero"), Serializable]
  public class C2SSecretUsedHero : IExtensible
  {
    public C2SSecretUsedHero() {}
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
