/*
 * Carries two required integers, type on tag 1 and value on tag 2, both always written. It shares
 * the tags and types of C2SSettingUpdate and SetValue.
 */
using System;
using ProtoBuf;

namespace game.module.setting
{
  [ProtoContract(Name = @"S2CSettingUpdate"), Serializable]
  public class S2CSettingUpdate : IExtensible
  {
    public S2CSettingUpdate() {}
    
    private int _type;
    [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    private int _value;
    [ProtoMember(2, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
    public int value
    {
      get { return _value; }
      // The setter's value keyword refers to the assigned value, not to this property, so this is
      // a plain store into _value.
      set { _value = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
