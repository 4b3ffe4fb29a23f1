/*
 * Drives a combat character through named states. OnBaseAwake binds each ACTION_NAME to a handler,
 * and each handler picks the per-frame method it passes to BindUpdate: moving to a team point,
 * searching, fighting, casting, taunt, frozen or win. Targets come from SearchManager by id, range
 * tests use ECMathf with the camera's forward vector, and attacks run through the SkillSquence
 * built in InitView. SetMove keeps the nav agent, the nav obstacle, the move animation and the
 * follow effect in step. Once isDead is set, updates only count remove_time down to Remove.
 */
using UnityEngine;
using System.Collections.Generic;
public class AvatarBase :StatusBase<ACTION_NAME>,IHit {

    /// <summary>
    /// Limit on the camera distance MinDistance; beyond it SearchEnemy will not start a skill and
    /// SkillUpdate drops back to chasing, even when the target is close.
    /// </summary>
    private const float MINDistance = 5.0f;
    private Vector3 direction = Vector3.left;
    public float fightDistance = 2;
    public TeamBase team;                   //队伍
    public NavMeshAgent navmeshAgent;       //寻路功能
    public NavMeshObstacle navMeshObstacle; //障碍物组件
    PointModel                  pointModel; //选路模型
    public Animator             animator;   //动画
    [HideInInspector]
    public SkillSquence         squence = null;//技能序列
    ActionBase                  Action = null; //动作接口
    WeaponBase                  weapon = null; //武器
    public Transform            tranTarget=null; //敌对方
    public float                oppnentRadius;  //敌对放半径
    public AvatarBase           avatarTaunt = null;   //嘲讽方
    public AvatarType           avatarType;       //avatar 类型
    public int                  help_id;          //help is id
    public int                  tauntId = -1;     //嘲讽相同id为

    /// <summary>
    /// Filled in place by GetTarget; detectors built on DetectBase keep a reference to this same
    /// list, so it is never replaced.
    /// </summary>
    public List<int>            SearchList = new List<int>();//碰撞到的对象
    public float                height = 1;      //近战半径
    public float                size = 1;        //mode大小
    public int                  atk = 100;       //攻击
    private bool                isMove;          //是否移动
    public FxFollow             fxFollow;        //跟随特效组件
    public bool                 isDead = false;  //是否死亡
    public CharacterController  character;       //角色移动控制器
    public CapsuleCollider      collider;        //角色碰撞大小控制器
    public Rigidbody            rigid;           //物理刚体组件
    public int                  movecount = 0;         //设置动画运动的状态 0 为当前
    public bool                 isNoSearchOpponent;    //不搜索敌对方
    public bool                 isNoSearchAll;         //没有任何搜索
    public Vector3              originalPoint = Vector3.zero;    //原始位置
    public AvatarBase           centerAvatar;          //中心点avatar，如骷髅法师
    public bool                 isLockAnimation = false;//是否锁定动画播放

    /// <summary>
    /// Seconds left before Remove once dead; OnDead, SetDeadTime and BuildDead overwrite it.
    /// </summary>
    float remove_time = 1;  //英雄消失时间
    /// <summary>
    /// Nav speed used while chasing in DynamicMoveTo; ReduceSpeed changes it down to a floor of
    /// 1.3.
    /// </summary>
    float FightSpeed = 3.8f;//搜索点的速度
    float FightDistance;    //战斗距离
    float MinDistance;      //最小距离
    //初始化
	public override void OnBaseAwake () {
        base.OnBaseAwake();
        navmeshAgent = GetComponent<NavMeshAgent>();    //获取寻路组建
        navmeshAgent.obstacleAvoidanceType = ObstacleAvoidanceType.NoObstacleAvoidance;//不避让障碍物
        height = navmeshAgent.height;
        // Only the x scale is read as the model size.
        size = tran.localScale.x;
        navmeshAgent.speed = 5.7f;
        navmeshAgent.acceleration = 100;
        animator = GetComponent<Animator>();  //获取动画组建
        Bind(ACTION_NAME.ON_IDLE, OnIdle);                      //待机
        Bind(ACTION_NAME.ON_FIND_EVENT, OnFindEvent);           //搜索 
        Bind(ACTION_NAME.ON_READY_FIGHT, OnReadyFight);         //战斗准备
        Bind(ACTION_NAME.ON_FIGHT, OnFight);                    //进入战斗
        Bind(ACTION_NAME.ON_SKILL, OnSkill);                    //技能
        Bind(ACTION_NAME.ON_DEAD, OnDead);                      //死亡
        Bind(ACTION_NAME.ON_FROZEN,OnFrozen);                   //冰冻状态
        Bind(ACTION_NAME.ON_WIN,OnWin);                         //胜利表现
        Bind(ACTION_NAME.ON_TEAM_REACH, OnTeamReach);           //到达目的地
        Bind(ACTION_NAME.ON_DYNA_MOVE,DynamicMoveTo);           //动态移动
        Bind(ACTION_NAME.ON_TAUNT,OnTaunt);                     //嘲讽 搜索敌人后全部搜索嘲讽avatar
        Bind(ACTION_NAME.ON_SKILL_FLY,OnSkillFly);              //飞行技能

        // Every avatar gets a follow effect (model id 802) parented to it so it moves along, with
        // its shadow sized to the agent's diameter.
        fxFollow = Singleton<ModelManager>.Instance.Create<FxFollow>(802, tran.position);
        fxFollow.tran.parent = tran;
        fxFollow.SetShadow(navmeshAgent.radius*2);
        // Avatars start with the agent off and the obstacle on, matching isMove's initial false so
        // the first SetMove(true) is not skipped.
        navmeshAgent.enabled = false;
        SetDist();//是否显示距离特效

        navMeshObstacle = gameObject.AddComponent<NavMeshObstacle>();
        navMeshObstacle.radius = navmeshAgent.radius;
        navMeshObstacle.enabled = !navmeshAgent.enabled;
    }

    //设置距离特效是否显示
    public void SetDist ()
    {
        fxFollow.Setdist(navmeshAgent.enabled);
    }

    //减速
    public void ReduceSpeed(float reduce_value)
    {
        // The value is added, so a negative amount lowers the speed; e.g. 3.8 + (-3) = 0.8 is
        // raised to the 1.3 floor.
        FightSpeed += reduce_value;
        if (FightSpeed < 1.3f)
        {
            FightSpeed = 1.3f;
        }
    }

    //update
	public override void OnBaseUpdate () {
        // Dead avatars skip the base update and only count down to removal.
        if (isDead == false)
        {
            base.OnBaseUpdate();
        }
        else
        {
            DeadUpdate();
        }
	}

    //显示血条的位置
    public Vector3 HeaderPos()
    {
        Vector3 pos = tran.position;
        // Adds the agent height to the feet position so the bar sits above the model.
        pos.y += navmeshAgent.height; 
        return pos;
    }

    //视图模块初始化
    public void InitView(int viewid)
    {
        id = viewid;
        // heroCore is used without a null check, so viewid must name a hero that PlayerCore knows.
        HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(id);//查找英雄对象
        //创建技能序列
        if (avatarType == AvatarType.PLAYER)
        {
            squence = new SkillSquencePlayer();
        }
        else
        {
            squence = new SkillSquence();
            
            // Only non-player avatars can get the halo ring, and only when halo equals 1.
            if(heroCore.monsterModel.halo == 1)//is the range expand
            {
                AddRing();//add ring
            }
        }
        squence.avatar = this;
        // The delegate binds to the virtual SearchEnemy, so a subclass override is the one the
        // sequence calls.
        squence.searchEnemyHandle = SearchEnemy;           //搜索敌人
        //把当前英雄的技能都添加到技能序列中
        for (int index = 0; index < heroCore.skillList.Count; index++)
        {
            // Locked skills are left out of the sequence; each unlocked one gets this avatar as
            // its Sender before being added.
            if (!heroCore.skillList[index].isLock)         //如果英雄没有被锁定
            {        
                heroCore.skillList[index].Sender = this;
                squence.AddSkill(heroCore.skillList[index]);    //添加施放者
            }
        }
        //技能更新
        heroCore.ChangeAttackSpeed();
    }

    //add ring
    void AddRing ()
    {
        FXBase fx = Singleton<FXmanager>.Instance.GetFx(1312);
        fx.time = 20000;
        fx.tran.parent = tran;
        fx.tran.localPosition = Vector3.zero;
        // The ring's scale tracks the agent diameter, the same sizing as the shadow; e.g. radius
        // 0.5 gives scale 1.
        fx.tran.localScale = Vector3.one * navmeshAgent.radius * 2;
    }

    //移动到某个点
    public void MoveTo(PointModel _point)
    {
        pointModel = _point;
        // SetMove(true) enables the agent first, because SetDestination only works on an enabled
        // agent.
        SetMove(true);
        // Restores the walking speed, since DynamicMoveTo may have set FightSpeed.
        navmeshAgent.speed = 5.7f;
        navmeshAgent.SetDestination(pointModel.position);
        BindUpdate(OnMove);
    }

    //移动中，检查是否移动完成，播放一个动作
    protected virtual void OnMove()
    {
        // Arrival needs the agent enabled, the path computed and complete, and at most 0.2 units
        // left; a partial or invalid path never counts as arrival.
        if (navmeshAgent.enabled && !navmeshAgent.pathPending && navmeshAgent.pathStatus == NavMeshPathStatus.PathComplete &&
            navmeshAgent.remainingDistance <= 0.2)
        {
            // The point's own action is started before the team is told that this member arrived.
            DoAction(pointModel.actionName);
            OnTeamReach();                  //到达目标点        
        }
    }

    //设置移动
    void SetMove (bool _isMove)
    {
        // Skipping unchanged calls stops the move animation being re-triggered every frame by
        // SearchEnemy, which calls SetMove(true) on each frame out of range.
        if (isMove == _isMove)                  //前后状态一致
            return;
        isMove = _isMove;                       //设置移动标志
        if (isMove)
        {
            //播放动作
            SingletonUnity<AnimatorManager>.Instance.DoActFast(animator, AnimatorType.Move_01, 1);
        }
        else
        {
            //播放动作
            SingletonUnity<AnimatorManager>.Instance.DoActFast(animator, AnimatorType.Move_01, 0);
        }
        navmeshAgent.updatePosition = isMove;
        navmeshAgent.updateRotation = isMove;
        // Agent and obstacle are kept opposite, so the avatar is either steering or blocking
        // others, not both.
        navmeshAgent.enabled = isMove;
        navMeshObstacle.enabled = !navmeshAgent.enabled;
        SetDist();
    }

    //查找敌人
    protected virtual void SearchEnemy()
    {
        AvatarBase enemy = Singleton<SearchManager>.Instance.GetOpponent(id);
       
        //搜索视野范围内的敌人
        if (enemy != null && enemy.isDead == false)
        {
            tranTarget = enemy.tran;
            oppnentRadius = enemy.navmeshAgent.radius;      //获取敌对方半径
            // Both distances come from ECMathf.DistanceDirection with the camera's forward vector:
            // one is measured to the target and one to the camera itself.
            FightDistance = ECMathf.DistanceDirection(CameraObject.Instance.tran.forward, tran.position, tranTarget.position);
            MinDistance = ECMathf.DistanceDirection(CameraObject.Instance.tran.forward, tran.position, CameraObject.Instance.tran.position);
            // The target is in range when its distance is under fightDistance plus both radii and
            // the camera distance is under 5; e.g. fightDistance 2 with radii 0.5 and 0.4 gives a
            // limit of 2.9.
            if (FightDistance < fightDistance + oppnentRadius + navmeshAgent.radius && MinDistance< MINDistance)        //在攻击范围内
            {
                OnSkill();
            }
            else
            {
                SetMove(true);
                //周围搜索转换
                if (ECMathf.FrontBackForOneVector(CameraObject.Instance.tran.forward, tran.position, tranTarget.position))
                {
                    // Out of range, the avatar heads one unit along or against the camera's
                    // forward vector, chosen by FrontBackForOneVector, and the destination is set
                    // again on every frame this runs.
                    navmeshAgent.SetDestination(tran.position + CameraObject.Instance.tran.forward);
                }
                else
                {
                    navmeshAgent.SetDestination(tran.position + (-CameraObject.Instance.tran.forward));
                }
            }
        }
        else                //没搜到可以攻击到的对象
        {
            // With no live opponent the target is dropped and movement stops.
            enemy = null;
            tranTarget = null;
            SetMove(false);
        }
    }

    //寻路到敌人
    public void DynamicMoveTo()
    {
        // Chasing uses FightSpeed rather than the 5.7 walking speed from MoveTo.
        navmeshAgent.speed = FightSpeed;                                      //搜索点的速度
        BindUpdate(DynamicMoveUpdate);
    }
    //搜寻敌人
    public void DynamicMoveUpdate()
    {
        SearchEnemy();
    }

    //到达团队目标点,
    protected virtual void OnTeamReach()
    {
        team.OnReach(id);
    }
    //寻路到达目标点
    protected virtual void TeamReachUpdate()
    {

    }
    //空闲
    protected virtual void OnIdle()
    {
        SetMove(false);                     //不移动
        BindUpdate(IdleUpate);
    }
    //空闲中
    protected virtual void IdleUpate()
    {

    }
    //搜索时
    protected virtual void OnFindEvent()
    {
        SetMove(true);                      //移动状态
        BindUpdate(FindEventUpdate);        //设置寻找状态
    }
    //搜索中
    protected virtual void FindEventUpdate()
    {
        // The state hands over to SearchEnemy only once an opponent exists; until then the avatar
        // keeps its current movement.
        AvatarBase enemy = Singleton<SearchManager>.Instance.GetOpponent(id);
        if (enemy != null)
        {
            SearchEnemy();
        }
    }
    //准备战斗
    protected virtual void OnReadyFight()
    {
        BindUpdate(ReadyFightUpdate);
    }
    //准备战斗中
    protected virtual void ReadyFightUpdate()
    {
        SearchEnemy();
    }
    //进入战斗
    protected virtual void OnFight()
    {
        squence.Run();        //技能序列开始
        // Sends false on this avatar's set_slient channel; OnFrozen sends true on the same
        // channel.
        Messenger<bool>.Invoke(StageChannel.Get(StageMsg.set_slient,id),false);
        BindUpdate(FightUpdate);
    }
    //战斗中
    protected virtual void FightUpdate()
    {
        // The first frames acquire a target without moving. Once a target is held, the state
        // switches to chasing through DynamicMoveTo, whose per-frame SearchEnemy chooses between
        // moving and OnSkill.
        if (tranTarget == null)    //找到的敌人，为空
        {
            AvatarBase enemy = Singleton<SearchManager>.Instance.GetOpponent(id);
            if (enemy != null)      //技能开始
            {
                tranTarget = enemy.tran;
                oppnentRadius = enemy.navmeshAgent.radius;
            }
        }
        else
        {
            DynamicMoveTo();
        }
    }
    //技能
    protected virtual void OnSkill()
    {
        SetMove(false);
        Vector3 _pos = tranTarget.position;
        _pos.y = 0;
        // LookAt can tilt the avatar toward a higher or lower target, so pitch and roll are
        // cleared to keep only the yaw.
        tran.LookAt(tranTarget);
        Vector3 _euler = tran.eulerAngles;
        _euler.x = 0;
        _euler.z = 0;
        tran.eulerAngles = _euler;
        // OnSkill needs tranTarget to be set; both callers in this class, SearchEnemy and
        // TauntUpdate, set it first.
        squence.Run();
        BindUpdate(SkillUpdate);
      }

    //技能转向
    public void OnSkillLookAt (DirectionType direction)
    {
        // Front and Behind face a point one direction-length ahead of or behind the avatar along
        // pointModel.direction, flipped by which side the target lies on; any other value faces
        // the target. pointModel must already be set by MoveTo.
        if (tranTarget != null)
        {
            Vector3 pos = tranTarget.position;
            if (direction == DirectionType.Front)
            {
                if (ECMathf.FrontBackForOneVector(pointModel.direction, tran.position, tranTarget.position))
                {
                    pos = tran.position + pointModel.direction;
                }
                else
                {
                    pos = tran.position - pointModel.direction;
                }
            }
            else if (direction == DirectionType.Behind) 
            {
                if (ECMathf.FrontBackForOneVector(pointModel.direction, tran.position, tranTarget.position))
                {
                    pos = tran.position - pointModel.direction;
                }
                else
                {
                    pos = tran.position + pointModel.direction;
                }
            }
            pos.y = 0;
            tran.LookAt(pos);
        }
    }

    //技能中
    protected virtual void SkillUpdate()
    {
        //判断是否还在战斗范围，判断目标是否存活
        if (tranTarget != null)
        {
            FightDistance = ECMathf.DistanceDirection(CameraObject.Instance.tran.forward, tran.position, tranTarget.position);
            MinDistance = ECMathf.DistanceDirection(CameraObject.Instance.tran.forward, tran.position, CameraObject.Instance.tran.position);
        
            // Uses > where SearchEnemy uses <, so an avatar exactly at the limit keeps casting but
            // would not have started. Losing the target or passing either limit hands control back
            // to chasing.
            if (FightDistance > fightDistance + oppnentRadius + navmeshAgent.radius 
                || MinDistance > MINDistance)        //太远了
            {
                DynamicMoveTo();
            }
            else
            {
                //激活技能开关
                squence.Update();
            }
        }
        else
        {
            DynamicMoveTo();
        }
        
    }

    //飞行技能
    protected virtual void OnSkillFly()
    {
        BindUpdate(ONSkillFlyUpdate);
    }
    //飞行中
    protected virtual void ONSkillFlyUpdate ()
    {
        squence.Update();
    }
    //激活嘲讽
    public void OnTaunt()
    {
        if (isDead)
        {
            return;
        }
        SetMove(true);
        BindUpdate(TauntUpdate);
        
    }
    //更新嘲讽
    public void TauntUpdate()
    {
        
        if (avatarTaunt!=null)
        {
            // While avatarTaunt is set, it replaces whatever target SearchManager chose, on every
            // frame.
            tranTarget = avatarTaunt.tran;
            oppnentRadius = avatarTaunt.navmeshAgent.radius;
            // The range test uses the taunting avatar's position and radius.
            if (ECMathf.DistanceDirection(CameraObject.Instance.tran.forward, tran.position, tranTarget.position) < fightDistance + avatarTaunt.navmeshAgent.radius + navmeshAgent.radius)        //到达了范围
            {
                OnSkill();
            }
            else
            {
                if (ECMathf.FrontBackForOneVector(CameraObject.Instance.tran.forward, tran.position, avatarTaunt.tran.position))
                {
                    navmeshAgent.SetDestination(tran.position + CameraObject.Instance.tran.forward);
                }
                else
                {
                    navmeshAgent.SetDestination(tran.position + (-CameraObject.Instance.tran.forward));
                }
            }
        }
    }
    //碰撞检查
    public WeaponBase DetectDamage(int id)
    {
        // The id is ignored; every caller gets the same weapon.
        return weapon;
    }

    //获取攻击对象
    public virtual void GetTarget(List<int> searchItems)
    {
        // Clears and refills the list instead of reassigning it, so holders of this list, such as
        // DetectBase.listEnemy, see the new targets; an empty input leaves it empty.
        SearchList.Clear();
        for (int index = 0; index < searchItems.Count; index++)
        {
            SearchList.Add (searchItems[index]);
        }
    }
    //接受攻击
    public virtual void BeHit  ()
    {
        Debug.Log("Avatar Be Hit : ");
        squence.BreakSkillTime();
        SingletonUnity<AnimatorManager>.Instance.DoAct(animator, AnimatorType.Hit_01);
    }
    //接受攻击
    public virtual void BeHit(AvatarBase beHitAvatar)
    {
        Debug.Log("Avatar Be Hit : ");
    }
    //冰冻状态
    public virtual void OnFrozen()
    {
        // A locked avatar is held mid-pose by stopping the animator; OnDead sets the speed back to
        // 1.
        if (isLockAnimation)
        {
            animator.speed = 0;
        }
        else 
        {
            //播放动作
            SingletonUnity<AnimatorManager>.Instance.DoActFast(animator, AnimatorType.Move_01, 0);
        }
        squence.BreakSkill();
        // The sequence is broken and stopped, yet FrozenUpdate still calls its Update each frame
        // while frozen.
        squence.Stop();
        if(navmeshAgent.enabled)
        {
            // Stop is guarded because the agent is off whenever the avatar is not moving.
            navmeshAgent.Stop ();              
        }
        BindUpdate(FrozenUpdate);
        Messenger<bool>.Invoke(StageChannel.Get(StageMsg.set_slient, id), true);
    }
    //冻结更新
    public virtual void FrozenUpdate()
    {
        squence.Update();
    }
    //设置间隔时间
    public virtual void SetIntervalTime(float time)
    {
        squence.SetInterval(time);
    }
    //更新间隔时间
    public virtual void UpdateIntervalTime(float time)
    {
        squence.UpdateInterval(time);
    }
    //死亡
    protected virtual void OnDead ()
    {
        if (isDead == false)
        {
            // Restores the speed that a locked freeze may have set to 0, so the death animation
            // can play.
            animator.speed = 1;
            isDead = true;
            SetMove(false);                   //不能移动了
            SingletonUnity<AnimatorManager>.Instance.DoAct(animator, AnimatorType.Dead_01, true);
            // 2 s is a fallback delay; half a second later SetDeadTime replaces it with the death
            // clip's length.
            remove_time = 2;
            Debug.Log("______animator.GetCurrentAnimationClipState(0)[0].clip : " + animator.GetCurrentAnimationClipState(0)[0].clip.name + 
                "_______________________________________________________Remove_time:" + remove_time);
            SingletonUnity<TimerAction>.Instance.DoAction(0.5f, SetDeadTime);
        }
    }
    //建筑物死亡
    public virtual void BuildDead ()
    {
        // A delay of 100000 s keeps the avatar in place for any practical match length.
        remove_time = 100000;
    }
    void SetDeadTime()
    {
        if (animator == null)
        {
            return;
        }
        for (int i = 0; i < animator.GetCurrentAnimationClipState(0).Length; i++)
        {
            // Only a clip named Dead_01 changes the delay; otherwise the 2 s fallback stands.
            if (animator.GetCurrentAnimationClipState(0)[i].clip.name == "Dead_01")
            {
                Debug.Log("______animator.GetCurrentAnimationClipState(0)[0].clip : " + animator.GetCurrentAnimationClipState(0)[i].clip.name +
                    "*********************remove time :" + remove_time);
                // Subtracts the 0.5 s already waited: a 1.8 s clip gives 1.3 s, so removal lands
                // about when the clip ends.
                remove_time = animator.GetCurrentAnimationClipState(0)[i].clip.length - 0.5f;
            }
        }
    }
    //胜利
    public void OnWin ()
    {
        SetMove(false);
        SingletonUnity<AnimatorManager>.Instance.DoAct(animator, AnimatorType.Win_01, true);
        BindUpdate(WinUpdate);
    }
    //胜利更新
    public void WinUpdate ()
    {

    }
    //更新死亡
    protected virtual void DeadUpdate ()
    {
        // Counts down in scaled frame time from the moment isDead is set.
        remove_time -= Time.deltaTime;
        if (remove_time < 0)
        {
            Remove ();
        }
    }
}
