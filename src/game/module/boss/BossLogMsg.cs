/*
 * A protobuf-net contract nested in the list of S2CListBossLog. It combines three required scalars
 * with two repeated fields: one of PointMsg messages and one of plain int ids. The lists have no
 * setters and are filled by appending during decode.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.boss
{
  /// <summary>
  /// One boss room (密室) in S2CListBossLog: whether it is open today, the challenges used, its
  /// stages' progress and the heroes last sent in.
  /// </summary>
  [ProtoContract(Name = @"BossLogMsg"), Serializable]
  public class BossLogMsg : IExtensible
  {
    /// <summary>
    /// A public parameterless constructor that protobuf-net can use to create an instance before
    /// filling its fields during decode.
    /// </summary>
    public BossLogMsg() {}

    private int _boss_id;
    [ProtoMember(1, IsRequired = true, Name = @"boss_id", DataFormat = DataFormat.TwosComplement)]
    public int boss_id
    {
      get { return _boss_id; }
      set { _boss_id = value; }
    }

    private bool _is_open;
    /// <summary>
    /// Required, so a closed room (false) is still written explicitly.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"is_open", DataFormat = DataFormat.Default)]
    public bool is_open
    {
      get { return _is_open; }
      set { _is_open = value; }
    }

    private int _channel_cnt;
    /// <summary>
    /// Required int written even at 0; a negative value would take ten bytes as a varint.
    /// </summary>
    [ProtoMember(3, IsRequired = true, Name = @"channel_cnt", DataFormat = DataFormat.TwosComplement)]
    public int channel_cnt
    {
      get { return _channel_cnt; }
      set { _channel_cnt = value; }
    }

    /// <summary>
    /// Each PointMsg is encoded as its own length-prefixed nested message under tag 4; an empty
    /// list writes nothing.
    /// </summary>
    private readonly List<PointMsg> _pointMsg = new List<PointMsg>();
    [ProtoMember(4, Name = @"pointMsg", DataFormat = DataFormat.Default)]
    public List<PointMsg> pointMsg
    {
      get { return _pointMsg; }
    }

    /// <summary>
    /// Unpacked varints, one tag-5 key per id.
    /// </summary>
    private readonly List<int> _sel_heros = new List<int>();
    [ProtoMember(5, Name = @"sel_heros", DataFormat = DataFormat.TwosComplement)]
    public List<int> sel_heros
    {
      get { return _sel_heros; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
