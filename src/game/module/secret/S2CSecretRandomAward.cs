/*
 * Holds one required integer, copy_id, on tag 1. It is written even when it is 0, and
 * C2SSecretRandomAward uses exactly the same tag and type.
 */
using System;
using ProtoBuf;

namespace game.module.secret
{
  [ProtoContract(Name = @"S2CSecretRandomAward"), Serializable]
  public class S2CSecretRandomAward : IExtensible
  {
    public S2CSecretRandomAward() {}

    private int _copy_id;
    [ProtoMember(1, IsRequired = true, Name = @"copy_id", DataFormat = DataFormat.TwosComplement)]
    public int copy_id
    {
      get { return _copy_id; }
      set { _copy_id = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
