/*
 * Holds four fixed string identifiers as static read-only fields, shared across the program.
 */
using UnityEngine;

public class ApplicationID 
{
	public static readonly string LOGIN = "Login";
    public static readonly string LOGO = "LOGO";
    public static readonly string LOBBY = "Lobby";
    public static readonly string STAGE = "Stage";
}
