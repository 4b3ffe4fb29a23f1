/*
 * Temporarily scales an avatar's transform by a factor and then restores it. Init reads the
 * duration and factor from the ScriptModel, sets two tweens to go from the avatar's size to size
 * times the factor and back, and starts the growing one. Each Update then copies this object's
 * localScale onto the avatar until the time runs out, and Remove resets the avatar to its stored
 * size.
 */
using UnityEngine;

public class BodyScale : ScriptBase
{
    bool isRun;
    float TotalTime;
    public float scaleValue = 1f;
    Transform tran;
    Transform tranTarget;
    public TweenScale tweenBig;
    public TweenScale tweenSmall;

    void Start()
    {
        tran = transform;
    }
    public override void Init(ScriptModel scriptModel)
    {
        base.Init(scriptModel);
        avatarid = scriptModel.avatarId;
        TotalTime = scriptModel.parameter_A;
        scaleValue = scriptModel.Parameter_B;
        AvatarBase AB = PlayerCore.Instance.Find(avatarid);
        if (AB != null)
        {
            tranTarget = AB.tran;
            // Both tween durations are added so the countdown covers the grow and shrink phases;
            // parameter_A 3 with two 0.5 s tweens gives 4 s.
            TotalTime += tweenBig.duration + tweenSmall.duration;
            tweenBig.from = Vector3.one * AB.size;
            tweenBig.to = Vector3.one * scaleValue * AB.size;
            tweenSmall.from = Vector3.one * scaleValue * AB.size;
            tweenSmall.to = Vector3.one * AB.size;
            tweenBig.enabled = true;
        }
        else
        {
            Remove();
        }
        isRun = true;
    }
    public void OnBig(float size)
    {
        tweenBig.from = Vector3.one * size;
    }

    public void OnSmall()
    {
        AvatarBase AB = PlayerCore.Instance.Find(avatarid);
        if (AB != null)
        {
            tranTarget = AB.tran;
            tweenSmall.from = Vector3.one * AB.size;
            tweenSmall.enabled = true;
        }
        else
        {
            Remove();
        }
    }

    void Update()
    {
        if (isRun)
        {
            ScaleBehaviour();
        }
    }

    void ScaleBehaviour()
    {
        if (tranTarget != null)
        {
            // Unity runs Start before the first Update, so tran is set by the time this copy
            // happens.
            tranTarget.localScale = tran.localScale;
            TotalTime -= Time.deltaTime;
            if (TotalTime < 0)
            {
                Remove();
            }
        }
        else
        {
            Remove();
        }
    }

    public override void Remove()
    {
        AvatarBase AB = PlayerCore.Instance.Find(avatarid);
        if (AB != null)
        {
            tranTarget.localScale = Vector3.one * AB.size;
        }
        base.Remove();
    }
}
