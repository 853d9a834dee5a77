using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AiTests : Play
{
    static string log = "";
    class R : Action { public string s = ""; public override void Act(FiniteStateMachine f) => log += s; }
    class F : Condition { public bool on; protected override bool Test(FiniteStateMachine f) => on; }
    FiniteStateMachine e;
    Health p;
    GameObject g => e.gameObject;
    Vector3 At => e.transform.position;
    float D(Vector3 v) => Vector3.Distance(At, v);
    void Is(State s) => Assert.Same(s, e.currentState);

    static R Rc(string s) => Asset<R>(("s", s));
    static F Fl(bool on = false) => Asset<F>(("on", on));
    static List<T> L<T>(params T[] a) => a.ToList();
    static Vector3 V(float x, float z, float y = 0) => new Vector3(x, y, z);
    static State S(params Action[] a) { State s = Asset<State>(); s.actions = a; return s; }
    static void Go(State from, Condition c, State to, int w = 0, Action a = null) =>
        from.transitions = from.transitions.Append(Asset<Transition>(("condition", c), ("goalState", to), ("weight", w), ("action", a))).ToArray();

    static Health Hp(GameObject g)
    {
        g.AddComponent<Rigidbody>().isKinematic = true;
        Scenes.Box(g, Vector3.one);
        return Host.Set(g.AddComponent<Health>(), "hp", 100f);
    }

    void Build(State s, Vector3 at = default, Vector3 q = default, System.Action more = null, System.Type model = null) => Scene(() =>
    {
        log = "";
        (p = Hp(new GameObject("P"))).transform.position = q;
        p.gameObject.AddComponent<Mana>();
        e = Add<FiniteStateMachine>("E", at);
        g.AddComponent<UnityEngine.AI.NavMeshAgent>();
        g.AddComponent<NavMeshAgentController>();
        (e.initialState, e.target) = (s, p.transform);
        Add<Animator>("M", at, e.transform).gameObject.AddComponent(model ?? typeof(AnimationController));
        more?.Invoke();
    });

    void Ways(params Vector3[] w) => e.GetComponent<NavMeshAgentController>().waypoints.AddRange(w.Select(v => Add<Waypoint>("W", v)));

    static bool Run1() { Run(1); return true; }

    bool Reach(Vector3 to)
    {
        for (int i = 0; i < 600; i++)
            if (Run1() && D(to) < .01f) return true;
        return false;
    }

    [Fact]
    public void StateMachine()
    {
        State a = S(Rc("a")), b = S(Rc("b"), Asset<DebugAction>());
        (a.exitAction, b.entryAction) = (Asset<ActionListAction>(("actionList", L<Action>(Rc("x"), Asset<AngleOffSet>(("angleOffSet", 90f))))), Rc("e"));
        F f = Fl();
        Go(a, f, b, 0, Rc("t"));
        Build(a);
        Run(2); f.on = true; Run(1); Assert.Equal("aaxte", log);
        Run(1); Assert.Equal("aaxteb", log);
        Assert.Equal(90, e.transform.eulerAngles.y, 2);
        Is(b);
    }

    [Fact]
    public void Patrol()
    {
        State init = S(Asset<InitiatePatrolAction>()), walk = S(Asset<PatrolAction>()), stop = S(Asset<StopAction>());
        F go = Fl(), halt = Fl();
        Vector3 w1 = V(6, 0), w2 = V(-6, 0);
        Go(init, go, walk); Go(walk, halt, stop);
        Build(init, V(-3, 0), V(0, 9), () => Ways(w1, w2));
        Assert.True(Reach(w2));
        go.on = true;
        Assert.True(Reach(w1) && Reach(w2) && Reach(w1));
        Run(30); halt.on = true; Run(2);
        Vector3 at = At;
        Run(30); Assert.Equal(at, At);
    }

    [Fact]
    public void Wander()
    {
        Build(S(Asset<WanderAction>(("wanderingRange", 3f))), V(10, 10), default, () => g.AddComponent<EnemyWanderingValues>());
        var to = new HashSet<Vector3>();
        for (int i = 0; i < 600; i++, to.Add(e.GetAgent().currentTarget))
            Assert.True(Run1() && D(V(10, 10)) < 3.01f);
        Assert.True(to.Count > 3);
    }

    [Fact]
    public void SpotAndChase()
    {
        State idle = S(), chase = S(Asset<MoveTowardsAction>(("stopDistance", 2f))), caught = S(Asset<StopAction>(), Asset<LookAtAction>(("needY", true)));
        Go(idle, Asset<CanSeeCondition>(("viewAngle", 45f), ("viewDistance", 12f)), chase);
        Go(chase, Asset<IsNear>(("distance", 2f)), caught);
        Build(idle, default, V(0, -5));
        Run(5); p.transform.position = V(0, 14);
        Run(5); Is(idle);
        p.transform.position = V(4, 8);
        Run(1); Is(chase);
        Run(150); Is(caught);
        Assert.True(D(p.transform.position) < 2);
        p.transform.position = At + V(0, 3, 3);
        Run(1); Assert.Equal(.707f, e.transform.forward.y, 2);
    }

    [Fact]
    public void Investigate()
    {
        State calm = S(), look = S(Asset<global::Investigate>(("timerName", "t"), ("time", 1f))), back = S();
        look.entryAction = Asset<EntryActionInvestigate>();
        back.entryAction = Asset<ActionListAction>(("actionList", L<Action>(Asset<PlayBoolAnimation>(("name", "Alert")), Asset<SetBoolAction>(("nameBool", "Idle")), Asset<ModelTransformsControlEntryAction>())));
        Go(calm, null, look);
        Go(look, Asset<EndOfTimerCondition>(("timerName", "t"), ("time", 1f)), back);
        Build(calm, default, V(3, 4));
        Animator m = e.animationController.animator;
        Run(100); Assert.True(D(V(3, 4)) < .01f && m.GetBool("Idle"));
        Is(look);
        Run(70); Is(back);
        Assert.True(m.GetBool("Alert") && !m.GetBool("Idle"));
        Assert.Equal(Quaternion.identity, m.transform.rotation);
    }

    [Fact]
    public void MeleeAttack()
    {
        Build(S(Asset<AttackAction>(("damage", 10f), ("timerTotal", 1f))), default, V(0, 1.5f), () => g.AddComponent<Rigidbody>().isKinematic = true, typeof(MeleeAnimationController));
        Host.Set(e.animationController, "damage", 5f);
        Run(70); Assert.Equal(90, p.hp);
        Run(40); Assert.Equal(90, p.hp);
        Run(20); Assert.Equal(80, p.hp);
        ((MeleeAnimationController)e.animationController).Attack();
        Assert.Equal(75, p.hp);
    }

    [Fact]
    public void RangedAttack()
    {
        Build(null, default, V(0, 6), () =>
        {
            GameObject b = new GameObject("B");
            b.AddComponent<Rigidbody>().useGravity = false;
            Scenes.Box(b, Vector3.one * .2f);
            b.AddComponent<Bullet>();
            e.initialState = S(Asset<AttackRanged>(("bulletPrefab", Host.Prefab(b)), ("bulletVelocity", 10f), ("coolDown", 9f), ("offSet", 1.5f)));
            p.tag = "Player";
            p.parry = true;
            Host.Set(p, "timer", 99f);
        });
        Run(60); Assert.True(GameObject.Find("B(Clone)") && p.hp == 100);
        Run(250); Assert.Null(GameObject.Find("B(Clone)"));
        p.parry = false;
        Run(280); Assert.True(GameObject.Find("B(Clone)") == null && p.hp == 90);
    }

    [Fact]
    public void FleeAndRecover()
    {
        State fight = S(), flee = S(Asset<RunAwayAction>(("maxDistance", 3f))), rest = S(Asset<RecoveryAction>(("regenerationRate", 50f)));
        Go(fight, Asset<AndCondition>(("andConditions", L<Condition>(Asset<OnDamageTaken>(("distance", 5f)), Asset<LowHealthCondition>(("lowhpvalue", 40f))))), flee);
        Go(flee, Asset<IsAtDestinationCondition>(), rest);
        Go(rest, Asset<FullHealthCondition>(), fight);
        Health h = null;
        Build(fight, V(2, 0), default, () => { h = Hp(g); Ways(V(-5, 0), V(9, 0)); });
        Run(1); h.LooseHp(20, default);
        Run(5); Is(fight);
        h.hp = 30;
        Run(1); Is(fight);
        h.LooseHp(1, default);
        Run(1); Is(flee);
        Run(125); Assert.Equal(V(9, 0), At);
        Is(rest);
        Run(100); Assert.Equal((100f, fight), (h.hp, e.currentState));
    }

    [Fact]
    public void Stalker()
    {
        Build(S(Asset<StalkerAttackAction>(), Asset<ConsumeManaAction>(("quantity", 10f))), default, V(0, 6), () =>
        {
            g.AddComponent<Rigidbody>().useGravity = false;
            Scenes.Box(g, Vector3.one);
            g.AddComponent<StalkerEnemy>();
            p.tag = "Player";
        });
        Mana m = p.GetComponent<Mana>();
        Run(60); Assert.InRange(m.mana, 89, 91);
        Run(60); Assert.Equal(0, m.mana);
        Assert.True(e == null);
    }

    [Fact]
    public void TransitionWeights()
    {
        State a = S(), b = S(), c = S();
        F t = Fl(true);
        Go(a, t, b, 1); Go(a, t, c, 3); Go(a, t, b, 2); Go(a, Fl(), b, 9);
        Build(a);
        Run(1); Is(c);
    }

    [Fact]
    public void NegateAndOr()
    {
        Condition t = Fl(true), n = Fl();
        Condition And(bool neg, params Condition[] c) => Asset<AndCondition>(("andConditions", c.ToList()), ("negate", neg));
        Condition Or(params Condition[] c) => Asset<OrCondition>(("orConditions", c.ToList()));
        bool[] got = new[] { And(false, t, t), And(false, n, t), And(true, t, n), Or(n, t), Or(n, n), Asset<F>(("negate", true)) }.Select(c => c.DoTest(null)).ToArray();
        Assert.Equal(new[] { true, false, true, true, false, true }, got);
    }

    [Fact]
    public void TimerRearms()
    {
        State s = S(Asset<global::Investigate>(("timerName", "t"), ("time", .5f)));
        Go(s, Asset<EndOfTimerCondition>(("timerName", "t"), ("time", .5f)), s, 0, Rc("f"));
        Build(s);
        Run(1); e.floatDictionary.SetValue("t", 0);
        Run(1); Assert.Equal(("f", .5f), (log, e.floatDictionary.GetValue("t")));
        Run(25); Assert.Equal("f", log);
        Run(10); Assert.Equal("ff", log);
    }

    [Fact]
    public void CameraViewAndVanish()
    {
        State s = S(), gone = S();
        gone.entryAction = Asset<VanishAction>();
        Go(s, Asset<CameraViewCondition>(("viewAngle", 30f), ("viewDistance", 20f)), gone);
        GameObject wall = null;
        Build(s, V(5, 4), V(5, 0), () =>
        {
            e.tag = "Stalker";
            g.AddComponent<StalkerEnemy>();
            Scenes.Box(g, Vector3.one);
            Add<Camera>("C", V(5, -5, 1)).tag = "MainCamera";
            Scenes.Box(wall = new GameObject("Wall"), Vector3.one).transform.position = V(5, 2);
        });
        Run(5); Is(s);
        wall.transform.position = V(50, 50);
        Run(1); Assert.True(e == null);
    }

    [Fact]
    public void PlayerSightAndLook()
    {
        int n = LayerMask.NameToLayer("Nightmare");
        Build(S(), V(0, 6, 1), V(0, 0, 1), () =>
        {
            Add<Camera>("C", V(0, -5, 1)).tag = "MainCamera";
            p.tag = "Player";
            Add<PlayerSight>("Sight", p.transform.position, p.transform);
            g.layer = n;
            Scenes.Box(g, Vector3.one);
            g.AddComponent<PlayerLook>();
            e.transform.LookAt(p.transform);
        });
        Condition sight = Asset<PlayerSightCondition>(), look = Asset<LookAroundCondition>();
        Run(2); Assert.True(sight.DoTest(e) && look.DoTest(e));
        Scenes.Box(new GameObject("Veil") { layer = n }, Vector3.one).transform.position = V(0, 3, 1);
        Run(1); Assert.False(sight.DoTest(e));
    }
}
