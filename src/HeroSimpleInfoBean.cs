/// <summary>
/// Stores five integers, uuid, template id, level, quality and star, all assigned together by the
/// constructor.
/// </summary>
public class HeroSimpleInfoBean {
	public int uuid{get;set;}
	public int template_id{get;set;}
	public int level{get;set;}
	public int quality{get;set;}
	public int star{get;set;}
	
	public HeroSimpleInfoBean(int p_uuid, int p_template_id, int p_level, int p_quality, int p_star) {
		this.uuid = p_uuid;
		this.template_id = p_template_id;
		this.level = p_level;
		this.quality = p_quality;
		this.star = p_star;
	}
}
