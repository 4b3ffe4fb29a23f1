/*
 * Protobuf-net message with three optional fields: curr_time and online_time as ints at tags 1 and
 * 2, and award_temp as a string at tag 3. Any field equal to its default is left out of the
 * output.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace game.module.award
{
    [Serializable, ProtoContract(Name = @"S2CListOnlineAward")]
    public class S2CListOnlineAward : IExtensible
    {
        private int _curr_time;
        private int _online_time;
        /// <summary>
        /// Starts as string.Empty to match DefaultValue(""), so an empty value is not written, and
        /// a reader that finds no tag 3 still ends up with an empty string rather than null.
        /// </summary>
        private string _award_temp = string.Empty;
        [DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name = @"curr_time", DataFormat = DataFormat.TwosComplement)]
        public int curr_time
        {
            get { return _curr_time; }
            set { _curr_time = value; }
        }
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name = @"online_time", DataFormat = DataFormat.TwosComplement)]
        public int online_time
        {
            get { return _online_time; }
            set { _online_time = value; }
        }
        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name = @"award_temp", DataFormat = DataFormat.Default)]
        public string award_temp
        {
            get { return _award_temp; }
            set { _award_temp = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
