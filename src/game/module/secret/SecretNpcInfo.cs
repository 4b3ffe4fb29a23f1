/*
 * Describes a nested protobuf-net record with three integers: a required npc_site on tag 1, then
 * optional HP and anger on tags 2 and 3. The optional two are skipped when 0, so a record carrying
 * only npc_site decodes with both of them at 0.
 */
using System;
using ProtoBuf;

namespace game.module.secret
{
  [ProtoContract(Name = @"SecretNpcInfo"), Serializable]
  public class SecretNpcInfo : IExtensible
  {
    public SecretNpcInfo() {}

    private int _npc_site;
    [ProtoMember(1, IsRequired = true, Name = @"npc_site", DataFormat = DataFormat.TwosComplement)]
    public int npc_site
    {
      get { return _npc_site; }
      set { _npc_site = value; }
    }

    private int _HP = default(int);
    /// <summary>
    /// IsRequired false plus DefaultValue 0 means this tag is written only for non-zero values.
    /// Negative values take ten bytes as a plain varint.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name = @"HP", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int HP
    {
      get { return _HP; }
      set { _HP = value; }
    }

    private int _anger = default(int);
    [ProtoMember(3, IsRequired = false, Name = @"anger", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int anger
    {
      get { return _anger; }
      set { _anger = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
