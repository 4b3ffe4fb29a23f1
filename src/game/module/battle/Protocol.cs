/*
 * Defines protobuf-net message contracts for battle stages and a tower mode, plus nested records
 * for hero state, tower enemies and their lineups. Each class is a plain property bag, and
 * protobuf-net maps its properties to wire fields through the ProtoMember tags. The tag numbers,
 * not the property names or their order, decide whether two peers can read each other's bytes. The
 * classes nest: the tower replies carry IOTowerEnemy, which holds IOLineupRobot and IOLineupHero
 * lists, and C2SEndBattleTower embeds a BeanAttack1 and a list of C2SC. Every class implements
 * IExtensible, so fields this build does not declare are kept in an extension object instead of
 * being dropped.
 */
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
using System;
namespace game.module.battle {
	/// <summary>
	/// Carries one required integer under tag 1. With TwosComplement it is written as a plain
	/// varint, so small non-negative counts take one or two bytes, while any negative value takes
	/// ten.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CResetStage")]
  public class S2CResetStage : global::ProtoBuf.IExtensible
  {
    public S2CResetStage() {}
    
    private int _reset_count;
    /// <summary>
    /// IsRequired = true makes protobuf-net write the field even when its value is 0, so the
    /// receiver always gets an explicit count and never relies on a default.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"reset_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reset_count
    {
      get { return _reset_count; }
      set { _reset_count = value; }
    }
    /// <summary>
    /// Holds wire fields that arrive without a matching ProtoMember. It stays null until
    /// protobuf-net asks for it with createIfMissing set, so a message with no unknown fields
    /// allocates nothing here.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is an explicit interface implementation, so normal callers do not see it.
    /// Extensible.GetExtensionObject creates the buffer through the ref the first time it is needed
    /// and returns the same one on later calls; on write, protobuf-net emits the stored unknown
    /// fields again.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Pairs a chapter index with a stage type. Both fields are required, so both are written even
	/// when they are zero or the enum's zero member.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SStageLimitReward")]
  public class C2SStageLimitReward : global::ProtoBuf.IExtensible
  {
    public C2SStageLimitReward() {}
    
    private int _chapter_index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chapter_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int chapter_index
    {
      get { return _chapter_index; }
      set { _chapter_index = value; }
    }
    /// <summary>
    /// The enum is written under tag 2 as the varint of its underlying integer value. Changing the
    /// numeric values of its members changes what goes on the wire, even if the member names stay
    /// the same.
    /// </summary>
    private StageType _stage_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"stage_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public StageType stage_type
    {
      get { return _stage_type; }
      set { _stage_type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Declares no fields, so an instance serializes to zero bytes unless its extension object
	/// holds unknown fields. Receiving it is the only information it gives.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CStageLimitReward")]
  public class S2CStageLimitReward : global::ProtoBuf.IExtensible
  {
    public S2CStageLimitReward() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Holds four required integers under tags 1 to 4. All four are always written, so even an
	/// all-zero instance costs four tag-value pairs of two bytes each.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SC")]
  public class C2SC : global::ProtoBuf.IExtensible
  {
    public C2SC() {}
    
    /// <summary>
    /// Tags 1 to 4 follow the property order here. Reordering the properties is harmless, but
    /// renumbering a tag breaks compatibility with peers that use the old number.
    /// </summary>
    private int _a;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"a", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int a
    {
      get { return _a; }
      set { _a = value; }
    }
    private int _b;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"b", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int b
    {
      get { return _b; }
      set { _b = value; }
    }
    private int _c;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"c", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int c
    {
      get { return _c; }
      set { _c = value; }
    }
    private int _d;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"d", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int d
    {
      get { return _d; }
      set { _d = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Groups a long id, a bool and seven floats, all required. Each float with FixedSize is four
	/// bytes plus a one-byte tag, whatever its magnitude, so the seven float fields always cost 35
	/// bytes together.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BeanAttack1")]
  public class BeanAttack1 : global::ProtoBuf.IExtensible
  {
    public BeanAttack1() {}
    
    private long _rand_battle_id;
    /// <summary>
    /// A long under TwosComplement is a varint of up to ten bytes. A negative id always uses the
    /// full ten, while a small positive one might use one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rand_battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long rand_battle_id
    {
      get { return _rand_battle_id; }
      set { _rand_battle_id = value; }
    }
    private float _added_damage;
    /// <summary>
    /// Protobuf floats are always fixed32 on the wire, so FixedSize only states that encoding
    /// outright. Precision is that of a C# float, and no rounding happens in transit.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"added_damage", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float added_damage
    {
      get { return _added_damage; }
      set { _added_damage = value; }
    }
    private bool _is_physical;
    /// <summary>
    /// A bool with the Default format is a one-byte varint, 0 or 1. Because the field is required,
    /// false is written too.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"is_physical", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_physical
    {
      get { return _is_physical; }
      set { _is_physical = value; }
    }
    private float _attacker_attack;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"attacker_attack", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float attacker_attack
    {
      get { return _attacker_attack; }
      set { _attacker_attack = value; }
    }
    private float _attackee_armor;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"attackee_armor", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float attackee_armor
    {
      get { return _attackee_armor; }
      set { _attackee_armor = value; }
    }
    private float _armor_through;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"armor_through", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float armor_through
    {
      get { return _armor_through; }
      set { _armor_through = value; }
    }
    private float _attacker_magic;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"attacker_magic", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float attacker_magic
    {
      get { return _attacker_magic; }
      set { _attacker_magic = value; }
    }
    private float _attackee_magic_defence;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"attackee_magic_defence", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float attackee_magic_defence
    {
      get { return _attackee_magic_defence; }
      set { _attackee_magic_defence = value; }
    }
    private float _end_value;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"end_value", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float end_value
    {
      get { return _end_value; }
      set { _end_value = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Declares no fields and serializes to zero bytes unless unknown fields are stored. The
	/// message type alone is what a handler sees.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SOpenTower")]
  public class C2SOpenTower : global::ProtoBuf.IExtensible
  {
    public C2SOpenTower() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Mixes three required scalars, two optional nested enemies and three repeated lists. Readers
	/// can rely on floor, reset_count and is_get_box always being present, but they must null-check
	/// the enemy fields and may get empty lists.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2COpenTower")]
  public class S2COpenTower : global::ProtoBuf.IExtensible
  {
    public S2COpenTower() {}
    
    private int _floor;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"floor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int floor
    {
      get { return _floor; }
      set { _floor = value; }
    }
    private int _reset_count;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"reset_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reset_count
    {
      get { return _reset_count; }
      set { _reset_count = value; }
    }
    private bool _is_get_box;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"is_get_box", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_get_box
    {
      get { return _is_get_box; }
      set { _is_get_box = value; }
    }
    /// <summary>
    /// Optional with a null default. protobuf-net writes nothing while the field is null, and when
    /// tag 4 is absent on read the field keeps its null initializer.
    /// </summary>
    private IOTowerEnemy _enemy_info = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"enemy_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public IOTowerEnemy enemy_info
    {
      get { return _enemy_info; }
      set { _enemy_info = value; }
    }
    /// <summary>
    /// Uses the same optional rule as enemy_info under tag 5, so either, both or neither of the two
    /// enemies may be null after a read.
    /// </summary>
    private IOTowerEnemy _next_enemy_info = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"next_enemy_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public IOTowerEnemy next_enemy_info
    {
      get { return _next_enemy_info; }
      set { _next_enemy_info = value; }
    }
    /// <summary>
    /// A read-only list exposed with only a getter. protobuf-net fills the existing list by
    /// appending to it, so callers add items instead of assigning a list. Deserializing into a
    /// reused instance adds to entries already there.
    /// </summary>
    private readonly List<IOTowerEnemy> _record_enemy = new List<IOTowerEnemy>();
    [global::ProtoBuf.ProtoMember(6, Name=@"record_enemy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<IOTowerEnemy> record_enemy
    {
      get { return _record_enemy; }
    }
    
    /// <summary>
    /// Repeated IOHeroCost sub-messages, each written with its own tag 7 and length prefix. An
    /// empty list writes nothing and reads back empty, never null.
    /// </summary>
    private readonly List<IOHeroCost> _hero_cost = new List<IOHeroCost>();
    [global::ProtoBuf.ProtoMember(7, Name=@"hero_cost", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<IOHeroCost> hero_cost
    {
      get { return _hero_cost; }
    }
    
    /// <summary>
    /// The integers are repeated without IsPacked, so each element carries its own tag. A list of 5
    /// heroes costs five tag bytes plus five varints.
    /// </summary>
    private readonly List<int> _selected_hero = new List<int>();
    [global::ProtoBuf.ProtoMember(8, Name=@"selected_hero", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> selected_hero
    {
      get { return _selected_hero; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Sends a repeated hero list with a required integer. The list may be empty on the wire, but
	/// battle_force is always written, even as 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SStartBattleTower")]
  public class C2SStartBattleTower : global::ProtoBuf.IExtensible
  {
    public C2SStartBattleTower() {}
    
    /// <summary>
    /// Uses the same append-on-read, getter-only list rule as the other repeated fields. Here it
    /// sits at tag 1 rather than the tag 8 it has in S2COpenTower, so the tag numbers are local to
    /// each message.
    /// </summary>
    private readonly List<int> _selected_hero = new List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"selected_hero", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> selected_hero
    {
      get { return _selected_hero; }
    }
    
    private int _battle_force;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"battle_force", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battle_force
    {
      get { return _battle_force; }
      set { _battle_force = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Returns a list of item records from the question module's contracts, along with a required
	/// long under tag 2.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CStartBattleTower")]
  public class S2CStartBattleTower : global::ProtoBuf.IExtensible
  {
    public S2CStartBattleTower() {}
    
    /// <summary>
    /// Each entry is a length-delimited sub-message that uses ProtoItemInfoRaw's own tags. An empty
    /// list is omitted on the wire and reads back empty.
    /// </summary>
    private readonly List<game.module.question.ProtoItemInfoRaw> _reward_item = new List<game.module.question.ProtoItemInfoRaw>();
    [global::ProtoBuf.ProtoMember(1, Name=@"reward_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<game.module.question.ProtoItemInfoRaw> reward_item
    {
      get { return _reward_item; }
    }
    
    private long _t;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"t", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long t
    {
      get { return _t; }
      set { _t = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Sends a required win flag, two lists of hero state, an optional integer, an embedded
	/// BeanAttack1 and a list of C2SC records.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SEndBattleTower")]
  public class C2SEndBattleTower : global::ProtoBuf.IExtensible
  {
    public C2SEndBattleTower() {}
    
    private bool _is_win;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"is_win", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_win
    {
      get { return _is_win; }
      set { _is_win = value; }
    }
    /// <summary>
    /// Both this list and enemy_cost use IOHeroCost. Only their tags, 2 and 3, tell them apart on
    /// the wire, so swapping the tags would swap the two sides on read.
    /// </summary>
    private readonly List<IOHeroCost> _hero_cost = new List<IOHeroCost>();
    [global::ProtoBuf.ProtoMember(2, Name=@"hero_cost", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<IOHeroCost> hero_cost
    {
      get { return _hero_cost; }
    }
    
    private readonly List<IOHeroCost> _enemy_cost = new List<IOHeroCost>();
    [global::ProtoBuf.ProtoMember(3, Name=@"enemy_cost", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<IOHeroCost> enemy_cost
    {
      get { return _enemy_cost; }
    }
    
    /// <summary>
    /// An optional int whose DefaultValue is 0. protobuf-net skips writing it when it equals 0, so
    /// on read a sent 0 and a missing field both give 0.
    /// </summary>
    private int _is_interrupt = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"is_interrupt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int is_interrupt
    {
      get { return _is_interrupt; }
      set { _is_interrupt = value; }
    }
    /// <summary>
    /// Embedded under tag 5 as a length-delimited sub-message using the BeanAttack1 contract above.
    /// The field starts null.
    /// </summary>
    private BeanAttack1 _bean_attack = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"bean_attack", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public BeanAttack1 bean_attack
    {
      get { return _bean_attack; }
      set { _bean_attack = value; }
    }
    /// <summary>
    /// Each C2SC is written as its own tag 6 sub-message, and the entries are appended in wire
    /// order on read, so the list order matches the order they were sent in.
    /// </summary>
    private readonly List<C2SC> _c2sc = new List<C2SC>();
    [global::ProtoBuf.ProtoMember(6, Name=@"c2sc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<C2SC> c2sc
    {
      get { return _c2sc; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Carries the same kinds of fields as C2SEndBattleTower but adds next_floor, reward_item and
	/// hasBoxAward and omits bean_attack and c2sc. The tags shift between the two classes, with
	/// is_interrupt at 4 there and 5 here, so the two classes are not interchangeable on the wire.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CEndBattleTower")]
  public class S2CEndBattleTower : global::ProtoBuf.IExtensible
  {
    public S2CEndBattleTower() {}
    
    private bool _is_win;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"is_win", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool is_win
    {
      get { return _is_win; }
      set { _is_win = value; }
    }
    /// <summary>
    /// A required int under tag 2, always written, including when it is 0.
    /// </summary>
    private int _next_floor;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"next_floor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int next_floor
    {
      get { return _next_floor; }
      set { _next_floor = value; }
    }
    private readonly List<IOHeroCost> _hero_cost = new List<IOHeroCost>();
    [global::ProtoBuf.ProtoMember(3, Name=@"hero_cost", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<IOHeroCost> hero_cost
    {
      get { return _hero_cost; }
    }
    
    private readonly List<IOHeroCost> _enemy_cost = new List<IOHeroCost>();
    [global::ProtoBuf.ProtoMember(4, Name=@"enemy_cost", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<IOHeroCost> enemy_cost
    {
      get { return _enemy_cost; }
    }
    
    /// <summary>
    /// Follows the same omit-when-zero rule as the request's is_interrupt, but uses tag 5.
    /// </summary>
    private int _is_interrupt = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"is_interrupt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int is_interrupt
    {
      get { return _is_interrupt; }
      set { _is_interrupt = value; }
    }
    private readonly List<game.module.question.ProtoItemInfoRaw> _reward_item = new List<game.module.question.ProtoItemInfoRaw>();
    [global::ProtoBuf.ProtoMember(6, Name=@"reward_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<game.module.question.ProtoItemInfoRaw> reward_item
    {
      get { return _reward_item; }
    }
    
    /// <summary>
    /// A required bool under tag 7. Its contract name is camel case, unlike the other fields, so
    /// any peer schema must match the spelling "hasBoxAward" exactly where names are compared.
    /// </summary>
    private bool _hasBoxAward;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"hasBoxAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool hasBoxAward
    {
      get { return _hasBoxAward; }
      set { _hasBoxAward = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Declares no fields and serializes to zero bytes unless unknown fields are stored.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SResetTower")]
  public class C2SResetTower : global::ProtoBuf.IExtensible
  {
    public C2SResetTower() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Returns two nested enemies that, unlike in S2COpenTower and S2COpenTowerBox, are both marked
	/// required. They have no null initializer or DefaultValue.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CResetTower")]
  public class S2CResetTower : global::ProtoBuf.IExtensible
  {
    public S2CResetTower() {}
    
    /// <summary>
    /// Written as a length-delimited IOTowerEnemy sub-message under tag 1. On read, if tag 1 is
    /// absent, the field keeps the default for a reference type, which is null.
    /// </summary>
    private IOTowerEnemy _enemy_info;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"enemy_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public IOTowerEnemy enemy_info
    {
      get { return _enemy_info; }
      set { _enemy_info = value; }
    }
    private IOTowerEnemy _next_enemy_info;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"next_enemy_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public IOTowerEnemy next_enemy_info
    {
      get { return _next_enemy_info; }
      set { _next_enemy_info = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Declares no fields and serializes to zero bytes unless unknown fields are stored.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SOpenTowerBox")]
  public class C2SOpenTowerBox : global::ProtoBuf.IExtensible
  {
    public C2SOpenTowerBox() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Returns two optional nested enemies and a reward list. Readers must null-check both enemies,
	/// because a null field is not written and an absent tag leaves the initializer's null.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2COpenTowerBox")]
  public class S2COpenTowerBox : global::ProtoBuf.IExtensible
  {
    public S2COpenTowerBox() {}
    
    private IOTowerEnemy _enemy_info = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"enemy_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public IOTowerEnemy enemy_info
    {
      get { return _enemy_info; }
      set { _enemy_info = value; }
    }
    private IOTowerEnemy _next_enemy_info = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"next_enemy_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [DefaultValue(null)]
    public IOTowerEnemy next_enemy_info
    {
      get { return _next_enemy_info; }
      set { _next_enemy_info = value; }
    }
    /// <summary>
    /// Uses the same item record type and append-on-read list rule as the other reward lists, but
    /// under tag 3 here.
    /// </summary>
    private readonly List<game.module.question.ProtoItemInfoRaw> _reward_item = new List<game.module.question.ProtoItemInfoRaw>();
    [global::ProtoBuf.ProtoMember(3, Name=@"reward_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<game.module.question.ProtoItemInfoRaw> reward_item
    {
      get { return _reward_item; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Records one hero's remaining hit points and energy by template id. The tower messages use it
	/// for both the hero_cost and enemy_cost lists.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IOHeroCost")]
  public class IOHeroCost : global::ProtoBuf.IExtensible
  {
    public IOHeroCost() {}
    
    private int _hero_tpl_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hero_tpl_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hero_tpl_id
    {
      get { return _hero_tpl_id; }
      set { _hero_tpl_id = value; }
    }
    /// <summary>
    /// Required, so 0 is written explicitly. A hero at 0 hit points is sent as a value, not left
    /// out.
    /// </summary>
    private int _left_hp;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"left_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int left_hp
    {
      get { return _left_hp; }
      set { _left_hp = value; }
    }
    /// <summary>
    /// Uses TwosComplement like the other ints, so a negative energy value would take ten bytes on
    /// the wire.
    /// </summary>
    private int _left_energy;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"left_energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int left_energy
    {
      get { return _left_energy; }
      set { _left_energy = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Describes one tower opponent with a required enum type, a name and a level, plus two lineup
	/// lists. The contract lets both lists be filled or both be empty; nothing here makes them
	/// exclusive.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IOTowerEnemy")]
  public class IOTowerEnemy : global::ProtoBuf.IExtensible
  {
    public IOTowerEnemy() {}
    
    /// <summary>
    /// The enum is written as the varint of its integer value under tag 1 and is always present,
    /// because the field is required.
    /// </summary>
    private ENEMY_TYPE _enemy_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"enemy_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ENEMY_TYPE enemy_type
    {
      get { return _enemy_type; }
      set { _enemy_type = value; }
    }
    /// <summary>
    /// The string is written as length-prefixed UTF-8 bytes under tag 2.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// Each IOLineupRobot is its own tag 4 sub-message and is appended on read, so the list order
    /// follows the wire order.
    /// </summary>
    private readonly List<IOLineupRobot> _robot_lineup = new List<IOLineupRobot>();
    [global::ProtoBuf.ProtoMember(4, Name=@"robot_lineup", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<IOLineupRobot> robot_lineup
    {
      get { return _robot_lineup; }
    }
    
    /// <summary>
    /// IOLineupHero entries go under tag 5 and follow the same append and order rules as
    /// robot_lineup.
    /// </summary>
    private readonly List<IOLineupHero> _player_lineup = new List<IOLineupHero>();
    [global::ProtoBuf.ProtoMember(5, Name=@"player_lineup", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<IOLineupHero> player_lineup
    {
      get { return _player_lineup; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Names a monster by a required id, with optional hit points and energy that default to 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IOLineupRobot")]
  public class IOLineupRobot : global::ProtoBuf.IExtensible
  {
    public IOLineupRobot() {}
    
    private int _monster_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"monster_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int monster_id
    {
      get { return _monster_id; }
      set { _monster_id = value; }
    }
    /// <summary>
    /// Optional with DefaultValue 0, so a robot whose left_hp is 0 is not written at all. The
    /// receiver reads 0 either way, so "fully dead" and "not sent" look the same.
    /// </summary>
    private int _left_hp = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"left_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int left_hp
    {
      get { return _left_hp; }
      set { _left_hp = value; }
    }
    /// <summary>
    /// Uses the same omit-when-zero rule as left_hp, under tag 3.
    /// </summary>
    private int _left_energy = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"left_energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int left_energy
    {
      get { return _left_energy; }
      set { _left_energy = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

namespace game.module.battle {
	/// <summary>
	/// Describes a player hero's build: four required integers, per-skill levels, optional hit
	/// points and energy, equipment records and rune ids.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"IOLineupHero")]
  public class IOLineupHero : global::ProtoBuf.IExtensible
  {
    public IOLineupHero() {}
    
    private int _hero_tpl_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hero_tpl_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hero_tpl_id
    {
      get { return _hero_tpl_id; }
      set { _hero_tpl_id = value; }
    }
    private int _hero_level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hero_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hero_level
    {
      get { return _hero_level; }
      set { _hero_level = value; }
    }
    private int _star_count;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"star_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int star_count
    {
      get { return _star_count; }
      set { _star_count = value; }
    }
    /// <summary>
    /// A required int under tag 4, written even when 0, like the other three build integers before
    /// it.
    /// </summary>
    private int _advance_grade;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"advance_grade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int advance_grade
    {
      get { return _advance_grade; }
      set { _advance_grade = value; }
    }
    /// <summary>
    /// An unpacked repeated int list under tag 5. Its entries keep the order they were written in,
    /// so the index of each level is preserved across the wire.
    /// </summary>
    private readonly List<int> _skill_level = new List<int>();
    [global::ProtoBuf.ProtoMember(5, Name=@"skill_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> skill_level
    {
      get { return _skill_level; }
    }
    
    /// <summary>
    /// Optional with DefaultValue 0, unlike the required left_hp in IOHeroCost. Here a 0 is left
    /// off the wire and read back as 0.
    /// </summary>
    private int _left_hp = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"left_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int left_hp
    {
      get { return _left_hp; }
      set { _left_hp = value; }
    }
    /// <summary>
    /// Follows the same omit-when-zero rule as left_hp above, under tag 7.
    /// </summary>
    private int _left_energy = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"left_energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [DefaultValue(default(int))]
    public int left_energy
    {
      get { return _left_energy; }
      set { _left_energy = value; }
    }
    /// <summary>
    /// Each entry is a HeroEquipSimpleInfo sub-message from the question module, written with its
    /// own tag 8. An empty list is omitted.
    /// </summary>
    private readonly List<game.module.question.HeroEquipSimpleInfo> _equip_info = new List<game.module.question.HeroEquipSimpleInfo>();
    [global::ProtoBuf.ProtoMember(8, Name=@"equip_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<game.module.question.HeroEquipSimpleInfo> equip_info
    {
      get { return _equip_info; }
    }
    
    /// <summary>
    /// An unpacked repeated int list under tag 9, one tag per rune id. An empty list reads back
    /// empty, never null.
    /// </summary>
    private readonly List<int> _rune_info = new List<int>();
    [global::ProtoBuf.ProtoMember(9, Name=@"rune_info", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> rune_info
    {
      get { return _rune_info; }
    }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
	
}
