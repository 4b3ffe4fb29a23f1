namespace game.module.activity {
	/// <summary>
	/// Kind of an activity's time span, as IOActivityItem.type carries it: a permanent activity has
	/// no start or end time.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"TYPE")]
	public enum TYPE
	{
			
		[global::ProtoBuf.ProtoEnum(Name=@"PERMANENT")]
		PERMANENT = 1,
			
		[global::ProtoBuf.ProtoEnum(Name=@"LIMITED")]
		LIMITED = 2
	}
	
}
