/*
 * Declares a protobuf-net message whose only field is a repeated list of IOMapList messages at tag
 * 1. Data nests four levels deep: S2CMapList, IOMapList, IOChapterRecord, then IOStageRecord.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::ProtoBuf;
namespace game.module.battle
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CMapList")]
  public class S2CMapList : global::ProtoBuf.IExtensible
  {
    public S2CMapList() {}
    /// <summary>
    /// Readonly and never null; deserializing appends each entry in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<game.module.battle.IOMapList> _maps = new global::System.Collections.Generic.List<game.module.battle.IOMapList>();
    [global::ProtoBuf.ProtoMember(1, Name=@"maps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<game.module.battle.IOMapList> maps
    {
      get { return _maps; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
