/*
 * Defines a protobuf-net message of five integers. choose_type, hero_type and hero_id sit on tags
 * 1 to 3 and are always written. HP and anger sit on tags 4 and 5 and are left out when they are
 * 0. S2CSecretFormation uses the same tags and types, so one can be filled from the other field by
 * field.
 */
using System;
using ProtoBuf;

namespace game.module.secret
{
  [ProtoContract(Name = @"C2SSecretFormation"), Serializable]
  public class C2SSecretFormation : IExtensible
  {
    public C2SSecretFormation() {}
    
    private int _choose_type;
    /// <summary>
    /// IsRequired makes protobuf-net write this tag even when the value is 0. TwosComplement is a
    /// plain varint, so a negative value costs ten bytes on the wire.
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
    /// Optional with a default of 0, so a 0 is never written. A reader gets 0 both when 0 was sent
    /// and when the field is absent.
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
