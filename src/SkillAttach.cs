using UnityEngine;

/// <summary>
/// Component holding an owner GameObject and a HeroSkillBase, both publicly settable.
/// </summary>
public class SkillAttach : MonoBehaviour
{

	public GameObject owner { get; set; }
	public HeroSkillBase skillInfo { get; set; }

}
