/*
 * Wraps one required integer, is_reset, on tag 1. Being required, it is written even when it is 0,
 * instead of being left out like the optional fields elsewhere.
 */
using System;
using ProtoBuf;

namespace game.module.secret
{
  [ProtoContract(Name = @"S2CSecretWar"), Serializable]
  public class S2CSecretWar : IExtensible
  {
    public S2CSecretWar() {}

    private int _is_reset;
    [ProtoMember(1, IsRequired = true, Name = @"is_reset", DataFormat = DataFormat.TwosComplement)]
    public int is_reset
    {
      get { return _is_reset; }
      set { _is_reset = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
