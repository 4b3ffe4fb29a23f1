/*
 * Defines a nested record of two required integers, type on tag 1 and value on tag 2. It is used
 * as the element type of S2CSettingList.
 */
using System;
using ProtoBuf;

namespace game.module.setting
{
  [ProtoContract(Name = @"SetValue"), Serializable]
  public class SetValue : IExtensible
  {
    public SetValue() {}
    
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
      // Here value is the setter's implicit parameter, so the property name does not shadow it and
      // the assignment stores the new value.
      set { _value = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
