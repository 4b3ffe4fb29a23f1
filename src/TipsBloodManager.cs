/// <summary>
/// Keeps a pool of blood-bar tips and maps each caller id to one pool slot. Awake stores the static
/// Instance and runs Init, which must fill poolQueue before Dequeue indexes into it. Dequeue reuses
/// an id's slot or assigns the next one round-robin, then activates and shows that tip. Remove only
/// drops the mapping.
/// </summary>
public class TipsBloodManager : TipManagerBase<BattleTipsBlood>
{
	public static TipsBloodManager Instance = null;

	/// <summary>
	/// Last slot handed out; it is incremented before use, so the first new id gets slot 1.
	/// </summary>
	protected int indexer;

	public System.Collections.Generic.Dictionary<int, int> bloodDic = new System.Collections.Generic.Dictionary<int, int>();

	public void Awake()
	{
		TipsBloodManager.Instance = this;
		this.Init();
	}

	public void Init()
	{
		// Skips filling when the list already holds tips, so repeated Init calls add nothing.
		if (this.poolQueue.Count == 0)
		{
			for (int i = 0; i < this.deep; i++)
			{
				UnityEngine.GameObject gameObject = UnityEngine.Object.Instantiate(this.objTips) as UnityEngine.GameObject;
				gameObject.transform.parent = base.transform;
				gameObject.transform.localScale = UnityEngine.Vector3.one;
				BattleTipsBlood component = gameObject.GetComponent<BattleTipsBlood>();
				component.id = i;
				this.poolQueue.Add(component);
			}
			// The template's own component is appended after the deep clones and keeps its
			// existing id.
			BattleTipsBlood component2 = this.objTips.GetComponent<BattleTipsBlood>();
			this.poolQueue.Add(component2);
		}
	}

	public void Dequeue(UnityEngine.Transform _followTran, float height, float _currentValue, float _finalValue, int id, [System.Runtime.InteropServices.Optional, System.Runtime.InteropServices.DefaultParameterValue(AvatarType.PLAYER)] AvatarType avatarType)
	{
		int num = 0;
		if (this.bloodDic.ContainsKey(id))
		{
			int num2 = this.bloodDic[id];
			num = num2;
		}
		else
		{
			this.indexer++;
			// With deep 3, new ids get slots 1, 2, 0, 1, so a fourth live id shares a tip with the
			// first.
			if (this.indexer >= this.deep)
			{
				this.indexer = 0;
			}
			num = this.indexer;
			this.bloodDic.Add(id, num);
		}
		BattleTipsBlood battleTipsBlood = this.poolQueue[num];
		battleTipsBlood.gameObject.SetActive(true);
		battleTipsBlood.id = id;
		battleTipsBlood.OnShow(_followTran, height, _currentValue, _finalValue, avatarType);
	}

	/// <summary>
	/// The tip is not deactivated here, and its slot can still be given to a later id.
	/// </summary>
	public void Remove(int id)
	{
		if (this.bloodDic.ContainsKey(id))
		{
			this.bloodDic.Remove(id);
		}
	}
}
