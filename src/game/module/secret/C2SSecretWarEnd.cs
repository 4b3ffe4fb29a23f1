/*
 * Describes a protobuf-net message with these fields: point_id and copy_id as required tags 1 and
 * 2, an optional result flag on tag 3, a repeated SecretHero list on tag 4, and an optional
 * is_interrupt integer on tag 5. protobuf-net writes fields in tag order, so the list follows
 * result even though it is declared first. result and is_interrupt are omitted when they hold
 * false and 0.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.secret
{
  [ProtoContract(Name = @"C2SSecretWarEnd"), Serializable]
  public class C2SSecretWarEnd : IExtensible
  {
    public C2SSecretWarEnd() {}
    /// <summary>
    /// Readonly with no setter. Callers fill it through Add, and deserialization appends each
    /// decoded SecretHero to this same instance. An empty list adds no bytes.
    /// </summary>
    private readonly List<SecretHero> _secretHero = new List<SecretHero>();
    [ProtoMember(4, Name = @"secretHero", DataFormat = DataFormat.Default)]
    public List<SecretHero> secretHero
    {
      get { return _secretHero; }
    }

    private int _point_id;
    [ProtoMember(1, IsRequired = true, Name = @"point_id", DataFormat = DataFormat.TwosComplement)]
    public int point_id
    {
      get { return _point_id; }
      set { _point_id = value; }
    }

    private int _copy_id;
    [ProtoMember(2, IsRequired = true, Name = @"copy_id", DataFormat = DataFormat.TwosComplement)]
    public int copy_id
    {
      get { return _copy_id; }
      set { _copy_id = value; }
    }

    private bool _result;
    /// <summary>
    /// A bool in DataFormat.Default is a varint 0 or 1. Since its default is false, only true is
    /// ever written.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name = @"result", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue(default(bool))]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }

    private int _is_interrupt = default(int);
    [ProtoMember(5, IsRequired = false, Name = @"is_interrupt", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int is_interrupt
    {
      get { return _is_interrupt; }
      set { _is_interrupt = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
