/*
 * Runs a timed rap battle on a UI panel. On enable it spawns the opponent, player, judge and
 * shadow prefabs, picks icon patterns for the current tactic, loads speech lines, and starts the
 * IntroTimer countdown. IntroTimer hands over to the Timer coroutine and to a repeating
 * ButtonSpovner call, and the shared result flag decides whether the spawned buttons attack or
 * defend. Click handlers advance per-pattern cursor fields and move points between four counters
 * per side, while EnamyAttack adds opponent points in defence rounds. After the fourth round
 * EndGameplay compares both sides, pays a fee and shows the game-over panel, and Restart, Exit,
 * ContinueOfterEnd and RestartOfterGameOver reset the shared counters.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Spawned icon buttons, the hint panel and effect images become children of this panel's
/// transform. Its own Animator receives the On and Off triggers that bracket each round.
/// </summary>
public class GamePlay : MonoBehaviour
{

    /// <summary>
    /// Shows the current speech line. Click handlers step it through piecesPlayer, EnamyAttack
    /// steps it through piecesEnamy, and IntroTimer blanks it on each countdown second.
    /// </summary>
    [SerializeField] private Text panchText;
    /// <summary>
    /// playerScore and enamyScore are rich-text labels rebuilt after every scoring change as two
    /// coloured numbers. Chain shows the running chain total of whichever side is chaining: the
    /// player's clicks or the opponent's surge.
    /// </summary>
    [SerializeField] private Text playerScore, enamyScore, Chain;
    /// <summary>
    /// Exit hands control back through this manager's Exit method. player_manager supplies the four
    /// stats averaged into avengerPlayer and receives the fee after the final round.
    /// </summary>
    [SerializeField] private Competition_Manager com_manager;
    [SerializeField] private PlayerManagerInc player_manager;
    /// <summary>
    /// Shows the intro prompt and then the seconds left. Its parent is the timer frame, animated
    /// with the S and B triggers.
    /// </summary>
    [SerializeField] private Text roundTimer;
    /// <summary>
    /// Seconds left in the running round. Timer subtracts one per second, and every reset path sets
    /// it back to 60.
    /// </summary>
    private float roundTime = 60;
    /// <summary>
    /// Intro countdown. IntroTimer subtracts one before each check, so from 4 the prompt reads 3,
    /// 2, 1, then Go! at 0; the round begins a second later when the value drops to -1.
    /// </summary>
    private float introTime = 4;
    /// <summary>
    /// Attack rounds clone prefabButtonA and defence rounds clone prefabButtonP. Each new button
    /// takes parent's local position and is then reparented under this panel.
    /// </summary>
    [SerializeField] private Button prefabButtonA, prefabButtonP;
    [SerializeField] private Transform parent;
    /// <summary>
    /// Icon ID drawn for the most recent button. The click handlers read the ID back from the
    /// button itself instead of from this field.
    /// </summary>
    private int id_Button;
    /// <summary>
    /// Sprites indexed by icon ID. Spawned buttons and pattern entries use IDs 1 to 8, so the list
    /// needs at least nine entries, and entry 0 is never drawn by ButtonSpovner.
    /// </summary>
    [SerializeField] private List<Sprite> allImagesIcon = new List<Sprite>();
    private List<int> Positiv1 = new List<int>();
    private List<int> Positiv2 = new List<int>();
    private List<int> Negativ1 = new List<int>();
    /// <summary>
    /// Icon ID sequences chosen per tactic in StartGamePlay; a sequence is completed by clicking
    /// its IDs in order. patternDefender is read only in defence rounds, while patternNegativ lists
    /// the icons that cost points in both kinds of round.
    /// </summary>
    private List<int> patternPositiv1, patternPositiv2, patternNegativ, patternDefender;
    /// <summary>
    /// Counts rounds started. IntroTimer increments it as each round begins, so it reads 1 during
    /// the first round.
    /// </summary>
    private int currentRound;
    /// <summary>
    /// Selects the round type: true makes spawned buttons defensive and starts EnamyAttack, false
    /// makes them attack buttons for the current tactic. It is drawn 50/50 at each start and
    /// flipped by Timer at every round end, so rounds alternate.
    /// </summary>
    private bool result;
    float t = 1;


    /// <summary>
    /// Timer ends the match once currentRound is greater than this. With 3 that happens when the
    /// fourth round runs out, matching the /4 in the round label.
    /// </summary>
    private int maxRound = 3;
    //Информация о текста
    private TextAsset spechPlayer, spechEnamy;
    /// <summary>
    /// Lines of the player's and the opponent's speech files, split on newline characters in
    /// StartGamePlay.
    /// </summary>
    private string[] piecesPlayer;
    private string[] piecesEnamy;
    /// <summary>
    /// maxLengthP and maxLengthE hold the line counts; currentLineP and currentLineE are the
    /// cursors into those arrays. Every teardown path resets both cursors to 0.
    /// </summary>
    private int maxLengthP, currentLineP, maxLengthE, currentLineE;
    /// <summary>
    /// zashloPlrScr is the green number and proebalPlrScr the red number on the player label.
    /// avengerPlayer is the rounded average of four player stats, and most random gains are
    /// fractions of it.
    /// </summary>
    private int zashloPlrScr, proebalPlrScr, currentPlayerScore, avengerPlayer;
    /// <summary>
    /// Opponent counterparts. On enamyScore the red number is proebalEnyScr and the green one
    /// zashloEnyScr, the reverse order of the player label. avengerEnamy comes from the opponent
    /// prefab's Enamys component.
    /// </summary>
    private int zashloEnyScr, proebalEnyScr, currentEnamyScore, avengerEnamy;
    /// <summary>
    /// Prefabs loaded from Resources and their scene clones. The clones carry the Animators
    /// triggered during play and are destroyed by Exit and ContinueOfterEnd.
    /// </summary>
    private GameObject enamy, player, sudi, shadow, enamyClone, playerClone, sudiClone, shadowClone;

    [SerializeField] private Text currentTextround;
    [SerializeField] private GameObject punchTextImage;
    /// <summary>
    /// Prefab instantiated by FadeOutPlayer and FadeOutEnamy for the dot that flies from the chain
    /// label to a score label.
    /// </summary>
    public GameObject circle;
    [SerializeField] private GameObject GameOverPanel;
    [SerializeField] private GameObject flame;
    /// <summary>
    /// Clips and the AudioSources that Awake adds for them. The voices and beat sources loop; the
    /// other three are used for one-shot cues.
    /// </summary>
    [SerializeField] private AudioClip voises, beet, incAudio, decAudio, outTimeAudio;
    AudioSource sourceVoises, sourceBeet, sourceinc, sourcedec, sourceOutTime;
    /// <summary>
    /// Score label containers, positioned over the character clones in StartGamePlay. Their
    /// Animators get the Y trigger when points land.
    /// </summary>
    [SerializeField] private GameObject ScoreP, ScoreE;
    [SerializeField] private GameObject club;
    [SerializeField] private Button pausdebutton;

    /// <summary>
    /// Game-over labels, filled by EndGameplay with each side's totals, the winner title and the
    /// fee.
    /// </summary>
    [SerializeField] private Text playerRes, enamyRes, whoWinner, gonorar;

    /// <summary>
    /// Con receives ContinueOfterEnd as its only listener each time EndGameplay runs.
    /// </summary>
    [SerializeField] private Button Con, res;
    /// <summary>
    /// Image prefab cloned as a hit effect at a clicked button, and cloned repeatedly by Plusiki
    /// over the game-over panel.
    /// </summary>
    [SerializeField] private Image goodEffect;

    /// <summary>
    /// Handle kept so that an attack round, Restart and EndGameplay can stop the EnamyAttack
    /// instance started for a defence round.
    /// </summary>
    private Coroutine EnemyAttackCoroutine;
    /// <summary>
    /// True while play runs. PauseGamePlay flips it on every call.
    /// </summary>
    private bool pauseOFF = true;
    [SerializeField] private GameObject butmanAnturaj;
    /// <summary>
    /// Local position of this panel, captured in StartGamePlay and restored by ContinueOfterEnd.
    /// </summary>
    private Vector3 localposition;
    /// <summary>
    /// Cursors into patternPositiv1, patternPositiv2 and patternNegativ. chainScoreHaping holds the
    /// player's unbanked chain points, which are added to zashloPlrScr on a plain click or at round
    /// end.
    /// </summary>
    private int positivIndex1, positivIndex2, negativIndex1, chainScoreHaping;
    /// <summary>
    /// Cursor into patternDefender. A wrong icon leaves it where it is, so defence progress resets
    /// only when the pattern completes or a round or match resets.
    /// </summary>
    private int defenderIndex;
    /// <summary>
    /// True while the opponent's surge runs in EnamyAttack. Completing the defender pattern clears
    /// it and discards the surge points.
    /// </summary>
    private bool inCuraj;
    /// <summary>
    /// Surge budget. EnamyAttack sets it to 1 and takes 0.15 per pass, leaving 0.1 after six passes
    /// and -0.05 after seven, so the surge banks on the seventh.
    /// </summary>
    private float chainEnamyTimer = 1;
    /// <summary>
    /// Opponent points gathered during a surge. They are shown on Chain and added to zashloEnyScr
    /// when the surge ends.
    /// </summary>
    private int chainEnamy;

    /// <summary>
    /// Object whose PlayerManagerInc health cycle ContinueOfterEnd starts.
    /// </summary>
    [SerializeField] private GameObject playerInc;
    [SerializeField] private Button punchButton;
    [SerializeField] private Canvas mainCanvas;
    [SerializeField] private Sprite bgnImage;

    /// <summary>
    /// Adds the five AudioSources once for the life of the component; OnEnable can run many times,
    /// so the sources are not created there.
    /// </summary>
    private void Awake()
    {
        sourceVoises = AddAudio(voises, true, false, 0.035f);
        sourceBeet = AddAudio(beet, true, false, 0.075f);
        sourceinc = AddAudio(incAudio, false, false, 0.5f);
        sourcedec = AddAudio(decAudio, false, false, 0.5f);
        sourceOutTime = AddAudio(outTimeAudio, false, false, 0.5f);
    }
    /// <summary>
    /// Each activation starts a new match, so deactivating the panel (WaitAndCallback,
    /// ContinueOfterEnd) and activating it again is how another battle begins. The club ambience is
    /// paused for the duration.
    /// </summary>
    private void OnEnable()
    {
        StartGamePlay();
        club.GetComponent<AudioSource>().Pause();
    }

    /// <summary>
    /// Sets up one match: it places characters and labels, picks the tactic's patterns, loads
    /// speech lines, computes the stat averages, draws the first round type and starts IntroTimer.
    /// The averages and pattern fields must be set before the countdown ends, because buttons and
    /// PodskazkaCreate read them.
    /// </summary>
    void StartGamePlay()
    {
        flame.SetActive(false);
        // The Chain label is moved to the flame's screen position so the chain number appears over
        // the flame effect.
        Chain.transform.position = Camera.main.WorldToScreenPoint(flame.transform.position);
        // Exit, EndGameplay and ContinueOfterEnd hide the timer frame and label, so they are shown
        // again here.
        roundTimer.transform.parent.gameObject.SetActive(true);
        roundTimer.gameObject.SetActive(true);
        // The opponent prefab path is built from Competition_Manager.name, so that static field
        // must name a prefab under Resources/Enamy before the panel is enabled.
        enamy = Resources.Load<GameObject>("Enamy/"+ Competition_Manager.name);
        
        player= Resources.Load<GameObject>("Enamy/SpudiPlayerClub");
        sudi = Resources.Load<GameObject>("Enamy/Sudi");
        shadow = Resources.Load<GameObject>("Enamy/SHADOW");
        
        // Fresh clones are made on every activation; Exit and ContinueOfterEnd destroy them when a
        // match is left.
        enamyClone =Instantiate(enamy);
        playerClone = Instantiate(player);
        sudiClone = Instantiate(sudi);
        shadowClone = Instantiate(shadow);

        enamyClone.transform.position = new Vector2(-5.5f, -8.5f);
        sudiClone.transform.position = new Vector2(2.5f, -6);
        playerClone.transform.position = new Vector2(10.3f ,-8.5f);
        shadowClone.transform.position = new Vector2(-2.18f, 0.05f);

        ScoreE.SetActive(true);
        ScoreP.SetActive(true);

        // Score containers are placed at the clones' screen points so each score sits over its
        // character.
        ScoreE.GetComponent<RectTransform>().position = Camera.main.WorldToScreenPoint(enamyClone.transform.position);
        ScoreP.GetComponent<RectTransform>().position = Camera.main.WorldToScreenPoint(playerClone.transform.position);

        enamyScore.gameObject.SetActive(true);
        playerScore.gameObject.SetActive(true);

        playerScore.supportRichText = true;
        enamyScore.supportRichText = true;

        // The player label reads green zashloPlrScr / red proebalPlrScr, and the opponent label
        // reads red proebalEnyScr / green zashloEnyScr. Every scoring method rebuilds both labels
        // in this same format.
        playerScore.text = "<color=green>" + zashloPlrScr + "</color> / <color=red>" + proebalPlrScr + "</color>";
        enamyScore.text = "<color=red>" + proebalEnyScr + "</color> / <color=green>" + zashloEnyScr + "</color>";

        //--Варианты паттернов--//
        switch (Competition_Manager.taktikaStr)
        {
            // Each tactic gets its own icon sequences. Any other tactic string only logs, leaving
            // the four pattern fields unchanged.
            case ("Hayping"):
                patternPositiv1 = new List<int>() { 3 , 1, 3};
                patternPositiv2 = new List<int>() { 6, 7, 6 };
                patternDefender = new List<int>() { 7, 7 };
                patternNegativ = new List<int>() { 8, 2, 5 };
                break;
            case ("Name dropping"):
                patternPositiv1 = new List<int>() { 4,5 };
                patternPositiv2 = new List<int>() { 7, 6 };
                patternDefender = new List<int>() { 6, 8 ,7,7 };
                patternNegativ = new List<int>() { 2, 3 };
                break;
            case ("Punchlinening"):
                patternPositiv1 = new List<int>() { 1, 4, 8 };
                patternPositiv2 = new List<int>() { 2, 2 };
                patternNegativ = new List<int>() { 3, 6 };
                // Random.Range on ints excludes the maximum, so r is 0 to 3. Values 0, 1 and 2
                // pick the three-icon defender pattern and only 3 picks the two-icon one, a 3-in-4
                // versus 1-in-4 split.
                int r = Random.Range(0, 4);

                if (r <= 2)
                {
                    patternDefender = new List<int>() {5,5,7 };
                }
                if (r > 2)
                {
                    patternDefender = new List<int>() { 4, 5 };
                }
                break;
            default:
                Debug.Log("не определено какой тип");
                break;
        }




        // Enemy speech is looked up by the opponent prefab name. Player speech uses the player
        // prefab name with the opponent name appended, for example SpudiPlayerClub followed by the
        // opponent's name, so each opponent can have its own player lines.
        spechEnamy = Resources.Load<TextAsset>("Text/panchText/Enamy/" + enamy.gameObject.name);
        spechPlayer = Resources.Load<TextAsset>("Text/panchText/Player/" + player.gameObject.name + enamy.gameObject.name);

       
        // Lines are split only when both files loaded; otherwise the arrays and counts keep
        // whatever they held before.
        if (spechPlayer !=null && spechEnamy !=null)
        {
            Debug.Log("found");
            piecesEnamy = spechEnamy.text.Split('\n');
            maxLengthE = piecesEnamy.GetLength(0);

            piecesPlayer = spechPlayer.text.Split('\n');
            maxLengthP = piecesPlayer.GetLength(0);
        }
        else
        {
            Debug.Log("File no found or idi na huy syka");
        }

        // Rounded average of four stats. For example 10, 11, 12 and 13 give 11.5, which
        // Convert.ToInt32 rounds to the even 12; a mean of 30 makes a Hayping positive step worth
        // Random.Range(5, 6), which is always 5.
        avengerPlayer = System.Convert.ToInt32((player_manager.GetComponent<PlayerManagerInc>().diction + player_manager.GetComponent<PlayerManagerInc>().genius + player_manager.GetComponent<PlayerManagerInc>().rhyming + player_manager.GetComponent<PlayerManagerInc>().intelligence) / 4f);
        Debug.Log("среднее число для игрока " + avengerPlayer);
        // The same average for the opponent, read from the Enamys component on the loaded prefab
        // rather than on the clone.
        avengerEnamy = System.Convert.ToInt32((enamy.GetComponent<Enamys>().diction + enamy.GetComponent<Enamys>().genius + enamy.GetComponent<Enamys>().rhyming + enamy.GetComponent<Enamys>().intelligence) / 4f);
        Debug.Log("среднее число для ВРАГА " + avengerEnamy);

        Chain.gameObject.SetActive(false);
        System.Random rnd = new System.Random();
        // Next(100) gives 0 to 99, so values under 50 make a defence round: an even split.
        result = rnd.Next(100) < 50 ? true : false;
        // Started by name so that StopCoroutine("IntroTimer") elsewhere can stop it; a coroutine
        // started from a string can only be stopped by that name.
        StartCoroutine("IntroTimer");
        localposition = gameObject.GetComponent<RectTransform>().localPosition;
    }
    /// <summary>
    /// Called every 0.7 seconds through InvokeRepeating from IntroTimer, until CancelInvoke at
    /// round end or teardown. result decides whether the new button defends or attacks.
    /// </summary>
    private void ButtonSpovner()//создание кнопок
    {
        if (result)
        {
            // Random.Range(1, 9) gives 1 to 8. The ID is stored on the button so the click handler
            // can read which icon was pressed.
            id_Button = UnityEngine.Random.Range(1, 9);
            Button newButton = Instantiate(prefabButtonP);
            newButton.image.sprite = allImagesIcon[id_Button];
            newButton.GetComponent<id>().ID = id_Button;
            // The lambda captures newButton, so the handler receives, and later destroys, the
            // exact button that was clicked.
            newButton.onClick.AddListener(() => OnClickProtection(newButton));
            // The local position is set first, and SetParent is called with worldPositionStays
            // false. The button therefore keeps that local position under this panel and appears
            // where the parent anchor sits.
            newButton.transform.localPosition = parent.localPosition;
            newButton.transform.SetParent(transform, false);
        }
        else
        {
            id_Button = UnityEngine.Random.Range(1, 9);
            Button newButton = Instantiate(prefabButtonA);
            newButton.image.sprite = allImagesIcon[id_Button];
            newButton.GetComponent<id>().ID = id_Button;
            // At most one tactic string matches; an unknown tactic leaves the attack button with
            // no listener.
            if (Competition_Manager.taktikaStr == "Hayping")
            {
                newButton.onClick.AddListener(() => OnClickAttackHayping(newButton));
            }
            if (Competition_Manager.taktikaStr == "Name dropping")
            {
                newButton.onClick.AddListener(() => OnClickAttackName_dropping(newButton));
            }
            if (Competition_Manager.taktikaStr == "Punchlinening")
            {
                newButton.onClick.AddListener(() => OnClickAttackPunchlinening(newButton));
            }
            newButton.transform.localPosition = parent.localPosition;
            newButton.transform.SetParent(transform, false);
        }
    }
    /// <summary>
    /// Handles one attack click under Hayping. Checks run in a fixed order: step and completion of
    /// the first positive pattern, then of the second, then of the negative one, so one icon can
    /// advance several sequences at once. CalculateScore records whether anything matched, and only
    /// a click that matched nothing banks the chain. Afterwards the labels are rebuilt, the button
    /// is destroyed and the speech line advances.
    /// </summary>
    private void OnClickAttackHayping(Button id_)
    {
        bool CalculateScore = false;
        int id = id_.GetComponent<id>().ID;


        //Действия при нажатии на 1 паттерн
        if (id == patternPositiv1[positivIndex1] && patternPositiv1.Count > positivIndex1)
        {
            Debug.Log("added to positiv 1");
            Chain.gameObject.SetActive(true);
            flame.SetActive(true);
            // Int Random.Range excludes the upper bound. With avengerPlayer 60 this is Range(10,
            // 12), adding 10 or 11 to the chain.
            chainScoreHaping += UnityEngine.Random.Range(avengerPlayer / 6, avengerPlayer / 5);
            // A matching icon moves the cursor, and a non-matching one leaves it, so a sequence
            // survives clicks on other icons. With {3, 1, 3}, clicking 3, then 1, then 3 takes the
            // cursor to 3 and triggers the completion block.
            positivIndex1++;
            Chain.text = chainScoreHaping.ToString("F0");
            sourcedec.PlayOneShot(incAudio, 0.1f);
            CalculateScore = true;

        }
        // The completion check runs right after the step, so the click that supplies the last icon
        // earns the bonus and resets the cursor to 0.
        if (patternPositiv1.Count == positivIndex1)
        {
            Debug.Log("Ochistka positiv 1");
            Image go = Instantiate(goodEffect, id_.transform.parent, false);
            go.GetComponent<RectTransform>().localPosition = id_.GetComponent<RectTransform>().localPosition;
            positivIndex1 = 0;
            // Completion bonus of half the average up to just under the full average: with
            // avengerPlayer 40, between 20 and 39.
            chainScoreHaping += UnityEngine.Random.Range(avengerPlayer / 2, avengerPlayer);
            Chain.text = chainScoreHaping.ToString("F0");
            sourcedec.PlayOneShot(incAudio, 0.35f);
            CalculateScore = true;

            // A completed pattern also raises the opponent's proebalEnyScr. It reduces the
            // player's proebalPlrScr only when that value is above zero.
            proebalEnyScr += UnityEngine.Random.Range(avengerEnamy / 10, avengerEnamy / 9);
            if (proebalPlrScr > 0)
                proebalPlrScr -= UnityEngine.Random.Range(avengerPlayer / 10, avengerPlayer / 9);

            enamyClone.GetComponent<Animator>().SetTrigger("B");
            enamyClone.GetComponent<Animator>().SetTrigger("I");
            sudiClone.GetComponent<Animator>().SetTrigger("Y");
        }

        //Действия при нажатии на 2 паттерн
        if (id == patternPositiv2[positivIndex2] && patternPositiv2.Count > positivIndex2)
        {
            Debug.Log("added to positiv 2");
            Chain.gameObject.SetActive(true);
            flame.SetActive(true);
            chainScoreHaping += UnityEngine.Random.Range(avengerPlayer / 7, avengerPlayer / 5);
            positivIndex2++;
            Chain.text = chainScoreHaping.ToString("F0");
            sourcedec.PlayOneShot(incAudio, 0.1f);
            CalculateScore = true;
        }
        // The second pattern's completion. In Hayping its bonus matches the first pattern's, but
        // its reduction of proebalPlrScr is larger (avengerPlayer/8 to /6).
        if (patternPositiv2.Count == positivIndex2)
        {
            Debug.Log("INCREAZING");
            Image go = Instantiate(goodEffect, id_.transform.parent, false);
            go.GetComponent<RectTransform>().localPosition = id_.GetComponent<RectTransform>().localPosition;
            positivIndex2 = 0;
            chainScoreHaping += UnityEngine.Random.Range(avengerPlayer / 2, avengerPlayer );
            sourceinc.PlayOneShot(incAudio, 0.35f);
            Chain.text = chainScoreHaping.ToString("F0");
            CalculateScore = true;

            proebalEnyScr += UnityEngine.Random.Range(avengerEnamy / 10, avengerEnamy / 9);
            if (proebalPlrScr > 0)
                proebalPlrScr -= UnityEngine.Random.Range(avengerPlayer / 8, avengerPlayer / 6);

            enamyClone.GetComponent<Animator>().SetTrigger("B");
            enamyClone.GetComponent<Animator>().SetTrigger("I");
            sudiClone.GetComponent<Animator>().SetTrigger("Y");
        }
       


        //Действия при нажатии на негативные паттерны
        if (id == patternNegativ[negativIndex1] && patternNegativ.Count > negativIndex1)
        {
            Debug.Log("negativ");
            negativIndex1++;
            sourcedec.PlayOneShot(decAudio, 0.35f);
            CalculateScore = true;

            // Each negative icon adds a share of the player's own zashloPlrScr to proebalPlrScr,
            // so the penalty grows with points already landed. With zashloPlrScr 80 this is
            // Range(8, 10), adding 8 or 9.
            proebalPlrScr += UnityEngine.Random.Range(zashloPlrScr / 10, zashloPlrScr / 8);
            zashloEnyScr += UnityEngine.Random.Range(avengerEnamy / 9, avengerEnamy / 8);



        }


        // Completing the negative pattern takes avengerPlayer/6 to /5 off zashloPlrScr and resets
        // both positive cursors, but leaves chainScoreHaping and the Chain label as they are.
        // Because the following else-if belongs to this if, a completed negative pattern never
        // also counts as a plain click.
        if (patternNegativ.Count == negativIndex1)
        {
            Debug.Log("pizda negati");
            negativIndex1 = 0;
            zashloPlrScr -= UnityEngine.Random.Range(avengerPlayer / 6, avengerPlayer / 5);
            if (Chain.gameObject.activeSelf)
                StartCoroutine(FadeOutEnamy());
            sourcedec.PlayOneShot(decAudio, 0.35f);
            CalculateScore = true;
            positivIndex1 = 0;
            positivIndex2 = 0;

            playerClone.GetComponent<Animator>().SetTrigger("B");
            playerClone.GetComponent<Animator>().SetTrigger("A");
            Camera.main.GetComponent<Animator>().SetTrigger("B");
            sudiClone.GetComponent<Animator>().SetTrigger("Y");

        }

        //Действия при нажатии на пустую клетку     
        else if (CalculateScore == false)
        {
            // Plain click, meaning nothing matched. It skips one extra speech line and closes any
            // running chain, banking chainScoreHaping into zashloPlrScr.
            Debug.Log("proste najatie");
            currentLineP++;
            sourcedec.PlayOneShot(incAudio, 0.03f);
            if (Chain.gameObject.activeSelf)
                StartCoroutine(FadeOutPlayer());
            Chain.gameObject.SetActive(false);
            flame.SetActive(false);

            if (chainScoreHaping > 0)
            {
                Debug.Log("POSLE NEZAVERSHONNOY CEPOCHKI");
                // Random.Range(1, 3) gives 1 or 2 extra points for closing the chain.
                zashloPlrScr += UnityEngine.Random.Range(1, 3);
                // r is 1 to 3, so the split branch below runs on one plain click in three on
                // average.
                int r = UnityEngine.Random.Range(1, 4);

                if (r == 2)
                {
                    // The share is 5 to 14 percent, using integer division. A chain of 40 at 10
                    // percent gives 4, so zashloPlrScr gains 36 and proebalEnyScr gains 4.
                    int procent = chainScoreHaping * UnityEngine.Random.Range(5, 15) / 100;
                    Debug.Log("procent " + procent + "chainScoreHaping " + chainScoreHaping);
                    zashloPlrScr += chainScoreHaping - procent;
                    proebalEnyScr += procent;
                    // Computed after the chain was added, so the zashloPlrScr share taken here
                    // includes the banked chain.
                    proebalPlrScr += UnityEngine.Random.Range(zashloPlrScr / 8, zashloPlrScr / 6);
                }
                else
                {
                    // In the other two cases out of three, the whole chain is banked.
                    zashloPlrScr += chainScoreHaping;
                }
                chainScoreHaping = 0;
                ScoreP.GetComponent<Animator>().SetTrigger("Y");
            }
        }
      
        // Both labels are rebuilt after every click so they reflect all the changes above.
        CalculateScore = false;
        playerScore.text = "<color=green>" + zashloPlrScr + "</color> / <color=red>" + proebalPlrScr  + "</color>";
        enamyScore.text = "<color=red>" + proebalEnyScr + "</color> / <color=green>" + zashloEnyScr+ "</color>";
        // The clicked button is destroyed whatever matched; Destroy takes effect at the end of the
        // frame.
        Destroy(id_.gameObject);
        playerClone.GetComponent<Animator>().SetTrigger("A");
        enamyClone.GetComponent<Animator>().SetTrigger("I");
        if (currentLineP < piecesPlayer.GetLength(0))
        {
            panchText.text = piecesPlayer[currentLineP];
        }
        else
        {
            currentLineP = 0;
            panchText.text = piecesPlayer[currentLineP];
        }

        if (currentLineP + 1 < maxLengthP)
        {
            currentLineP++;
            panchText.text = piecesPlayer[currentLineP];
        }
        else
        {
            currentLineP = 0;
            panchText.text = piecesPlayer[currentLineP];
        }
    }
    /// <summary>
    /// Name dropping attack click, with the same order and structure as OnClickAttackHayping; only
    /// the ranges differ. Steps add avengerPlayer/8 to /7 to the chain, and completions add
    /// avengerPlayer/3 up to just under avengerPlayer. Opponent gains and penalty shares use the
    /// divisors shown in each block.
    /// </summary>
    private void OnClickAttackName_dropping(Button id_)
    {
        Debug.Log("Ne realizovano");
        bool CalculateScore = false;
        int id = id_.GetComponent<id>().ID;


        //Действия при нажатии на 1 паттерн
        if (id == patternPositiv1[positivIndex1] && patternPositiv1.Count > positivIndex1)
        {
            Debug.Log("added to positiv 1");
            Chain.gameObject.SetActive(true);
            flame.SetActive(true);
            chainScoreHaping += UnityEngine.Random.Range(avengerPlayer / 8, avengerPlayer / 7);
            positivIndex1++;
            Chain.text = chainScoreHaping.ToString("F0");
            sourcedec.PlayOneShot(incAudio, 0.1f);
            CalculateScore = true;

        }
        if (patternPositiv1.Count == positivIndex1)
        {
            Debug.Log("Ochistka positiv 1");
            Image go = Instantiate(goodEffect, id_.transform.parent, false);
            go.GetComponent<RectTransform>().localPosition = id_.GetComponent<RectTransform>().localPosition;
            positivIndex1 = 0;
            chainScoreHaping += UnityEngine.Random.Range(avengerPlayer / 3, avengerPlayer);
            Chain.text = chainScoreHaping.ToString("F0");
            sourcedec.PlayOneShot(incAudio, 0.35f);
            CalculateScore = true;

            proebalEnyScr += UnityEngine.Random.Range(avengerEnamy / 9, avengerEnamy / 8);
            if (proebalPlrScr > 0)
                proebalPlrScr -= UnityEngine.Random.Range(avengerPlayer / 9, avengerPlayer / 8);

            enamyClone.GetComponent<Animator>().SetTrigger("B");
            enamyClone.GetComponent<Animator>().SetTrigger("I");
            sudiClone.GetComponent<Animator>().SetTrigger("Y");
        }

        //Действия при нажатии на 2 паттерн
        if (id == patternPositiv2[positivIndex2] && patternPositiv2.Count > positivIndex2)
        {
            Debug.Log("added to positiv 2");
            Chain.gameObject.SetActive(true);
            flame.SetActive(true);
            chainScoreHaping += UnityEngine.Random.Range(avengerPlayer / 8, avengerPlayer / 7);
            positivIndex2++;
            Chain.text = chainScoreHaping.ToString("F0");
            sourcedec.PlayOneShot(incAudio, 0.1f);
            CalculateScore = true;
        }
        if (patternPositiv2.Count == positivIndex2)
        {
            Debug.Log("INCREAZING");
            Image go = Instantiate(goodEffect, id_.transform.parent, false);
            go.GetComponent<RectTransform>().localPosition = id_.GetComponent<RectTransform>().localPosition;
            positivIndex2 = 0;
            chainScoreHaping += UnityEngine.Random.Range(avengerPlayer / 3, avengerPlayer);
            sourceinc.PlayOneShot(incAudio, 0.35f);
            Chain.text = chainScoreHaping.ToString("F0");
            CalculateScore = true;

            proebalEnyScr += UnityEngine.Random.Range(avengerEnamy / 9, avengerEnamy / 8);
            if (proebalPlrScr > 0)
                proebalPlrScr -= UnityEngine.Random.Range(avengerPlayer / 8, avengerPlayer / 6);

            enamyClone.GetComponent<Animator>().SetTrigger("B");
            enamyClone.GetComponent<Animator>().SetTrigger("I");
            sudiClone.GetComponent<Animator>().SetTrigger("Y");
        }



        //Действия при нажатии на негативные паттерны
        if (id == patternNegativ[negativIndex1] && patternNegativ.Count > negativIndex1)
        {
            Debug.Log("negativ");
            negativIndex1++;
            sourcedec.PlayOneShot(decAudio, 0.35f);
            CalculateScore = true;

            // Negative steps here cost a larger share, zashloPlrScr/7 to /6. With zashloPlrScr 84
            // that is Range(12, 14), adding 12 or 13.
            proebalPlrScr += UnityEngine.Random.Range(zashloPlrScr / 7, zashloPlrScr / 6);
            zashloEnyScr += UnityEngine.Random.Range(avengerEnamy / 8, avengerEnamy / 7);



        }


        // As in the Hayping handler, the else-if below belongs to this completion check, so
        // completing the negative pattern skips the plain-click branch.
        if (patternNegativ.Count == negativIndex1)
        {
            Debug.Log("pizda negati");
            negativIndex1 = 0;
            zashloPlrScr -= UnityEngine.Random.Range(avengerPlayer / 6, avengerPlayer / 5);
            if (Chain.gameObject.activeSelf)
                StartCoroutine(FadeOutEnamy());
            sourcedec.PlayOneShot(decAudio, 0.35f);
            CalculateScore = true;
            positivIndex1 = 0;
            positivIndex2 = 0;

            playerClone.GetComponent<Animator>().SetTrigger("B");
            playerClone.GetComponent<Animator>().SetTrigger("A");
            Camera.main.GetComponent<Animator>().SetTrigger("B");
            sudiClone.GetComponent<Animator>().SetTrigger("Y");

        }
 
        //Действия при нажатии на пустую клетку     
        else if (CalculateScore == false)
        {
            // Plain-click banking works as in the Hayping handler: 1 or 2 extra points, and in one
            // click out of three a 5 to 14 percent split.
            Debug.Log("proste najatie");
            currentLineP++;
            sourcedec.PlayOneShot(incAudio, 0.03f);
            if (Chain.gameObject.activeSelf)
                StartCoroutine(FadeOutPlayer());
            Chain.gameObject.SetActive(false);
            flame.SetActive(false);

            if (chainScoreHaping > 0)
            {
                Debug.Log("POSLE NEZAVERSHONNOY CEPOCHKI");
                zashloPlrScr += UnityEngine.Random.Range(1, 3);
                int r = UnityEngine.Random.Range(1, 4);

                if (r == 2)
                {
                    int procent = chainScoreHaping * UnityEngine.Random.Range(5, 15) / 100;
                    Debug.Log("procent " + procent + "chainScoreHaping " + chainScoreHaping);
                    zashloPlrScr += chainScoreHaping - procent;
                    proebalEnyScr += procent;
                    proebalPlrScr += UnityEngine.Random.Range(zashloPlrScr / 8, zashloPlrScr / 6);
                }
                else
                {
                    zashloPlrScr += chainScoreHaping;
                }
                chainScoreHaping = 0;
                ScoreP.GetComponent<Animator>().SetTrigger("Y");
            }
        }

        CalculateScore = false;
        playerScore.text = "<color=green>" + zashloPlrScr + "</color> / <color=red>" + proebalPlrScr + "</color>";
        enamyScore.text = "<color=red>" + proebalEnyScr + "</color> / <color=green>" + zashloEnyScr + "</color>";
        Destroy(id_.gameObject);
        playerClone.GetComponent<Animator>().SetTrigger("A");
        enamyClone.GetComponent<Animator>().SetTrigger("I");
        if (currentLineP < piecesPlayer.GetLength(0))
        {
            panchText.text = piecesPlayer[currentLineP];
        }
        else
        {
            currentLineP = 0;
            panchText.text = piecesPlayer[currentLineP];
        }

        if (currentLineP + 1 < maxLengthP)
        {
            currentLineP++;
            panchText.text = piecesPlayer[currentLineP];
        }
        else
        {
            currentLineP = 0;
            panchText.text = piecesPlayer[currentLineP];
        }
    }
    /// <summary>
    /// Punchlinening attack click, with the same flow and ranges as OnClickAttackHayping. The one
    /// difference is that completing the second positive pattern adds avengerPlayer/4 up to just
    /// under avengerPlayer, instead of starting from avengerPlayer/2.
    /// </summary>
    private void OnClickAttackPunchlinening(Button id_)
    {
        bool CalculateScore = false;
        int id = id_.GetComponent<id>().ID;



        //Действия при нажатии на 1 паттерн
        if (id == patternPositiv1[positivIndex1] && patternPositiv1.Count > positivIndex1)
        {
            Debug.Log("added to positiv 1");
            Chain.gameObject.SetActive(true);
            flame.SetActive(true);
            chainScoreHaping += UnityEngine.Random.Range(avengerPlayer / 6, avengerPlayer / 5);
            positivIndex1++;
            Chain.text = chainScoreHaping.ToString("F0");
            sourcedec.PlayOneShot(incAudio, 0.1f);
            CalculateScore = true;

        }
        if (patternPositiv1.Count == positivIndex1)
        {
            Debug.Log("Ochistka positiv 1");
            Image go = Instantiate(goodEffect, id_.transform.parent, false);
            go.GetComponent<RectTransform>().localPosition = id_.GetComponent<RectTransform>().localPosition;
            positivIndex1 = 0;
            chainScoreHaping += UnityEngine.Random.Range(avengerPlayer / 2, avengerPlayer);
            Chain.text = chainScoreHaping.ToString("F0");
            sourcedec.PlayOneShot(incAudio, 0.35f);
            CalculateScore = true;

            proebalEnyScr += UnityEngine.Random.Range(avengerEnamy / 10, avengerEnamy / 9);
            if (proebalPlrScr > 0)
                proebalPlrScr -= UnityEngine.Random.Range(avengerPlayer / 10, avengerPlayer / 9);

            enamyClone.GetComponent<Animator>().SetTrigger("B");
            enamyClone.GetComponent<Animator>().SetTrigger("I");
            sudiClone.GetComponent<Animator>().SetTrigger("Y");
        }

        //Действия при нажатии на 2 паттерн
        if (id == patternPositiv2[positivIndex2] && patternPositiv2.Count > positivIndex2)
        {
            Debug.Log("added to positiv 2");
            Chain.gameObject.SetActive(true);
            flame.SetActive(true);
            chainScoreHaping += UnityEngine.Random.Range(avengerPlayer / 7, avengerPlayer / 5);
            positivIndex2++;
            Chain.text = chainScoreHaping.ToString("F0");
            sourcedec.PlayOneShot(incAudio, 0.1f);
            CalculateScore = true;
        }
        if (patternPositiv2.Count == positivIndex2)
        {
            Debug.Log("INCREAZING");
            Image go = Instantiate(goodEffect, id_.transform.parent, false);
            go.GetComponent<RectTransform>().localPosition = id_.GetComponent<RectTransform>().localPosition;
            positivIndex2 = 0;
            // A lower minimum than the first pattern's bonus: with avengerPlayer 40 the range is
            // 10 to 39, against 20 to 39.
            chainScoreHaping += UnityEngine.Random.Range(avengerPlayer / 4, avengerPlayer);
            sourceinc.PlayOneShot(incAudio, 0.35f);
            Chain.text = chainScoreHaping.ToString("F0");
            CalculateScore = true;

            proebalEnyScr += UnityEngine.Random.Range(avengerEnamy / 10, avengerEnamy / 9);
            if (proebalPlrScr > 0)
                proebalPlrScr -= UnityEngine.Random.Range(avengerPlayer / 8, avengerPlayer / 6);

            enamyClone.GetComponent<Animator>().SetTrigger("B");
            enamyClone.GetComponent<Animator>().SetTrigger("I");
            sudiClone.GetComponent<Animator>().SetTrigger("Y");
        }



        //Действия при нажатии на негативные паттерны
        if (id == patternNegativ[negativIndex1] && patternNegativ.Count > negativIndex1)
        {
            Debug.Log("negativ");
            negativIndex1++;
            sourcedec.PlayOneShot(decAudio, 0.35f);
            CalculateScore = true;

            proebalPlrScr += UnityEngine.Random.Range(zashloPlrScr / 10, zashloPlrScr / 8);
            zashloEnyScr += UnityEngine.Random.Range(avengerEnamy / 9, avengerEnamy / 8);



        }

        // Completion of the negative pattern. As in the other handlers, chainScoreHaping is kept.
        if (patternNegativ.Count == negativIndex1)
        {
            Debug.Log("pizda negati");
            negativIndex1 = 0;
            zashloPlrScr -= UnityEngine.Random.Range(avengerPlayer / 6, avengerPlayer / 5);
            if (Chain.gameObject.activeSelf)
                StartCoroutine(FadeOutEnamy());
            sourcedec.PlayOneShot(decAudio, 0.35f);
            CalculateScore = true;
            positivIndex1 = 0;
            positivIndex2 = 0;

            playerClone.GetComponent<Animator>().SetTrigger("B");
            playerClone.GetComponent<Animator>().SetTrigger("A");
            Camera.main.GetComponent<Animator>().SetTrigger("B");
            sudiClone.GetComponent<Animator>().SetTrigger("Y");

        }

        //Действия при нажатии на пустую клетку     
        else if (CalculateScore == false)
        {
            Debug.Log("proste najatie");
            currentLineP++;
            sourcedec.PlayOneShot(incAudio, 0.03f);
            if (Chain.gameObject.activeSelf)
                StartCoroutine(FadeOutPlayer());
            Chain.gameObject.SetActive(false);
            flame.SetActive(false);

            if (chainScoreHaping > 0)
            {
                Debug.Log("POSLE NEZAVERSHONNOY CEPOCHKI");
                zashloPlrScr += UnityEngine.Random.Range(1, 3);
                int r = UnityEngine.Random.Range(1, 4);

                if (r == 2)
                {
                    int procent = chainScoreHaping * UnityEngine.Random.Range(5, 15) / 100;
                    Debug.Log("procent " + procent + "chainScoreHaping " + chainScoreHaping);
                    zashloPlrScr += chainScoreHaping - procent;
                    proebalEnyScr += procent;
                    proebalPlrScr += UnityEngine.Random.Range(zashloPlrScr / 8, zashloPlrScr / 6);
                }
                else
                {
                    zashloPlrScr += chainScoreHaping;
                }
                chainScoreHaping = 0;
                ScoreP.GetComponent<Animator>().SetTrigger("Y");
            }
        }

        CalculateScore = false;
        playerScore.text = "<color=green>" + zashloPlrScr + "</color> / <color=red>" + proebalPlrScr + "</color>";
        enamyScore.text = "<color=red>" + proebalEnyScr + "</color> / <color=green>" + zashloEnyScr + "</color>";
        Destroy(id_.gameObject);
        playerClone.GetComponent<Animator>().SetTrigger("A");
        enamyClone.GetComponent<Animator>().SetTrigger("I");
        // The same two-step line advance as in the other attack handlers.
        if (currentLineP < piecesPlayer.GetLength(0))
        {
            panchText.text = piecesPlayer[currentLineP];
        }
        else
        {
            currentLineP = 0;
            panchText.text = piecesPlayer[currentLineP];
        }

        if (currentLineP + 1 < maxLengthP)
        {
            currentLineP++;
            panchText.text = piecesPlayer[currentLineP];
        }
        else
        {
            currentLineP = 0;
            panchText.text = piecesPlayer[currentLineP];
        }
    }
    /// <summary>
    /// Handles a click on a defence button. A forbidden icon (any entry of patternNegativ) costs
    /// points, and the next icon of patternDefender advances defence progress; completing
    /// patternDefender ends any opponent surge. A click that does neither only plays a cue and
    /// animations.
    /// </summary>
    private void OnClickProtection(Button id_)
    {
        bool CalculateScore = false;
        int id = id_.GetComponent<id>().ID;
        //Действия при нажатии на запрещеный паттерн
        foreach (var item in patternNegativ)
        {
            // Checked against every entry, so an icon listed twice in patternNegativ would apply
            // the penalty twice.
            if (id == item)
            {
                Debug.Log("нажал на запрещенный символ");
                sourceinc.PlayOneShot(decAudio, 0.15f);
                ScoreE.GetComponent<Animator>().SetTrigger("Y");
                ScoreP.GetComponent<Animator>().SetTrigger("Y");
                sudiClone.GetComponent<Animator>().SetTrigger("Y");
                playerClone.GetComponent<Animator>().SetTrigger("B");
                playerClone.GetComponent<Animator>().SetTrigger("I");
                // The camera shake trigger is set only when the camera Animator is not already
                // transitioning through a state named B.
                if (!Camera.main.GetComponent<Animator>().GetAnimatorTransitionInfo(0).IsName("B"))
                Camera.main.GetComponent<Animator>().SetTrigger("B");
                // A fixed opponent gain of a third of avengerEnamy (integer division: 40 gives
                // 13), plus a random penalty for the player.
                zashloEnyScr += avengerEnamy / 3;
                proebalPlrScr += UnityEngine.Random.Range(avengerPlayer / 4, avengerPlayer / 3);

                CalculateScore = true;
            }
        }
        
        // Bounds are checked before indexing, and a wrong icon leaves defenderIndex alone.
        // Hayping's {7, 7} needs two presses of icon 7.
        if (patternDefender.Count > defenderIndex && id == patternDefender[defenderIndex])
        {
            Debug.Log("ADD DEFENDER LIST");
            defenderIndex++;
            sourceinc.PlayOneShot(incAudio, 0.03f);
            proebalEnyScr += UnityEngine.Random.Range(avengerEnamy / 10, avengerEnamy / 9);
            CalculateScore = true;
        }

        // Completion resets the cursor and cancels a surge: inCuraj goes false and chainEnamy is
        // zeroed, so points the opponent had gathered in the surge are dropped rather than banked.
        if (patternDefender.Count == defenderIndex)
        {
            Debug.Log("ЗАЩИТИЛ УРААААААААААААААААА");
            Image go = Instantiate(goodEffect, id_.transform.parent, false);
            go.GetComponent<RectTransform>().localPosition = id_.GetComponent<RectTransform>().localPosition;
            defenderIndex = 0;
            inCuraj = false;
            sourceinc.PlayOneShot(incAudio, 0.1f);
            chainEnamy = 0;
            if (Chain.gameObject.activeSelf)
                StartCoroutine(FadeOutPlayer());
            ScoreP.GetComponent<Animator>().SetTrigger("Y");
            
            sudiClone.GetComponent<Animator>().SetTrigger("Y");
            enamyClone.GetComponent<Animator>().SetTrigger("B");
            enamyClone.GetComponent<Animator>().SetTrigger("A");

            // Chain and flame are shared with the opponent's surge display, so they are hidden
            // here as well.
            if (flame.activeSelf)
            {
                StartCoroutine(FadeOutPlayer());
                Chain.gameObject.SetActive(false);
                flame.SetActive(false);
            }
            // Completion pays the full avengerPlayer into zashloPlrScr and adds avengerEnamy/6 to
            // /5 to proebalEnyScr.
            zashloPlrScr += avengerPlayer;
            proebalEnyScr += UnityEngine.Random.Range(avengerEnamy / 6, avengerEnamy / 5);
            CalculateScore = true;
        }




        if (CalculateScore == false)
        {
            // Random.Range(1, 2) on ints always returns 1, so these two lines leave zashloEnyScr
            // unchanged.
            zashloEnyScr -= UnityEngine.Random.Range(1, 2);
            zashloEnyScr += UnityEngine.Random.Range(1, 2);
            sourceinc.PlayOneShot(incAudio, 0.1f);
            playerClone.GetComponent<Animator>().SetTrigger("I");
            enamyClone.GetComponent<Animator>().SetTrigger("A");
        }
        CalculateScore = false;
        playerScore.text = "<color=green>" + zashloPlrScr + "</color> / <color=red>" + proebalPlrScr  + "</color>";
        enamyScore.text = "<color=red>" + proebalEnyScr + "</color> / <color=green>" + zashloEnyScr+ "</color>";
        Destroy(id_.gameObject);
    }

    /// <summary>
    /// Opponent loop for defence rounds, started by IntroTimer and kept in EnemyAttackCoroutine.
    /// Each pass adds opponent points, refreshes the label, waits 1.3 to 2.1 seconds and moves the
    /// opponent's speech line. It keeps running through the following intro and is stopped when an
    /// attack round begins, or by Restart, Exit or EndGameplay.
    /// </summary>
    IEnumerator EnamyAttack()
    {
        while (true)
        {
            // During a surge, each pass grows chainEnamy until chainEnamyTimer runs out, then
            // banks the whole total into zashloEnyScr.
            if (inCuraj)
            {
                Chain.gameObject.SetActive(true);
                flame.SetActive(true);
                // Adds avengerEnamy divided by a divisor between a quarter and a third of itself.
                // With avengerEnamy 40 the divisor is 10 to 12, so each pass adds 3 or 4.
                chainEnamy += avengerEnamy / UnityEngine.Random.Range(avengerEnamy / 4, avengerEnamy / 3);
                Chain.text = chainEnamy.ToString("F0");
                chainEnamyTimer -= 0.15f;

                // Seven passes end a surge. Its points then move to zashloEnyScr, and the shared
                // Chain and flame are hidden.
                if (chainEnamyTimer <= 0)
                {
                    StartCoroutine(FadeOutEnamy());
                    zashloEnyScr += chainEnamy;
                    chainEnamy = 0;
                    ScoreE.GetComponent<Animator>().SetTrigger("Y");
                    sudiClone.GetComponent<Animator>().SetTrigger("Y");
                    playerClone.GetComponent<Animator>().SetTrigger("B");
                    playerClone.GetComponent<Animator>().SetTrigger("I");
                    inCuraj = false;
                    sourcedec.PlayOneShot(decAudio, 0.1f);
                    Chain.gameObject.SetActive(false);
                    flame.SetActive(false);
                }
            }
            else
            {
                // rrr is 1 to 5 because the int maximum is excluded. 1 gives avengerEnamy/6 to /5,
                // 2 to 4 give /4 to /3, and 5 gives /3 to /2 and starts a surge, so about one pass
                // in five begins one.
                int rrr = UnityEngine.Random.Range(1, 6);
                if (rrr == 0 || rrr == 1) 
                {
                    zashloEnyScr += UnityEngine.Random.Range(avengerEnamy / 6, avengerEnamy / 5);
                }
                switch (rrr)
                {
                    case 2:
                    case 3:
                    case 4:
                         zashloEnyScr += UnityEngine.Random.Range(avengerEnamy / 4, avengerEnamy / 3);
                        break;
                }
                if (rrr == 5)
                {
                    zashloEnyScr += UnityEngine.Random.Range(avengerEnamy / 3, avengerEnamy / 2);
                    ScoreE.GetComponent<Animator>().SetTrigger("Y");
                    sudiClone.GetComponent<Animator>().SetTrigger("Y");
                    playerClone.GetComponent<Animator>().SetTrigger("B");
                    playerClone.GetComponent<Animator>().SetTrigger("I");
                    if (!Camera.main.GetComponent<Animator>().GetAnimatorTransitionInfo(0).IsName("B"))
                    Camera.main.GetComponent<Animator>().SetTrigger("B");
                    // Each surge starts with a full budget of 1.
                    chainEnamyTimer = 1;
                    inCuraj = true;
                }
            }
            enamyScore.text = "<color=red>" + proebalEnyScr + "</color> / <color=green>" + zashloEnyScr + "</color>";
            // Float Random.Range includes both ends. WaitForSeconds uses scaled time, so a pause
            // stops the loop at this point.
            yield return new WaitForSeconds(UnityEngine.Random.Range(1.3f, 2.1f));
            // Shows the line at currentLineE when it is in range; otherwise it resets the cursor
            // without showing anything this pass. Then the cursor moves on: with three lines it
            // runs 0, 1, 2, 3, and at 3 it is reset to 0 and advanced to 1.
            Debug.Log("VRAG ATAKUET");


            //Обнуление текста
            if (currentLineE < piecesEnamy.GetLength(0))
            {
                panchText.text = piecesEnamy[currentLineE];
            }
            else
            {
                currentLineE = 0;
            }
            if (currentLineE <= maxLengthE)
            {
                currentLineE++;
            }
            else
            {
                currentLineE = 0;
            }

        }
    }
    /// <summary>
    /// Round clock, started by name from IntroTimer. Each second it counts roundTime down. At zero
    /// it banks the player's chain, resets the per-round state, flips result so the next round
    /// swaps sides, removes buttons, restarts IntroTimer and stops itself; after the round that
    /// makes currentRound exceed maxRound, it also ends the match.
    /// </summary>
    IEnumerator Timer()//Время раунда
    {
        currentTextround.text = "Round: " + currentRound + "/4";
        while (true)
        {
            // Decremented before the first wait, so 59 shows at once and 0 is reached 59 seconds
            // after the start.
            roundTime--;
            roundTimer.text = roundTime.ToString("F0");
            // The warning cue plays on each of the last six ticks, from 5 down to 0.
            if (roundTime <= 5)
            {
                sourceOutTime.PlayOneShot(outTimeAudio, 0.1f);
            }
            if (roundTime <= 0)
            {
                // An unfinished chain is banked whole, without the random split used on a plain
                // click.
                if (chainScoreHaping != 0)
                {
                    zashloPlrScr += chainScoreHaping;
                }
                defenderIndex = 0;
                positivIndex1 = 0;
                positivIndex2 = 0;
                negativIndex1 = 0;
                chainScoreHaping = 0;
                Camera.main.GetComponent<Animator>().SetTrigger("N");
                // Flipping here makes rounds alternate between attack and defence.
                result = !result;

                playerClone.GetComponent<Animator>().SetTrigger("I");
                enamyClone.GetComponent<Animator>().SetTrigger("I");

                Chain.gameObject.SetActive(false);
                flame.SetActive(false);
                positivIndex1 = 0; positivIndex2 = 0; negativIndex1 = 0; chainScoreHaping = 0;
                inCuraj = false;
                roundTime = 60;
                introTime = 4;
                // CancelInvoke ends ButtonSpovner's repeat, so no buttons appear during the intro.
                CancelInvoke();
                // Buttons are removed by tag, so the hint panel and other children of this
                // transform stay.
                foreach (Transform child in transform)
                {
                    if (child.gameObject.tag == "ButtonForGamePlay")
                    {
                        Destroy(child.gameObject);
                    }
                }
                roundTimer.transform.parent.GetComponent<Animator>().SetTrigger("B");
                // The next intro starts before the end-of-match check; EndGameplay stops it again
                // by name when the match is over.
                StartCoroutine("IntroTimer");
                
                // Stopping by name from inside means this coroutine does not resume after its
                // current yield.
                StopCoroutine("Timer");
                GetComponent<Animator>().SetTrigger("Off");
                punchTextImage.GetComponent<Animator>().SetTrigger("Off");
                sourceVoises.Stop();
                sourceOutTime.Stop();
                // With maxRound 3 this holds when the fourth round ends. EndGameplay runs first,
                // then the round count and label are cleared.
                if (currentRound > maxRound)
                {
                    EndGameplay();
                    currentRound = 0;
                    currentTextround.text = string.Empty;
                }
            }
            yield return new WaitForSeconds(1f);
        }

    }
    /// <summary>
    /// Pre-round countdown. Each second it blanks the speech line, counts introTime down and shows
    /// whether the player defends or attacks. Once introTime drops below 0 it starts the round:
    /// Timer, the button spawner, animator triggers, the round number, either starting or stopping
    /// EnamyAttack, and the hint panel.
    /// </summary>
    private IEnumerator IntroTimer()
    {

        sourceBeet.Play();
        currentTextround.text = string.Empty;
        while (true)
        {
            panchText.text = string.Empty;

            introTime--;
            if (introTime >= 1)
            {
                if (result) roundTimer.text = "Protect your anus: " + introTime.ToString("F0");
                else roundTimer.text = "You attack: " + introTime.ToString("F0");


            }
            else roundTimer.text = "Go!";
            // Starting Timer and the spawner here and stopping this coroutine by name hands
            // control over exactly once per round.
            if (introTime < 0)
            {
                panchText.gameObject.SetActive(true);
                roundTimer.transform.parent.GetComponent<Animator>().SetTrigger("S");
                StopCoroutine("IntroTimer");
                StartCoroutine("Timer");
                // The first button appears at once (delay 0), then one every 0.7 seconds, about 85
                // over a 59-second round.
                InvokeRepeating("ButtonSpovner", 0f, 0.7f);
                GetComponent<Animator>().SetTrigger("On");
                punchTextImage.GetComponent<Animator>().SetTrigger("On");
                // Incremented here, so Timer's end-of-match test sees the number of the round just
                // played.
                currentRound++;
                currentTextround.text = "Round: " + currentRound + "/4";
                // Attack round: any EnamyAttack left running from the previous defence round is
                // stopped.
                if (result == false)
                {
                    Debug.Log("ATTACK");
                    playerClone.GetComponent<Animator>().SetTrigger("A");
                    enamyClone.GetComponent<Animator>().SetTrigger("I");
                    if (EnemyAttackCoroutine != null)
                    {
                        StopCoroutine(EnemyAttackCoroutine);
                    }

                }
                else
                {
                    Debug.Log("Zachita");
                    playerClone.GetComponent<Animator>().SetTrigger("I");
                    enamyClone.GetComponent<Animator>().SetTrigger("A");
                    // Defence round: the handle is kept so later code can stop this instance.
                    EnemyAttackCoroutine = StartCoroutine(EnamyAttack());
                }
                sourceVoises.Play();
                // Built after the round type is known, because the hint shows different patterns
                // for attack and defence.
                PodskazkaCreate();
            }
            yield return new WaitForSeconds(1f);
        }
    }
    //Эффект запрещенного паттерна
    private IEnumerator FadeOutPlayer()
    {
        
        // Moves one circle effect from the Chain label to the player's score label over 0.5
        // seconds, then plays its D trigger and destroys it a second later. The tag lets Restart,
        // Exit and EndGameplay find and remove circles still in flight.
        GameObject effect = Instantiate(circle);
        effect.gameObject.tag = "circleblad";
        float elapsedTime = 0.0f;
        float time = 0.5f;
        while (elapsedTime < time)
        {
            // Both labels' screen positions are turned into world points every frame, so the path
            // follows the labels if they move.
            effect.transform.position = Vector3.Lerp(Camera.main.ScreenToWorldPoint(Chain.GetComponent<RectTransform>().position), Camera.main.ScreenToWorldPoint(playerScore.GetComponent<RectTransform>().position), (elapsedTime / time));
            // Time.deltaTime is 0 while Time.timeScale is 0, so a paused game freezes the circle
            // mid-flight.
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= time)
            {
                StopCoroutine(FadeOutPlayer());
                effect.GetComponent<Animator>().SetTrigger("D");
                Destroy(effect,1f);
            }
            yield return new WaitForEndOfFrame();
        }
    }
    /// <summary>
    /// The same flight as FadeOutPlayer, ending at the opponent's score label, with the clone
    /// destroyed 1.5 seconds after arrival.
    /// </summary>
    private IEnumerator FadeOutEnamy()
    {
        GameObject effect = Instantiate(circle);
        effect.gameObject.tag = "circleblad";
        float elapsedTime = 0.0f;
        float time = 0.5f;
        while (elapsedTime < time)
        {
            effect.transform.position = Vector3.Lerp(Camera.main.ScreenToWorldPoint(Chain.GetComponent<RectTransform>().position), Camera.main.ScreenToWorldPoint(enamyScore.GetComponent<RectTransform>().position), (elapsedTime / time));
            elapsedTime += Time.deltaTime;
            if (elapsedTime >= time)
            {
                StopCoroutine(FadeOutEnamy());
                effect.GetComponent<Animator>().SetTrigger("D");
                Destroy(effect, 1.5f);
            }
            yield return new WaitForEndOfFrame();
        }
    }
    // \__________ПАУЗА_____________//
    public void PauseGamePlay()
    {
        // Toggles pause. Time.timeScale 0 halts the WaitForSeconds coroutines and the repeating
        // spawner, disables each spawned button's Button component so clicks are ignored, and
        // pauses the beat and voices; the other branch undoes each step. Restart and Exit call it
        // once, so its effect depends on the state they are called from.
        pauseOFF = pauseOFF == true ? false : true;
        if (pauseOFF)
        {
            foreach (Transform child in transform)
            {
                if (child.gameObject.tag == "ButtonForGamePlay")

                {
                    child.GetComponent<Button>().enabled = true;
                }
            }
            sourceBeet.UnPause();
            sourceVoises.UnPause();
            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 0;
            foreach (Transform child in transform)
            {
                if (child.gameObject.tag == "ButtonForGamePlay")
                {
                    child.GetComponent<Button>().enabled = false;
                }
            }
            sourceBeet.Pause();
            sourceVoises.Pause();
        }
    }


    // РЕСТАРТ ИГРЫ 
    public void Restart()
    {
        // Starts the match over without recreating the characters. It clears buttons and circles,
        // stops the spawner, Timer, IntroTimer and any EnamyAttack, and zeroes all counters and
        // cursors. It then draws a new round type and starts IntroTimer; the final PauseGamePlay
        // call flips the pause state.
        currentTextround.text = string.Empty;
        // Set to 0 before IntroTimer runs, so the first round counts as 1.
        currentRound = 0;
        pausdebutton.gameObject.SetActive(false);

        foreach (Transform child in transform)
        {
            if (child.gameObject.tag == "ButtonForGamePlay")
            {
                Destroy(child.gameObject);
            }
        }
        GameObject[] trashCircles = GameObject.FindGameObjectsWithTag("circleblad");

        if (trashCircles.GetLength(0) > 0)
        {

            foreach (var item in trashCircles)
            {
                Destroy(item.gameObject);
            }
        }



        currentLineP = 0;
        currentLineE = 0;
        CancelInvoke();
        // Both were started by name, so they are stopped by name.
        StopCoroutine("Timer");
        StopCoroutine("IntroTimer");
        if (EnemyAttackCoroutine != null)
        {
            StopCoroutine(EnemyAttackCoroutine);
        }
        // The labels are written as zeros directly; the counters are zeroed just below.
        playerScore.text = "<color=green>" + 0 + "</color> / <color=red>" + 0  + "</color>";
        enamyScore.text = "<color=red>" + 0 + "</color> / <color=green>" + 0 + "</color>";

        zashloPlrScr = 0;
        proebalPlrScr = 0;
        zashloEnyScr = 0;
        proebalEnyScr = 0;

        defenderIndex = 0;
        positivIndex1 = 0; positivIndex2 = 0; negativIndex1 = 0; chainScoreHaping = 0;
        flame.SetActive(false);
        Chain.gameObject.SetActive(false);
        introTime = 4;
        roundTime = 60;
        GetComponent<Animator>().SetTrigger("Off");
        punchTextImage.GetComponent<Animator>().SetTrigger("Off");
        playerClone.GetComponent<Animator>().SetTrigger("I");
        enamyClone.GetComponent<Animator>().SetTrigger("I");
        System.Random rnd = new System.Random();
        result = rnd.Next(100) < 50 ? true : false;
        StartCoroutine("IntroTimer");
        roundTimer.transform.parent.GetComponent<Animator>().SetTrigger("B");
        // StartCoroutine above already ran IntroTimer up to its first yield, including its Play
        // call, so the beat is stopped and played again here to restart it from the beginning.
        sourceVoises.Stop();
        sourceBeet.Stop();
        sourceBeet.Play();
        PauseGamePlay();
    }
    // ВЫХОД ИЗ ИГРЫ 
    public void Exit()
    {
        // Leaves the battle for the hub. It clears buttons and circles, stops every coroutine on
        // this component, zeroes state and destroys the character clones. It then hides the battle
        // labels, calls Competition_Manager.Exit and deactivates the panel a second later.
        butmanAnturaj.SetActive(true);
        Debug.Log("Exit is presed");
        currentTextround.text = string.Empty;
        currentRound = 0;
        foreach (Transform child in transform)
        {
            if (child.gameObject.tag == "ButtonForGamePlay") Destroy(child.gameObject);
        }
        GameObject[] trashCircles = GameObject.FindGameObjectsWithTag("circleblad");

        if (trashCircles.GetLength(0) > 0)
        {

            foreach (var item in trashCircles)
            {
                Destroy(item.gameObject);
            }
        }
        currentLineP = 0;
        currentLineE = 0;
        CancelInvoke();
        // StopAllCoroutines comes before WaitAndCallback is started at the end, so that last
        // coroutine survives.
        StopAllCoroutines();
        // The labels take the current values before the counters are zeroed below.
        playerScore.text = "<color=green>" + zashloPlrScr + "</color> / <color=red>" + proebalPlrScr + "</color>";
        enamyScore.text = "<color=red>" + proebalEnyScr + "</color> / <color=green>" + zashloEnyScr + "</color>";
        ScoreE.SetActive(true);
        ScoreP.SetActive(true);
        roundTimer.transform.parent.gameObject.SetActive(true);
        roundTimer.gameObject.SetActive(true);
        flame.SetActive(false);
        zashloPlrScr = 0;
        proebalPlrScr = 0;
        zashloEnyScr = 0;
        proebalEnyScr = 0;
        defenderIndex = 0;
        positivIndex1 = 0; positivIndex2 = 0; negativIndex1 = 0; chainScoreHaping = 0;
        introTime = 4;
        roundTime = 60;
        PauseGamePlay();
        Debug.Log(enamy.gameObject.name);
        // Destroy is deferred to the end of the frame, so the Animator triggers set on the clones
        // further down still reach existing objects.
        Destroy(enamyClone);
        Destroy(playerClone);
        Destroy(sudiClone);
        Destroy(shadowClone);

        panchText.gameObject.SetActive(false);
        enamyScore.gameObject.SetActive(false);
        playerScore.gameObject.SetActive(false);
        //заставка
        club.GetComponent<AudioSource>().Play();
        ScoreE.SetActive(false);
        ScoreP.SetActive(false);
        enamyScore.gameObject.SetActive(true);
        playerScore.gameObject.SetActive(true);
        punchButton.gameObject.SetActive(true);
        Chain.text = string.Empty;
        Chain.gameObject.SetActive(false);
        pausdebutton.gameObject.SetActive(false);
        GetComponent<Animator>().SetTrigger("Off");
        punchTextImage.GetComponent<Animator>().SetTrigger("Off");
        punchTextImage.GetComponent<Animator>().SetTrigger("Off");
        playerClone.GetComponent<Animator>().SetTrigger("I");
        enamyClone.GetComponent<Animator>().SetTrigger("I");
        roundTimer.transform.parent.GetComponent<Animator>().SetTrigger("B");
        roundTimer.gameObject.SetActive(false);
        // Control returns to the manager here; the panel itself is switched off by
        // WaitAndCallback.
        com_manager.GetComponent<Competition_Manager>().Exit();
        sourceBeet.Stop();
        sourceVoises.Stop();
        // Deactivation waits one second of scaled time.
        StartCoroutine(WaitAndCallback(1));
    }
    /// <summary>
    /// Deactivating this object ends its coroutines and makes the next activation run OnEnable,
    /// which starts a fresh match.
    /// </summary>
    private IEnumerator WaitAndCallback(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        gameObject.SetActive(false);
        roundTimer.transform.parent.gameObject.SetActive(false);
    }
    /// <summary>
    /// Adds a new AudioSource component to this object on each call and returns it configured.
    /// Awake calls it once per clip.
    /// </summary>
    public AudioSource AddAudio(AudioClip clip, bool loop, bool playAwake, float vol)
    {
        AudioSource newAudio = gameObject.AddComponent<AudioSource>();
        newAudio.clip = clip;
        newAudio.loop = loop;
        newAudio.playOnAwake = playAwake;
        newAudio.volume = vol;
        return newAudio;
    }
    /// <summary>
    /// Ends the match after the last round. It clears buttons and circles, stops the opponent loop,
    /// shows both sides' totals, picks the winner and pays a fee. It then shows the game-over panel
    /// with Con wired to ContinueOfterEnd.
    /// </summary>
    private void EndGameplay()
    {
        Debug.Log("Game is overed!");
        currentTextround.text = string.Empty;
        foreach (Transform child in transform)
        {
            if (child.gameObject.tag == "ButtonForGamePlay") Destroy(child.gameObject);
        }
        GameObject[] trashCircles = GameObject.FindGameObjectsWithTag("circleblad");

        if (trashCircles.GetLength(0) > 0)
        {

            foreach (var item in trashCircles)
            {
                Destroy(item.gameObject);
            }
        }
        currentLineP = 0;
        currentLineE = 0;
        if (EnemyAttackCoroutine != null)
        {
            StopCoroutine(EnemyAttackCoroutine);
        }

        sourceBeet.Stop();
        sourceVoises.Stop();
        playerRes.supportRichText = true;
        enamyRes.supportRichText = true;
        // Each side's result is its landed points less its blocked ones, so a deficit is negative.
        float SrLO = zashloEnyScr - proebalEnyScr;
        float SrLO2 = zashloPlrScr - proebalPlrScr;
        float dengi = 0;

        playerRes.text = "Зашло врагу <color=green>" + zashloPlrScr + "</color>\nНеудачних панчлайнов <color=red>" + proebalPlrScr  + "</color>" + "\nРезультативность <color=yellow>" + SrLO2 + "</color>";
        enamyRes.text = "Нанес урона <color=red>" + zashloEnyScr + "</color>\nБутман смог защитить очко <color=green>" + proebalEnyScr+ "</color>" + "\nПолучилось <color=yellow>" + SrLO.ToString() + "</color>";
        // Random.Range(0, 5) gives 0 to 4: 0 and 1 pick the first title, 2 and 3 the second, and 4
        // the third.
        int rngTitle = UnityEngine.Random.Range(0, 5);
        // The player wins only with a strictly larger result; a tie goes to the losing branch. For
        // example, 50 - 10 = 40 against 45 - 5 = 40 is a loss.
        if (SrLO2 > SrLO)
        {
            if (rngTitle <= 1)
            {
                whoWinner.text = "Победа, Мастр)0";

            }
            if (rngTitle == 2 || rngTitle == 3)
            {
                whoWinner.text = "Победа, чистый ПОБЕДИТЕЛЬ";
            }
            if (rngTitle == 4 || rngTitle == 5)
            {
                whoWinner.text = "Победа, Хорош";
            }
            // The win fee is 200 to 299 and, further down, the loss fee is 60 to 79; both are
            // passed to SetMoney.
            dengi = UnityEngine.Random.Range(200, 300);
            gonorar.text = dengi.ToString("F0") + "$";
            player_manager.SetMoney(dengi);
            // On a win, saves a PlayerPrefs string keyed by the opponent prefab name plus Star.
            PlayerPrefs.SetString(enamy.name + "Star", "Star");
            Debug.Log(enamy.name);
            // Started by name so ContinueOfterEnd and RestartOfterGameOver can stop it by name.
            StartCoroutine("Plusiki");
        }
        else
        {
            if (rngTitle <= 1)
            {
                whoWinner.text = "Проипаль, ну ты и Дура!";
            }
            if (rngTitle == 2 || rngTitle == 3)
            {
                whoWinner.text = "Проипаль, чепуха";
            }
            if (rngTitle == 4 || rngTitle == 5)
            {
                whoWinner.text = "Проипаль, ох и Голова";
            }
            dengi = UnityEngine.Random.Range(60, 80);
            gonorar.text = dengi.ToString("F0") + "$";
            player_manager.SetMoney(dengi);
        }

        
        roundTimer.transform.parent.gameObject.SetActive(false);
        roundTimer.gameObject.SetActive(false);
        pausdebutton.gameObject.SetActive(false);
        StopCoroutine("Timer");
        StopCoroutine("IntroTimer");
        CancelInvoke();
        roundTimer.text = string.Empty;
        // Children of the spawn anchor are removed as well.
        foreach (Transform child in parent)
        {

            Destroy(child.gameObject);
        }
        flame.SetActive(false);
        GameOverPanel.SetActive(true);
        // This runs on each game over, so the listener of the last one is removed first.
        Con.onClick.RemoveAllListeners();
        Con.onClick.AddListener(() => ContinueOfterEnd());
        club.GetComponent<AudioSource>().Play();
        
        GetComponent<Animator>().SetTrigger("Off");
        playerClone.GetComponent<Animator>().SetTrigger("I");
        enamyClone.GetComponent<Animator>().SetTrigger("I");
        punchTextImage.GetComponent<Animator>().SetTrigger("Off");
    }
    /// <summary>
    /// Scatters goodEffect images over the game-over panel's parent, one every 0.3 seconds at a
    /// random pixel position, until stopped. The int Range keeps x below Screen.width and y below
    /// Screen.height.
    /// </summary>
    private IEnumerator Plusiki()
    {
        while (true)
        {
            Image goodEff = Instantiate(goodEffect, GameOverPanel.transform.parent, false);
            goodEff.GetComponent<RectTransform>().position = new Vector2(UnityEngine.Random.Range(0, Screen.width), UnityEngine.Random.Range(0, Screen.height));
            yield return new WaitForSeconds(0.3f);
        }
    }
    /// <summary>
    /// Con handler after game over; it returns to the hub. It restores the panel position,
    /// deactivates the panel, zeroes the counters, hides the battle UI, restarts the club audio and
    /// the main canvas, and destroys the character clones.
    /// </summary>
    public void ContinueOfterEnd()
    {
        butmanAnturaj.SetActive(true);
        // Plusiki was started by name, so it is stopped by name; deactivating the object below
        // would also end it.
        StopCoroutine("Plusiki");
        currentTextround.text = string.Empty;
        Debug.Log("Prodoljit");
        gameObject.GetComponent<RectTransform>().localPosition = localposition;
        // Deactivation does not stop the rest of this method, and the next activation runs
        // OnEnable and a new match.
        gameObject.SetActive(false);
        CancelInvoke();
        playerScore.text = "<color=green>" + zashloPlrScr + "</color> / <color=red>" + proebalPlrScr + "</color>";
        enamyScore.text = "<color=red>" + proebalEnyScr + "</color> / <color=green>" + zashloEnyScr + "</color>";

        zashloPlrScr = 0;
        proebalPlrScr = 0;

        zashloEnyScr = 0;
        proebalEnyScr = 0;
        defenderIndex = 0;
        positivIndex1 = 0; positivIndex2 = 0; negativIndex1 = 0; chainScoreHaping = 0;
        introTime = 4;
        roundTime = 60;

        // The timer frame width is set back to 328.8 while its height is kept.
        roundTimer.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(328.8f, roundTimer.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta.y);
        panchText.gameObject.SetActive(false);
        roundTimer.transform.parent.gameObject.SetActive(false);
        roundTimer.gameObject.SetActive(false);
        enamyScore.gameObject.SetActive(false);
        playerScore.gameObject.SetActive(false);
        club.GetComponent<AudioSource>().Play();
        ScoreE.gameObject.SetActive(false);
        ScoreP.gameObject.SetActive(false);
        GameOverPanel.SetActive(false);
        Camera.main.GetComponent<Camera_resolution>().dreg = true;
        roundTimer.transform.parent.gameObject.SetActive(false);
        roundTimer.gameObject.SetActive(false);
        // The health cycle is started only when the PlayerManagerInc flag reports that it is not
        // running.
        if (playerInc.GetComponent<PlayerManagerInc>().hpcoroutin_is_runing == false)
        {
            playerInc.GetComponent<PlayerManagerInc>().StartHealthCycle();
        }
        punchButton.gameObject.SetActive(true);
        club.GetComponent<AudioSource>().Play();
        pausdebutton.gameObject.SetActive(false);
        mainCanvas.gameObject.SetActive(true);
        Destroy(enamyClone);
        Destroy(playerClone);
        Destroy(sudiClone);
        Destroy(shadowClone);
    }

    /// <summary>
    /// Starts another match from the game-over panel, keeping the character clones and the panel.
    /// It zeroes counters and cursors, restores the timer frame, draws a new round type and starts
    /// IntroTimer.
    /// </summary>
    public void RestartOfterGameOver()
    {
        sourceVoises.Stop();
        club.GetComponent<AudioSource>().Stop();


        StopCoroutine("Plusiki");
        currentTextround.text = string.Empty;
        playerScore.text = "<color=green>" + 0 + "</color> / <color=red>" + 0  + "</color>";
        enamyScore.text = "<color=red>" + 0 + "</color> / <color=green>" + 0 + "</color>";
        zashloPlrScr = 0;
        proebalPlrScr = 0;
        zashloEnyScr = 0;
        proebalEnyScr = 0;
        defenderIndex = 0;
        positivIndex1 = 0; positivIndex2 = 0; negativIndex1 = 0; chainScoreHaping = 0;

        GameOverPanel.SetActive(false);

        roundTimer.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(328.8f, roundTimer.transform.parent.gameObject.GetComponent<RectTransform>().sizeDelta.y);
        roundTimer.transform.parent.gameObject.SetActive(true);
        roundTimer.gameObject.SetActive(true);
        introTime = 4;
        roundTime = 60;
        System.Random rnd = new System.Random();
        result = rnd.Next(100) < 50 ? true : false;
        StartCoroutine("IntroTimer");
        pausdebutton.gameObject.SetActive(true);
        // The round count can be reset after StartCoroutine because IntroTimer only increments it
        // when the countdown finishes.
        currentRound = 0;
    }

    /// <summary>
    /// Builds the hint panel named podskazka under this transform, or empties and refills it when
    /// it already exists. Attack rounds get two green columns for patternPositiv1 and
    /// patternPositiv2 and a red one for patternNegativ. Defence rounds get a green column for
    /// patternDefender and a red one for patternNegativ. Each icon is a 20x20 Image.
    /// </summary>
    private void PodskazkaCreate()
    {
        float r = 0;
        // Find only searches the direct children of this transform.
        if (transform.Find("podskazka") == null)
        {
            Debug.Log("raz - Pidoraz");

            GameObject canvas = new GameObject();
            canvas.name = "podskazka";
            canvas.AddComponent<Image>();
            // Color32 takes alpha as 0 to 255, so an alpha of 1 leaves the background almost
            // invisible.
            canvas.GetComponent<Image>().color = new Color32(23, 13, 94, 1);
            canvas.transform.SetParent(transform, false);
            // With the pivot at its top-right and both anchors at the parent's top-left, the
            // panel's top-right corner sits on the parent's top-left corner, and the panel extends
            // left and down from there.
            canvas.GetComponent<RectTransform>().pivot = new Vector2(1, 1);
            canvas.GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
            canvas.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
            canvas.AddComponent<VerticalLayoutGroup>().padding = new RectOffset(1, 1, 0, 0);
            canvas.GetComponent<VerticalLayoutGroup>().spacing = 3;
            canvas.GetComponent<Image>().maskable = false;
            if (!result)
            {


                GameObject ep1 = new GameObject();
                ep1.name = "panel1";
                ep1.AddComponent<Image>().color = new Color32(36, 191, 31, 255);
                ep1.GetComponent<Image>().maskable = false;
                ep1.transform.SetParent(canvas.GetComponent<RectTransform>().transform, false);
                // Child control of width and height is off, so the icons keep their 20x20 size
                // instead of being resized by the layout.
                ep1.AddComponent<VerticalLayoutGroup>().childControlWidth = false;
                ep1.GetComponent<VerticalLayoutGroup>().childControlHeight = false;
                ep1.GetComponent<VerticalLayoutGroup>().spacing = 1;

                GameObject ep2 = new GameObject();
                ep2.name = "panel2";
                ep2.AddComponent<Image>().color = new Color32(36, 191, 31, 255);
                ep2.GetComponent<Image>().maskable = false;
                ep2.transform.SetParent(canvas.GetComponent<RectTransform>().transform, false);
                ep2.AddComponent<VerticalLayoutGroup>().childControlWidth = false;
                ep2.GetComponent<VerticalLayoutGroup>().childControlHeight = false;
                ep2.GetComponent<VerticalLayoutGroup>().spacing = 1;

                GameObject ne = new GameObject();
                ne.name = "panel3";
                ne.AddComponent<Image>().color = new Color32(246, 42, 96, 255);
                ne.GetComponent<Image>().maskable = false;
                ne.transform.SetParent(canvas.GetComponent<RectTransform>().transform, false);
                ne.AddComponent<VerticalLayoutGroup>().childControlWidth = false;
                ne.GetComponent<VerticalLayoutGroup>().childControlHeight = false;
                ne.GetComponent<VerticalLayoutGroup>().spacing = 1;
                foreach (var item in patternPositiv1)
                {
                    GameObject patR = new GameObject();
                    patR.name = allImagesIcon[item].ToString();
                    patR.AddComponent<Image>().sprite = allImagesIcon[item];
                    patR.transform.SetParent(ep1.GetComponent<RectTransform>().transform, false);
                    patR.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(20, 20);
                    patR.GetComponent<Image>().maskable = false;
                }
                foreach (var item in patternPositiv2)
                {
                    GameObject patR = new GameObject();
                    patR.name = allImagesIcon[item].ToString();
                    patR.AddComponent<Image>().sprite = allImagesIcon[item];
                    patR.transform.SetParent(ep2.GetComponent<RectTransform>().transform, false);
                    patR.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(20, 20);
                    patR.GetComponent<Image>().maskable = false;
                }

                foreach (var item in patternNegativ)
                {
                    GameObject patR = new GameObject();
                    patR.name = allImagesIcon[item].ToString();
                    patR.AddComponent<Image>().sprite = allImagesIcon[item];
                    patR.transform.SetParent(ne.GetComponent<RectTransform>().transform, false);
                    patR.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(20, 20);
                    patR.GetComponent<Image>().maskable = false;
                }

                // Height allows 24 units per icon: a Hayping attack round lists 3 + 3 + 3 icons,
                // giving 216.
                r = 24 * (patternPositiv1.Count + patternPositiv2.Count + patternNegativ.Count);

            }
            else
            {
                GameObject ep = new GameObject();
                ep.name = "panel1";
                ep.AddComponent<Image>().color = new Color32(36, 191, 31, 255);
                ep.GetComponent<Image>().maskable = false;
                ep.transform.SetParent(canvas.GetComponent<RectTransform>().transform, false);
                ep.AddComponent<VerticalLayoutGroup>().childControlWidth = false;
                ep.GetComponent<VerticalLayoutGroup>().childControlHeight = false;
                ep.GetComponent<VerticalLayoutGroup>().spacing = 1;
                GameObject ne = new GameObject();
                ne.name = "panel2";
                ne.AddComponent<Image>().color = new Color32(246, 42, 96, 255);
                ne.GetComponent<Image>().maskable = false;
                ne.transform.SetParent(canvas.GetComponent<RectTransform>().transform, false);
                ne.AddComponent<VerticalLayoutGroup>().childControlWidth = false;
                ne.GetComponent<VerticalLayoutGroup>().childControlHeight = false;
                ne.GetComponent<VerticalLayoutGroup>().spacing = 1;
                foreach (var item in patternDefender)
                {
                    GameObject patR = new GameObject();
                    patR.name = allImagesIcon[item].ToString();
                    patR.AddComponent<Image>().sprite = allImagesIcon[item];
                    patR.transform.SetParent(ep.GetComponent<RectTransform>().transform, false);
                    patR.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(20, 20);
                    patR.GetComponent<Image>().maskable = false;
                }

                foreach (var item in patternNegativ)
                {
                    GameObject patR = new GameObject();
                    patR.name = allImagesIcon[item].ToString();
                    patR.AddComponent<Image>().sprite = allImagesIcon[item];
                    patR.transform.SetParent(ne.GetComponent<RectTransform>().transform, false);
                    patR.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(20, 20);
                    patR.GetComponent<Image>().maskable = false;
                }
                // Defence height uses 21 per icon: Hayping's 2 defender and 3 forbidden icons give
                // 105.
                r = 21 * (patternNegativ.Count + patternDefender.Count);
            }
            // Width is fixed at 22, one 20-unit icon plus the 1-unit padding on each side.
            canvas.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(22, r);
        }
        else if (transform.Find("podskazka") != null)
        {
            GameObject tmpObj = transform.Find("podskazka").gameObject;
            // The old panels are destroyed, but Destroy waits until the end of the frame, so they
            // sit beside the new ones until then.
            foreach (Transform child in tmpObj.transform)
            {
                Destroy(child.gameObject);
            }
            if (!result)
            {
                GameObject ep1 = new GameObject();
                ep1.name = "panel1";
                ep1.AddComponent<Image>().color = new Color32(36, 191, 31, 255);
                ep1.GetComponent<Image>().maskable = false;
                ep1.transform.SetParent(tmpObj.GetComponent<RectTransform>().transform, false);
                ep1.AddComponent<VerticalLayoutGroup>().childControlWidth = false;
                ep1.GetComponent<VerticalLayoutGroup>().childControlHeight = false;
                ep1.GetComponent<VerticalLayoutGroup>().spacing = 1;

                GameObject ep2 = new GameObject();
                ep2.name = "panel2";
                ep2.AddComponent<Image>().color = new Color32(36, 191, 31, 255);
                ep2.GetComponent<Image>().maskable = false;
                ep2.transform.SetParent(tmpObj.GetComponent<RectTransform>().transform, false);
                ep2.AddComponent<VerticalLayoutGroup>().childControlWidth = false;
                ep2.GetComponent<VerticalLayoutGroup>().childControlHeight = false;
                ep2.GetComponent<VerticalLayoutGroup>().spacing = 1;

                GameObject ne = new GameObject();
                ne.name = "panel3";
                ne.AddComponent<Image>().color = new Color32(246, 42, 96, 255);
                ne.GetComponent<Image>().maskable = false;
                ne.transform.SetParent(tmpObj.GetComponent<RectTransform>().transform, false);
                ne.AddComponent<VerticalLayoutGroup>().childControlWidth = false;
                ne.GetComponent<VerticalLayoutGroup>().childControlHeight = false;
                ne.GetComponent<VerticalLayoutGroup>().spacing = 1;
                foreach (var item in patternPositiv1)
                {
                    GameObject patR = new GameObject();
                    patR.name = allImagesIcon[item].ToString();
                    patR.AddComponent<Image>().sprite = allImagesIcon[item];
                    patR.transform.SetParent(ep1.GetComponent<RectTransform>().transform, false);
                    patR.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(20, 20);
                    patR.GetComponent<Image>().maskable = false;
                }
                foreach (var item in patternPositiv2)
                {
                    GameObject patR = new GameObject();
                    patR.name = allImagesIcon[item].ToString();
                    patR.AddComponent<Image>().sprite = allImagesIcon[item];
                    patR.transform.SetParent(ep2.GetComponent<RectTransform>().transform, false);
                    patR.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(20, 20);
                    patR.GetComponent<Image>().maskable = false;
                }

                foreach (var item in patternNegativ)
                {
                    GameObject patR = new GameObject();
                    patR.name = allImagesIcon[item].ToString();
                    patR.AddComponent<Image>().sprite = allImagesIcon[item];
                    patR.transform.SetParent(ne.GetComponent<RectTransform>().transform, false);
                    patR.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(20, 20);
                    patR.GetComponent<Image>().maskable = false;
                }

                r = 24 * (patternPositiv1.Count + patternPositiv2.Count + patternNegativ.Count);

            }
            else
            {
                GameObject ep = new GameObject();
                ep.name = "panel1";
                ep.AddComponent<Image>().color = new Color32(36, 191, 31, 255);
                ep.GetComponent<Image>().maskable = false;
                ep.transform.SetParent(tmpObj.GetComponent<RectTransform>().transform, false);
                ep.AddComponent<VerticalLayoutGroup>().childControlWidth = false;
                ep.GetComponent<VerticalLayoutGroup>().childControlHeight = false;
                ep.GetComponent<VerticalLayoutGroup>().spacing = 1;
                GameObject ne = new GameObject();
                ne.name = "panel2";
                ne.AddComponent<Image>().color = new Color32(246, 42, 96, 255);
                ne.GetComponent<Image>().maskable = false;
                ne.transform.SetParent(tmpObj.GetComponent<RectTransform>().transform, false);
                ne.AddComponent<VerticalLayoutGroup>().childControlWidth = false;
                ne.GetComponent<VerticalLayoutGroup>().childControlHeight = false;
                ne.GetComponent<VerticalLayoutGroup>().spacing = 1;
                foreach (var item in patternDefender)
                {
                    GameObject patR = new GameObject();
                    patR.name = allImagesIcon[item].ToString();
                    patR.AddComponent<Image>().sprite = allImagesIcon[item];
                    patR.transform.SetParent(ep.GetComponent<RectTransform>().transform, false);
                    patR.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(20, 20);
                    patR.GetComponent<Image>().maskable = false;
                }

                foreach (var item in patternNegativ)
                {
                    GameObject patR = new GameObject();
                    patR.name = allImagesIcon[item].ToString();
                    patR.AddComponent<Image>().sprite = allImagesIcon[item];
                    patR.transform.SetParent(ne.GetComponent<RectTransform>().transform, false);
                    patR.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(20, 20);
                    patR.GetComponent<Image>().maskable = false;
                }
                r = 21 * (patternNegativ.Count + patternDefender.Count);
            }
            // The same size rule as in the first build.
            tmpObj.GetComponent<Image>().rectTransform.sizeDelta = new Vector2(22, r);
        }
    }
}
