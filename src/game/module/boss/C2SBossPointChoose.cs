/*
 * A protobuf-net message from client to server with three required ints (boss id, point id and
 * sweepCnt) and a repeated int list of selected heroes. The response type, S2CBossPointChoose,
 * carries the same three ints under tags 1, 2 and 4.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.boss
{
    [Serializable, ProtoContract(Name = @"C2SBossPointChoose")]
    public class C2SBossPointChoose : IExtensible
    {
        private int _boss_id;
        private int _point_id;
        private int _sweepCnt;
        private readonly List<int> _sel_heros = new List<int>();
        /// <summary>
        /// Callers set boss_id and point_id; because both are required, 0 is still sent rather than
        /// dropped.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"boss_id", DataFormat = DataFormat.TwosComplement)]
        public int boss_id
        {
            get { return _boss_id; }
            set { _boss_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"point_id", DataFormat = DataFormat.TwosComplement)]
        public int point_id
        {
            get { return _point_id; }
            set { _point_id = value; }
        }
        /// <summary>
        /// Required, so a sweepCnt of 0 is encoded explicitly; the shown code places no limit on
        /// the value.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"sweepCnt", DataFormat = DataFormat.TwosComplement)]
        public int sweepCnt
        {
            get { return _sweepCnt; }
            set { _sweepCnt = value; }
        }
        /// <summary>
        /// Get-only list, so heroes are added to it rather than assigned; each id becomes its own
        /// tag-4 varint.
        /// </summary>
        [ProtoMember(4, Name = @"sel_heros", DataFormat = DataFormat.TwosComplement)]
        public List<int> sel_heros
        {
            get { return _sel_heros; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
