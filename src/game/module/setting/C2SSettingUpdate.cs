/*
 * Carries two required integers, type on tag 1 and value on tag 2. Both are always written, even
 * when 0, and the layout matches S2CSettingUpdate and SetValue.
 */
using System;
using ProtoBuf;

namespace game.module.setting
{
  [ProtoContract(Name = @"C2SSettingUpdate"), Serializable]
  public class C2SSettingUpdate : IExtensible
  {
    public C2SSettingUpdate() {}
    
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
      // Inside this setter, value is the C# implicit parameter, not the property, so the incoming
      // value is stored in _value.
      set { _value = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
