/// <summary>
/// Instance (stage) types, the first digit of a stage id. Instance_Type_Max is the factor by which
/// OperationalActivityCore encodes a part type and an instance type in one award level:
/// partType * Instance_Type_Max + instance type.
/// </summary>
public enum INSTANCE_TYPE
{
	Instance_Type_Normal = 1,
	Instance_Type_Elite = 2,
	Instance_Type_Group = 3,
	Instance_Type_Max = 10
}
