/*
 * Declares a protobuf-net message combining a stage position (chapter_index, stage_index,
 * stage_type), a current_chapter_open flag, a list of IOChapterRecord messages and a list of
 * selected hero ints. S2CMapList carries a list of these.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.battle
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IOMapList")]
  public class IOMapList : global::ProtoBuf.IExtensible
  {
    public IOMapList() {}
    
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
    /// <summary>
    /// Each chapter record is written as its own nested message, in list order, and deserializing
    /// appends to this list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<game.module.battle.IOChapterRecord> _chapter_record = new global::System.Collections.Generic.List<game.module.battle.IOChapterRecord>();
    /// <summary>
    /// Tag 5 is declared before tag 4. Protobuf matches fields by tag number, so source order has
    /// no effect on the bytes, and the tags must not be renumbered to follow it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"chapter_record", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<game.module.battle.IOChapterRecord> chapter_record
    {
      get { return _chapter_record; }
    }
    
    /// <summary>
    /// Required bool at tag 4, written even when false.
    /// </summary>
    private bool _current_chapter_open;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"current_chapter_open", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool current_chapter_open
    {
      get { return _current_chapter_open; }
      set { _current_chapter_open = value; }
    }
    /// <summary>
    /// Same tag-per-element int list shape as C2SStartStageBattle.selected_hero, but at tag 6 here
    /// rather than 5. Readonly and never null; an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _selected_hero = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(6, Name=@"selected_hero", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> selected_hero
    {
      get { return _selected_hero; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
