	/// <summary>
	/// FLAT is 0 and the default.
	/// </summary>
	public enum BULLET_MOVE_TYPE
	{
		FLAT,	//平面追击
		TARGET	//目地追击
	}
