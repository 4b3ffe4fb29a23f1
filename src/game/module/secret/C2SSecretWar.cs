/*
 * Carries three required integers on tags 1 to 3: choose_type, point_id and copy_id. Required
 * members are always written, so a zero value still shows up on the wire.
 */
using System;
using ProtoBuf;

namespace game.module.secret
{
  [ProtoContract(Name = @"C2SSecretWar"), Serializable]
  public class C2SSecretWar : IExtensible
  {
    public C2SSecretWar() {}

    private int _choose_type;
    /// <summary>
    /// The peer matches fields by these tag numbers, not by declaration order or name. Renumbering
    /// any of the three breaks compatibility with code built on the old numbers.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"choose_type", DataFormat = DataFormat.TwosComplement)]
    public int choose_type
    {
      get { return _choose_type; }
      set { _choose_type = value; }
    }

    private int _point_id;
    [ProtoMember(2, IsRequired = true, Name = @"point_id", DataFormat = DataFormat.TwosComplement)]
    public int point_id
    {
      get { return _point_id; }
      set { _point_id = value; }
    }

    private int _copy_id;
    [ProtoMember(3, IsRequired = true, Name = @"copy_id", DataFormat = DataFormat.TwosComplement)]
    public int copy_id
    {
      get { return _copy_id; }
      set { _copy_id = value; }
    }

    private IExtension extensionObject;
    /// <summary>
    /// The explicit interface method lazily creates storage for unrecognised fields only when
    /// createIfMissing is true.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
