/*
 * Makes a clickable 3D orb that sends its turntableType on the "BallClicked" channel, which
 * TimeTurntableScene listens to. While a 3D guide is active, only the orb whose BtnGuide3D id is
 * the current guide step gets through; that click is then reported to the guide and ends it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TurntableBtn : CButtonBase {
	public TurntableType turntableType;

	public override void OnClick() {
		base.OnClick ();

		if (Singleton<ModuleGuideManager>.Instance.isExsit3DGuide())
		{
			BtnGuide3D btn3d = base.gameObject.GetComponent<BtnGuide3D>();
			// While a guide is active, an orb without BtnGuide3D ignores the click.
			if(btn3d == null)
			{
				return;
			}

			if(Singleton<ModuleGuideManager>.Instance.is3DGuide(btn3d.id))
			{
				ClickButton();
				Singleton<ModuleGuideManager>.Instance.JudgeClick3dBtn(base.gameObject);
				SingletonUnity<GuideCamera>.Instance.OnGuideOver();
			}
		}
		else
		{
			ClickButton();
		}
	}

	private void ClickButton() { 
		Debug.Log("点击了:" + turntableType);
		Messenger<TurntableType>.Invoke(TimeTurntableChannel.Get("BallClicked"),turntableType);
	}
}
