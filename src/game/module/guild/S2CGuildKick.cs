/*
 * Protobuf message with a required player_id (field 1) and an optional guild_name (field 2). The
 * optional string defaults to empty and is left off the wire when it is empty.
 */
using ProtoBuf;
using System;
using System.ComponentModel;
namespace game.module.guild{
    [Serializable, ProtoContract(Name="S2CGuildKick")]
    public class S2CGuildKick : IExtensible
    {
        private int _player_id;
        
        /// <summary>
        /// Initialized to string.Empty to match the DefaultValue below. When field 2 is absent, the
        /// property therefore reads as an empty string rather than null.
        /// </summary>
        private string _guild_name = string.Empty;
        
        private IExtension extensionObject;
        
        public S2CGuildKick()
        {
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
        
        [ProtoMember(1, IsRequired=true, Name="player_id", DataFormat=DataFormat.TwosComplement)]
        public int player_id
        {
            get
            {
                return this._player_id;
            }
            set
            {
                this._player_id = value;
            }
        }
        
        /// <summary>
        /// protobuf-net omits this field when the value equals "", so an empty name and an absent
        /// name are indistinguishable to the receiver.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="guild_name", DataFormat=DataFormat.Default), DefaultValue("")]
        public string guild_name
        {
            get
            {
                return this._guild_name;
            }
            set
            {
                this._guild_name = value;
            }
        }
    }
}
