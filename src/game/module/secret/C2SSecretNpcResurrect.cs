/*
 * Wraps one required integer, npc_site, on protobuf tag 1, the same layout as
 * S2CSecretNpcResurrect. Unknown fields read from the wire are kept in extensionObject, so they
 * survive a re-serialize.
 */
using System;
using ProtoBuf;

namespace game.module.secret
{
  [ProtoContract(Name = @"C2SSecretNpcResurrect"), Serializable]
  public class C2SSecretNpcResurrect : IExtensible
  {
    public C2SSecretNpcResurrect() {}
    
    private int _npc_site;
    [ProtoMember(1, IsRequired = true, Name = @"npc_site", DataFormat = DataFormat.TwosComplement)]
    public int npc_site
    {
      get { return _npc_site; }
      set { _npc_site = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
