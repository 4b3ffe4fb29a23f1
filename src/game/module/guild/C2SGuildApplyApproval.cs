/*
 * Protobuf message carrying an applicant id, an applicant name and an approval code at tags 1 to
 * 3, all required.
 */
using System;
using ProtoBuf;

namespace game.module.guild
{
    [Serializable, ProtoContract(Name = @"C2SGuildApplyApproval")]
    public class C2SGuildApplyApproval : IExtensible
    {
        private int _apply_id;
        /// <summary>
        /// Starts as null, unlike the string fields of GuildList and GuildInfo, which start empty,
        /// so a new instance has no name until apply_name is set.
        /// </summary>
        private string _apply_name;
        private int _approval;
        [ProtoMember(1, IsRequired = true, Name = @"apply_id", DataFormat = DataFormat.TwosComplement)]
        public int apply_id
        {
            get { return _apply_id; }
            set { _apply_id = value; }
        }
        [ProtoMember(2, IsRequired = true, Name = @"apply_name", DataFormat = DataFormat.Default)]
        public string apply_name
        {
            get { return _apply_name; }
            set { _apply_name = value; }
        }
        /// <summary>
        /// An int rather than a bool, so any value survives the varint round trip, and 0 is still
        /// written because the field is required.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"approval", DataFormat = DataFormat.TwosComplement)]
        public int approval
        {
            get { return _approval; }
            set { _approval = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
