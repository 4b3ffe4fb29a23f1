/*
 * Value pair of an integer attribute id and its float attribute value.
 */
using System.Xml.Serialization;


public struct AttributeInfo
{
	public int		id;
	public float	attributeValue;
}
