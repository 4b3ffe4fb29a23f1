/*
 * Sends a repeated list of SecretHero entries, usedHeroNpc, on tag 1. Each entry is written as its
 * own length-delimited nested message, and an empty list produces no bytes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.secret
{
  [ProtoContract(Name = @"S2CSecretUsedHero"), Serializable]
  public class S2CSecretUsedHero : IExtensible
  {
    public S2CSecretUsedHero() {}
    /// <summary>
    /// Getter only. Decoding appends into this existing list, so reusing an instance keeps its
    /// earlier entries.
    /// </summary>
    private readonly List<SecretHero> _usedHeroNpc = new List<SecretHero>();
    [ProtoMember(1, Name = @"usedHeroNpc", DataFormat = DataFormat.Default)]
    public List<SecretHero> usedHeroNpc
    {
      get { return _usedHeroNpc; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
