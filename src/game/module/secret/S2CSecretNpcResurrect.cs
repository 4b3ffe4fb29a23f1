/*
 * Wraps a single required integer, npc_site, on tag 1, matching C2SSecretNpcResurrect. Any
 * unrecognised fields decoded into it are held in extensionObject and written back out on
 * re-serialization.
 */
using System;
using ProtoBuf;

namespace game.module.secret
{
  [ProtoContract(Name = @"S2CSecretNpcResurrect"), Serializable]
  public class S2CSecretNpcResurrect : IExtensible
  {
    public S2CSecretNpcResurrect() {}
    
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
