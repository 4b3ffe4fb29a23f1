/*
 * Sends a list of server entries from server to client; each entry holds an id, an address, a
 * name, a port and a status. The outer message writes every entry under tag 1 as its own
 * length-delimited sub-message, and all five of the entry's fields are required.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace game.module.user
{
    [Serializable, ProtoContract(Name = @"S2CServerList")]
    public class S2CServerList : IExtensible
    {
        /// <summary>
        /// Readonly with no setter, so protobuf-net fills this same list while decoding and callers
        /// add entries rather than assign a new list. There is no IsRequired because a repeated
        /// field with zero entries writes nothing, while three servers write three tag-1 entries.
        /// </summary>
        private readonly List<ServerInfoBean> _server_info = new List<ServerInfoBean>();
        [ProtoMember(1, Name = @"server_info", DataFormat = DataFormat.Default)]
        public List<ServerInfoBean> server_info
        {
            get { return _server_info; }
        }

        /// <summary>
        /// A nested contract for one entry; its tags 1 to 5 are numbered within the entry and are
        /// separate from the outer message's tag 1.
        /// </summary>
        [Serializable, ProtoContract(Name = @"ServerInfoBean")]
        public class ServerInfoBean : IExtensible
        {
            private int _id;
            /// <summary>
            /// Both strings start empty instead of null, so an entry built without setting them
            /// still has values to write for its required fields.
            /// </summary>
            private string _ip_addr = string.Empty;
            private string _name = string.Empty;
            private int _port;
            private int _status;
            [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
            public int id
            {
                get { return _id; }
                set { _id = value; }
            }
            [ProtoMember(2, IsRequired = true, Name = @"ip_addr", DataFormat = DataFormat.Default)]
            public string ip_addr
            {
                get { return _ip_addr; }
                set { _ip_addr = value; }
            }
            [ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
            public string name
            {
                get { return _name; }
                set { _name = value; }
            }
            /// <summary>
            /// port and status are plain varints; a port such as 8080 takes two bytes.
            /// </summary>
            [ProtoMember(4, IsRequired = true, Name = @"port", DataFormat = DataFormat.TwosComplement)]
            public int port
            {
                get { return _port; }
                set { _port = value; }
            }
            [ProtoMember(5, IsRequired = true, Name = @"status", DataFormat = DataFormat.TwosComplement)]
            public int status
            {
                get { return _status; }
                set { _status = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
