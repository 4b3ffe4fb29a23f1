/*
 * Returns a repeated list of SetValue records on tag 1. Each record is written as a nested
 * message, and an empty list encodes to nothing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.setting
{
  [ProtoContract(Name = @"S2CSettingList"), Serializable]
  public class S2CSettingList : IExtensible
  {
    public S2CSettingList() {}
    private readonly List<SetValue> _setValue = new List<SetValue>();
    [ProtoMember(1, Name = @"setValue", DataFormat = DataFormat.Default)]
    public List<SetValue> setValue
    {
      // No setter. Deserialization adds into this list instance.
      get { return _setValue; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
