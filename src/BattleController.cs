using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs one battle on the battle stage: places the fighters in the player and enemy slots, gives
/// the turns in a loop (each fighter charges, then acts), keeps the chosen target, brings in enemy
/// reinforcements and ends the battle with XP and loot. The GameObject is active only while a
/// battle is on (WalkController relies on that).
/// </summary>
public class BattleController : MonoSingleton<BattleController>
{
    /// <summary>
    /// Also set by KOI, so it is known before this object is first activated.
    /// </summary>
    public static BattleController Instance;

    public HeroController currentActiveHero;
    public HeroController currentSelectedTarget;
    public eMachine DRABENEX;
    public eMachine EMCH;
    /// <summary>
    /// True while a fallen fighter's death plays out before a reinforcement arrives; no turn starts
    /// meanwhile.
    /// </summary>
    public bool DeathAction;
    public Transform stageCentre;
    /// <summary>
    /// Shown over the stage after a won battle (its Awake flies it in).
    /// </summary>
    public VictoryWinAppear victoryWin;
    /// <summary>
    /// Player turns begun in this battle; the n-th one runs combat tutorial step n (CombatMenu).
    /// </summary>
    public int playerTurns;

    public List<HeroPosition> playerPositions = new List<HeroPosition>();
    public List<HeroPosition> enemyPositions = new List<HeroPosition>();

    /// <summary>
    /// Indexed by slot: index i stands on playerPositions[i] / enemyPositions[i].
    /// </summary>
    private List<HeroController> playerHeroes = new List<HeroController>();
    private List<HeroController> enemyHeroes = new List<HeroController>();
    private List<Character> spareEnemies = new List<Character>();
    private List<BattleHero> defeatedHeroes = new List<BattleHero>();
    private List<GameObject> fighters = new List<GameObject>();
    private bool battleOver;
    private bool playerWon;

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    /// <summary>
    /// Places the team and the first enemies (one per slot; the rest wait as reinforcements) and
    /// starts the turn loop.
    /// </summary>
    public void StartBattle(List<Character> team, List<Character> enemies)
    {
        if (EMCH == null)
        {
            EMCH = eMachine.Instance;
        }
        if (DRABENEX == null)
        {
            DRABENEX = eMachine.Instance;
        }
        battleOver = false;
        playerTurns = 0;
        HideHUDs();
        for (int i = 0; i < team.Count && i < playerPositions.Count; i++)
        {
            playerHeroes.Add(Spawn(team[i], playerPositions[i], true));
        }
        for (int i = 0; i < enemies.Count; i++)
        {
            if (i < enemyPositions.Count)
            {
                enemyHeroes.Add(Spawn(enemies[i], enemyPositions[i], false));
            }
            else
            {
                spareEnemies.Add(enemies[i]);
            }
        }
        StartCoroutine(BattleLoop());
    }

    /// <summary>
    /// Removes every fighter and forgets the battle; the controller goes inactive.
    /// </summary>
    public void ClearBattle()
    {
        StopAllCoroutines();
        foreach (GameObject fighter in fighters)
        {
            if (fighter != null)
            {
                Destroy(fighter);
            }
        }
        fighters.Clear();
        playerHeroes.Clear();
        enemyHeroes.Clear();
        spareEnemies.Clear();
        defeatedHeroes.Clear();
        currentActiveHero = null;
        currentSelectedTarget = null;
        HeroHUD.currentHeroHUD = null;
        DeathAction = false;
        battleOver = true;
        HideHUDs();
        gameObject.SetActive(false);
    }

    private void HideHUDs()
    {
        foreach (HeroPosition position in playerPositions)
        {
            position.bindedHud.HideHUD();
        }
        foreach (HeroPosition position in enemyPositions)
        {
            position.bindedHud.HideHUD();
        }
    }

    private HeroController Spawn(Character character, HeroPosition position, bool isPlayer)
    {
        GameObject body = Instantiate(character.prefab, position.transform.position, position.transform.rotation, transform);
        fighters.Add(body);
        BattleHero hero = body.GetComponent<BattleHero>();
        hero.SetHero(character);
        HeroController hc = body.GetComponent<HeroController>();
        // InitHero runs before the fighter's own Start, which would set these two.
        hc.hero = hero;
        hc.animator = body.GetComponent<Animator>();
        hc.hud = position.bindedHud;
        position.bindedHud.bindedHeroPosition = position;
        hc.InitHero(isPlayer);
        position.bindedHud.SetHero(hc);
        return hc;
    }

    private IEnumerator BattleLoop()
    {
        // One frame first, so the new stage's Start has registered NewBattleStage.CurrentStage.
        yield return null;
        StartCoroutine(EMCH.MrDirector.BeginStageCam());
        List<Coroutine> entrances = new List<Coroutine>();
        foreach (HeroController enemy in enemyHeroes)
        {
            entrances.Add(StartCoroutine(enemy.Appear()));
        }
        foreach (Coroutine entrance in entrances)
        {
            yield return entrance;
        }

        CheckCombatState();
        while (!battleOver)
        {
            List<HeroController> order = new List<HeroController>(playerHeroes);
            order.AddRange(enemyHeroes);
            foreach (HeroController hc in order)
            {
                // The drill's story block (a line not yet dismissed) holds the next turn as well.
                while (DeathAction || (CombatTutorial.Inst != null && CombatTutorial.Inst.flowchart.HasExecutingBlocks()))
                {
                    yield return null;
                }
                if (battleOver)
                {
                    break;
                }
                if (hc.IsDead())
                {
                    continue;
                }
                yield return StartCoroutine(hc.UpdateState());
            }
            yield return null;
        }
        yield return StartCoroutine(FinishBattle());
    }

    /// <summary>
    /// A fallen crew member is marked down (injured until sleep) and leaves the team. Victory: the
    /// survivors strike the end pose, XP and loot are handed out and a grind sector advances. Either
    /// way the game then leaves the battle through the world transition (NextTo was set to ReturnTo
    /// when the battle began).
    /// </summary>
    private IEnumerator FinishBattle()
    {
        currentActiveHero = null;
        foreach (HeroController hc in playerHeroes)
        {
            if (hc.IsDead())
            {
                hc.hero.Hero.isDown = true;
            }
        }
        EMCH.lastBattleWon = playerWon;
        EMCH.ShowHidePControls(false);
        if (playerWon)
        {
            foreach (HeroController hc in playerHeroes)
            {
                if (hc.Alive())
                {
                    hc.SetCurrentState(HeroState.EndBattle);
                    StartCoroutine(hc.UpdateState());
                }
            }
            EMCH.MrDirector.WinCam();
            XpManager xp = new XpManager();
            xp.battleController = this;
            xp.GiveXpToAllInBattle();
            xp.CountLootForAll(defeatedHeroes);
            int money = xp.CountLootMoney(defeatedHeroes);
            SaveLoad.Instance.AddCoins(money);
            RecieverWindow window = WorldManager.Instance.currentRecieverWindow;
            window.AddResourses(money, 0, 0);
            window.coins_got.text = money.ToString();
            KOI.Instance.bManager.CreatedEffects.Add(Instantiate(victoryWin, transform).gameObject);
            if (WorldManager.Instance.ReturnTo == GameMode.GRIND_ZONE && GrindZoneManager.Instance != null)
            {
                GrindZoneManager.Instance.ProgressCurrent();
            }
        }
        // The team drops its fallen and the grind zone's slots are redrawn.
        RinTeamManager.Instance.ComplexUpdate();
        yield return new WaitForSeconds(4f);
        WorldManager.Instance.WorldTransition.StartLoading();
    }

    /// <summary>
    /// Ends the battle once one side has no fighter left standing (enemies count their
    /// reinforcements). The loop finishes the running turn first.
    /// </summary>
    public void CheckCombatState()
    {
        if (!enemyHeroes.Exists(x => x.Alive()) && spareEnemies.Count == 0)
        {
            battleOver = true;
            playerWon = true;
        }
        else if (!playerHeroes.Exists(x => x.Alive()))
        {
            battleOver = true;
            playerWon = false;
        }
    }

    public void AddDefeatedEnemies(BattleHero hero)
    {
        defeatedHeroes.Add(hero);
    }

    public List<BattleHero> GetDefetedHeroes()
    {
        return defeatedHeroes;
    }

    /// <summary>
    /// A fallen enemy is replaced while reinforcements wait.
    /// </summary>
    public bool HaveSpare(HeroController hc)
    {
        return !hc.IsHero() && spareEnemies.Count > 0;
    }

    /// <summary>
    /// Brings the next reinforcement into the fallen enemy's slot. The fallen body leaves the stage,
    /// which also ends its own coroutines (including this one); its side has a fighter again, so
    /// nothing is left to check for it.
    /// </summary>
    public IEnumerator CheckHeroesContainer(HeroController hc)
    {
        if (!HaveSpare(hc))
        {
            yield break;
        }
        int slot = enemyHeroes.IndexOf(hc);
        HeroController newcomer = Spawn(spareEnemies[0], enemyPositions[slot], false);
        spareEnemies.RemoveAt(0);
        enemyHeroes[slot] = newcomer;
        StartCoroutine(newcomer.Appear());
        hc.gameObject.SetActive(false);
    }

    /// <summary>
    /// The fighters on the given side: the player's team when player is true, else the enemies.
    /// Fallen fighters are included.
    /// </summary>
    public List<HeroController> GetAlies(bool player = true)
    {
        return new List<HeroController>(player ? playerHeroes : enemyHeroes);
    }

    /// <summary>
    /// The opponents of the given side. Fallen fighters are included.
    /// </summary>
    public List<HeroController> GetEnemies(bool player = true)
    {
        return GetAlies(!player);
    }

    /// <summary>
    /// A random standing opponent of the given side, or null when none is left.
    /// </summary>
    public HeroController GetRandomTarget(bool player)
    {
        List<HeroController> standing = GetEnemies(player).FindAll(x => x.Alive());
        if (standing.Count == 0)
        {
            return null;
        }
        return standing[Random.Range(0, standing.Count)];
    }

    public GameObject GetCurrentTarget()
    {
        return currentSelectedTarget != null ? currentSelectedTarget.gameObject : null;
    }

    public int GetIndexOfPlayerHero(HeroController hc)
    {
        return playerHeroes.IndexOf(hc);
    }

    public int GetIndexOfEnemyHero(HeroController hc)
    {
        return enemyHeroes.IndexOf(hc);
    }

    /// <summary>
    /// Hides every slot's target highlight and drops the chosen target.
    /// </summary>
    public void HideAllPositionsAndResetTarget()
    {
        foreach (HeroPosition position in playerPositions)
        {
            position.Hide();
        }
        foreach (HeroPosition position in enemyPositions)
        {
            position.Hide();
        }
        if (HeroHUD.currentHeroHUD != null)
        {
            HeroHUD.currentHeroHUD.Disable();
        }
        currentSelectedTarget = null;
    }

    /// <summary>
    /// During a player turn, highlights the slots the chosen action can target (with no action
    /// chosen yet: the enemies).
    /// </summary>
    public void UpdateTargets()
    {
        if (currentActiveHero == null || !currentActiveHero.IsHero())
        {
            return;
        }
        HeroDataModel.Action action = MonoSingleton<CombatMenu>.Inst.currentSelectedAction;
        HeroController.currentTargets = action != null ? action.TargetsAvailable : TargetSelection.NONE;
        List<HeroController> all = new List<HeroController>(playerHeroes);
        all.AddRange(enemyHeroes);
        foreach (HeroController hc in all)
        {
            GameObject highlight = hc.hud.bindedHeroPosition.highlight;
            if (hc.IsSelectable() && highlight != null)
            {
                highlight.SetActive(true);
            }
        }
    }
}
