/// <summary>
/// Pairs a numeric property type code with a float buff value.
/// </summary>
public class AttributeBuffBean {
	
	public int propertyType{get;set;}
	
	public float value{get;set;}
		
	public AttributeBuffBean(int propType, float pVal) {
		this.propertyType = propType;
		this.value = pVal;
	}
}
