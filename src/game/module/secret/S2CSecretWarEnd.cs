/*
 * Builds a message from two repeated lists and two optional scalars: SecretRandomAward entries on
 * tag 1, SecretAward entries on tag 2, an is_interrupt integer on tag 3 and a result flag on tag
 * 4. The optional scalars are skipped when they are 0 or false, and empty lists write nothing.
 * Note that is_interrupt and result use tags 5 and 3 in C2SSecretWarEnd, so the numbers differ
 * between the two directions.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.secret
{
  [ProtoContract(Name = @"S2CSecretWarEnd"), Serializable]
  public class S2CSecretWarEnd : IExtensible
  {
    public S2CSecretWarEnd() {}
    /// <summary>
    /// Readonly, filled by Add or by the deserializer appending to this instance. Each element is a
    /// nested message under repeated tag 1.
    /// </summary>
    private readonly List<SecretRandomAward> _randomAward = new List<SecretRandomAward>();
    [ProtoMember(1, Name = @"randomAward", DataFormat = DataFormat.Default)]
    public List<SecretRandomAward> randomAward
    {
      get { return _randomAward; }
    }
  
    private readonly List<SecretAward> _secretAward = new List<SecretAward>();
    [ProtoMember(2, Name = @"secretAward", DataFormat = DataFormat.Default)]
    public List<SecretAward> secretAward
    {
      get { return _secretAward; }
    }
  
    private int _is_interrupt = default(int);
    /// <summary>
    /// Default 0 means a 0 is never serialized, and an absent tag also reads as 0.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name = @"is_interrupt", DataFormat = DataFormat.TwosComplement)]
    [System.ComponentModel.DefaultValue(default(int))]
    public int is_interrupt
    {
      get { return _is_interrupt; }
      set { _is_interrupt = value; }
    }

    private bool _result;
    [ProtoMember(4, IsRequired = false, Name = @"result", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue(default(bool))]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }

    private IExtension extensionObject;
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
