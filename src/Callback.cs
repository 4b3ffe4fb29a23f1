/// <summary>
/// Callback
/// </summary>
public delegate void Callback();

/// <summary>
/// Callback
/// </summary>
/// <typeparam name="T">param1</typeparam>
/// <param name="arg1">param1</param>
public delegate void Callback<T>(T arg1);

/// <summary>
/// Callback
/// </summary>
/// <typeparam name="T">param1</typeparam>
/// <typeparam name="U">param2</typeparam>
/// <param name="arg1">param1</param>
/// <param name="arg2">param2</param>
public delegate void Callback<T, U>(T arg1, U arg2);

/// <summary>
/// Callback
/// </summary>
/// <typeparam name="T">param1</typeparam>
/// <typeparam name="U">param2</typeparam>
/// <typeparam name="V">param3</typeparam>
/// <param name="arg1">param1</param>
/// <param name="arg2">param2</param>
/// <param name="arg3">param3</param>
public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
