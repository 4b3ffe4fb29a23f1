using System;
using ProtoBuf;

namespace game.module.boss
{
  /// <summary>
  /// One stage of a boss room and how far the player has come in it.
  /// </summary>
  [ProtoContract(Name = @"PointMsg"), Serializable]
  public class PointMsg : IExtensible
  {
    public PointMsg() {}

    private int _point_id;
    [ProtoMember(1, IsRequired = true, Name = @"point_id", DataFormat = DataFormat.TwosComplement)]
    public int point_id
    {
      get { return _point_id; }
      set { _point_id = value; }
    }

    private int _advance;
    [ProtoMember(2, IsRequired = true, Name = @"advance", DataFormat = DataFormat.TwosComplement)]
    public int advance
    {
      get { return _advance; }
      set { _advance = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
