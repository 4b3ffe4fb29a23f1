/*
 * Defines the S2C counterpart of the secret formation message with the same five integers.
 * choose_type, hero_type and hero_id on tags 1 to 3 are always sent. HP and anger on tags 4 and 5
 * are dropped when 0. Keeping these tags aligned with C2SSecretFormation matters for any code that
 * maps one message onto the other.
 */
using System;
using ProtoBuf;

namespace game.module.secret
{
  [ProtoContract(Name = @"S2CSecretFormation"), Serializable]
  public class S2CSecretFormation : IExtensible
  {
    public S2CSecretFormation() {}
    
    private int _choose_type;
    /// <summary>
    /// Required, so it is written even at 0. The TwosComplement varint spends ten bytes on any
    /// negative value.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"choose_type", DataFormat = DataFormat.TwosComplement)]
    public int choose_type
    {
      get { return _choose_type; }
      set { _choose_type = value; }
    }

    private int _hero_type;
    [ProtoMember(2, IsRequired = true, Name = @"hero_type", DataFormat = DataFormat.TwosComplement)]
    public int hero_type
    {
      get { return _hero_type; }
      set { _hero_type = value; }
    }
    
    private int _hero_id;
    [ProtoMember(3, IsRequired = true, Name = @"hero_id", DataFormat = DataFormat.TwosComplement)]
    public int hero_id
    {
      get { return _hero_id; }
      set { _hero_id = value; }
    }

    private int _HP = default(int);
    /// <summary>
    /// A 0 here is not serialized, and a missing tag reads back as 0, so receivers cannot tell the
    /// two apart.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name = @"HP", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int HP
    {
      get { return _HP; }
      set { _HP = value; }
    }
  
    private int _anger = default(int);
    [ProtoMember(5, IsRequired = false, Name = @"anger", DataFormat = DataFormat.TwosComplement)]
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
