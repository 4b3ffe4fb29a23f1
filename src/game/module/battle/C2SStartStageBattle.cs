/*
 * Declares a protobuf-net message with the same chapter_index, stage_index and stage_type trio as
 * the other stage messages. It adds a required current_battle_force and a repeated selected_hero
 * list of ints, and fields are written in tag order 1 to 5.
 */
using System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.battle
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SStartStageBattle")]
  public class C2SStartStageBattle : global::ProtoBuf.IExtensible
  {
    public C2SStartStageBattle() {}
    
    private int _chapter_index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chapter_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chapter_index
    {
      get { return _chapter_index; }
      set { _chapter_index = value; }
    }
    private int _stage_index;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"stage_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stage_index
    {
      get { return _stage_index; }
      set { _stage_index = value; }
    }
    private game.module.battle.StageType _stage_type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"stage_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public game.module.battle.StageType stage_type
    {
      get { return _stage_type; }
      set { _stage_type = value; }
    }
    
    private int _current_battle_force;
    /// <summary>
    /// Required plain int: values outside the int range cannot be represented, and negatives take
    /// ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"current_battle_force", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int current_battle_force
    {
      get { return _current_battle_force; }
      set { _current_battle_force = value; }
    }
    /// <summary>
    /// Readonly and never null. Deserializing appends to it, so a reused instance needs Clear first
    /// to avoid duplicates. The list is not packed, so each id gets its own tag; for example, three
    /// ids give three tag-plus-varint pairs.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _selected_hero = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(5, Name=@"selected_hero", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> selected_hero
    {
      get { return _selected_hero; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
