/*
 * Declares a protobuf-net message naming a box by chapter_index, box_index and stage_type. All
 * three fields are required, so each is written even when its value is 0.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.battle
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SOpenStageBox")]
  public class C2SOpenStageBox : global::ProtoBuf.IExtensible
  {
    public C2SOpenStageBox() {}
    
    private int _chapter_index;
    /// <summary>
    /// Field tags 1 to 3 match those of the stage messages in this namespace, except that tag 2 is
    /// box_index here rather than stage_index.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chapter_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chapter_index
    {
      get { return _chapter_index; }
      set { _chapter_index = value; }
    }
    private int _box_index;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"box_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int box_index
    {
      get { return _box_index; }
      set { _box_index = value; }
    }
    private game.module.battle.StageType _stage_type;
    /// <summary>
    /// The enum is sent as the varint of its underlying value, and being required, even its zero
    /// member is written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"stage_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public game.module.battle.StageType stage_type
    {
      get { return _stage_type; }
      set { _stage_type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
