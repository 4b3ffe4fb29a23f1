using System;
using ProtoBuf;

namespace game.module.mail
{
  /// <summary>
  /// One parameter of a mail's text: type 0 fills the sender, 1 the title and 2 the content, each
  /// placeholder in arrival order.
  /// </summary>
  [ProtoContract(Name = @"MailParamMsg"), Serializable]
  public class MailParamMsg : IExtensible
  {
    public MailParamMsg() {}
    
    private int _type;
    [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    private string _value;
    [ProtoMember(2, IsRequired = true, Name = @"value", DataFormat = DataFormat.Default)]
    public string value
    {
      get { return _value; }
      set { _value = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
