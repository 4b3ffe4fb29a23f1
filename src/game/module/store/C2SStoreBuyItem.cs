/*
 * Carries two required integers, store_type on tag 1 and site on tag 2. Both are always written,
 * so a 0 is sent explicitly.
 */
using System;
using ProtoBuf;

namespace game.module.store
{
  [ProtoContract(Name = @"C2SStoreBuyItem"), Serializable]
  public class C2SStoreBuyItem : IExtensible
  {
    public C2SStoreBuyItem() {}
    
    private int _store_type;
    [ProtoMember(1, IsRequired = true, Name = @"store_type", DataFormat = DataFormat.TwosComplement)]
    public int store_type
    {
      get { return _store_type; }
      set { _store_type = value; }
    }

    private int _site;
    /// <summary>
    /// S2CStoreBuyItem echoes site under the same tag 2 but as an optional field, which means a 0
    /// there is dropped.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"site", DataFormat = DataFormat.TwosComplement)]
    public int site
    {
      get { return _site; }
      set { _site = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
