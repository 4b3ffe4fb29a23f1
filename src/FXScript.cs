/*
 * Declares no members, so it behaves exactly like FXBase but is a distinct component type.
 */
using UnityEngine;

public class FXScript : FXBase
{

}
