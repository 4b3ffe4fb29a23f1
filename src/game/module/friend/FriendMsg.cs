/*
 * Protobuf record of eleven required fields tagged 1 to 11. It is the element type of the
 * Friend_msg lists in S2CFriendApplyList, S2CFriendBlacklist and S2CFriendList, and the
 * player_info of S2CSearchPlayer. Because every member is required, a serialized FriendMsg always
 * carries all eleven values, including zeros, false and an empty name.
 */
using System;
using ProtoBuf;

namespace game.module.friend
{
  /// <summary>
  /// One player in the friend lists (friends, applications, blacklist, search): who, how to show them,
  /// how long since they were on (seconds), and the stamina gifts between them and the player.
  /// </summary>
  [ProtoContract(Name = @"FriendMsg"), Serializable]
  public class FriendMsg : IExtensible
  {
    /// <summary>
    /// Parameterless constructor that protobuf-net can use to build an instance before it fills the
    /// fields from the stream.
    /// </summary>
    public FriendMsg() {}

    private int _player_id;
    /// <summary>
    /// TwosComplement writes a plain varint, so a negative id would cost ten bytes on the wire.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = DataFormat.TwosComplement)]
    public int player_id
    {
      get { return _player_id; }
      set { _player_id = value; }
    }

    /// <summary>
    /// Starts as the empty string rather than null, so a FriendMsg that is built in code and never
    /// given a name still serializes with an empty name field.
    /// </summary>
    private string _name = "";
    [ProtoMember(2, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    private int _icon;
    [ProtoMember(3, IsRequired = true, Name = @"icon", DataFormat = DataFormat.TwosComplement)]
    public int icon
    {
      get { return _icon; }
      set { _icon = value; }
    }

    private int _head_frame;
    [ProtoMember(4, IsRequired = true, Name = @"head_frame", DataFormat = DataFormat.TwosComplement)]
    public int head_frame
    {
      get { return _head_frame; }
      set { _head_frame = value; }
    }

    private int _level;
    [ProtoMember(5, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }

    private int _vip_level;
    [ProtoMember(6, IsRequired = true, Name = @"vip_level", DataFormat = DataFormat.TwosComplement)]
    public int vip_level
    {
      get { return _vip_level; }
      set { _vip_level = value; }
    }

    private int _last_login_time;
    [ProtoMember(7, IsRequired = true, Name = @"last_login_time", DataFormat = DataFormat.TwosComplement)]
    public int last_login_time
    {
      get { return _last_login_time; }
      set { _last_login_time = value; }
    }

    private bool _is_online;
    [ProtoMember(8, IsRequired = true, Name = @"is_online", DataFormat = DataFormat.Default)]
    public bool is_online
    {
      get { return _is_online; }
      set { _is_online = value; }
    }

    private bool _can_craft;
    [ProtoMember(9, IsRequired = true, Name = @"can_craft", DataFormat = DataFormat.Default)]
    public bool can_craft
    {
      get { return _can_craft; }
      set { _can_craft = value; }
    }

    private bool _gift_strength;
    [ProtoMember(10, IsRequired = true, Name = @"gift_strength", DataFormat = DataFormat.Default)]
    public bool gift_strength
    {
      get { return _gift_strength; }
      set { _gift_strength = value; }
    }

    private int _has_strength;
    [ProtoMember(11, IsRequired = true, Name = @"has_strength", DataFormat = DataFormat.TwosComplement)]
    public int has_strength
    {
      get { return _has_strength; }
      set { _has_strength = value; }
    }

    /// <summary>
    /// Holds fields whose tags this class does not declare, so extra data from a peer passes
    /// unchanged through a read followed by a write.
    /// </summary>
    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
