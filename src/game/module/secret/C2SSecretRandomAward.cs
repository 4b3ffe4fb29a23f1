/*
 * Holds one required integer, copy_id, on protobuf tag 1. Because it is required, it is written
 * even when it is 0. S2CSecretRandomAward has the identical layout.
 */
using System;
using ProtoBuf;

namespace game.module.secret
{
  [ProtoContract(Name = @"C2SSecretRandomAward"), Serializable]
  public class C2SSecretRandomAward : IExtensible
  {
    public C2SSecretRandomAward() {}
    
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
