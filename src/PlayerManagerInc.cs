/*
 * Keeps the player's money, level, experience, energy, health and four skill levels with
 * fractional progress. It restores them from PlayerPrefs in Awake and shows them through labels
 * and scaled or filled images. A coroutine drains health and energy every half second. When either
 * runs out, it starts warning animations and blocks the PC panel; fridge items and sleeping refill
 * them. Skill actions add random progress that rolls over into a skill level, spend energy and add
 * experience. Most stats are saved as they change, but energy and health only in
 * OnApplicationQuit, which StopHealthCycle also calls and whose keys StartHealthCycle reads back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
public class PlayerManagerInc : MonoBehaviour
{
    [HideInInspector]
    public float money = 20;
    [HideInInspector]
    public int level = 1;
    [HideInInspector]
    public float expereance;
    /// <summary>
    /// Experience needed per level: Expereance resets experience to zero once it reaches this, and
    /// the experience bar is scaled by experience divided by it.
    /// </summary>
    protected float MaxExpereance = 1;
    [HideInInspector]
    public float Energy = 100f;
    [HideInInspector]
    protected float Satiety = 100;
    [HideInInspector]
    public float healthPoints = 100;
    /// <summary>
    /// Base drain per HealthCycle tick: health loses a fifth of it (0.011) and energy a quarter
    /// (0.01375) every 0.5 s, so full health lasts about 76 minutes and full energy about 61
    /// minutes while the cycle runs.
    /// </summary>
    private float HPDecrimentDefolt = 0.055f;
    [SerializeField]
    Image expBar;
    Vector3 currentExpSize;
    /// <summary>
    /// Editor scale of the bar, captured once in Awake and treated as the full-bar size that later
    /// updates scale against.
    /// </summary>
    Vector3 startExpSize;
    [SerializeField]
    Image energyBar;
    Vector3 currentEnergySize;
    Vector3 startEnergySize;
    [Space]
    [SerializeField]
    Text Lev, Hp, Intel, Genious, Rhyming, Diction, Money, EnergyText;
    [Space]
    [Header("Animation of increasing")]
    [SerializeField]
    GameObject animaIncLevel, animaIncInteligence, animaIncGenius, animaIncRhyming, animaIncDiction;
    [Space]
    [Header("Animation of Hp, Money and Enargy")]
    [SerializeField]
    GameObject HPInc, HPDec, EnergyInc, EnergyDec, MoneyInc, MoneyDec;
    [Space]
    [HideInInspector]
    public int intelligence = 1;
    [HideInInspector]
    public int genius = 1;
    [HideInInspector]
    public int rhyming = 1;
    [HideInInspector]
    public int diction = 1;
    [SerializeField]
    Image TalantImagebar;
    /// <summary>
    /// Progress from 0 to 1 toward the next genius level, drawn by TalantImagebar; wits, slang and
    /// style do the same for intelligence, rhyming and diction.
    /// </summary>
    float talant;
    [SerializeField]
    Image InteliganceImageBar;
    float wits;
    [SerializeField]
    Image SlangImageBar;
    float slang;
    [SerializeField]
    Image StyleImageBar;
    float style;
    [SerializeField]
    AudioClip incClip;
    /// <summary>
    /// Each audio source is created in Awake by AddAudio, one per clip.
    /// </summary>
    private AudioSource incSource;
    //---------------------------
    [SerializeField]
    AudioClip decClip;
    private AudioSource decSource;
    //---------------------------
    [SerializeField]
    AudioClip moneyClip;
    AudioSource moneySource;
    //----------------
    [SerializeField]
    AudioClip touchClip;
    AudioSource touchSource;
    //-----------------
    void Awake()
    {
        //Звуковые составляющие на предметы----------------------------
        moneySource = AddAudio(moneyClip, false, false, 0.035f);
        decSource = AddAudio(decClip, false, false, 0.035f);
        incSource = AddAudio(incClip, false, false, 0.035f);
        touchSource = AddAudio(touchClip, false, false, 0.3f);
        //------------------------------------------------------------
        LoadSaves();//параметры игрока
        //Параметры данные для шкал
        startExpSize = expBar.transform.localScale;
        // Both start sizes are read before any ImageBarUpdate call, so they still hold the editor
        // scales.
        startEnergySize = energyBar.transform.localScale;
        // The experience bar is only rescaled here and in Expereance, while the energy bar is
        // redrawn by every UpdateUI.
        ImageBarUpdate(startExpSize, expereance, startExpSize, MaxExpereance, expBar);
        // Отображение всех параметров игрока
        UpdateUI();
    }
    /// <summary>
    /// Copies every stat into its label and bar; most mutators call it after changing values, and
    /// HealthCycle and Sleeping call it on each tick.
    /// </summary>
    public void UpdateUI()
    {
        // Two decimals followed by a literal " $", so 20 shows as "20.00 $".
        Money.text = money.ToString("0.00 $");
        Lev.text = level.ToString() +" LevЭl";
        Hp.text = healthPoints.ToString("Хп 0.");
        // The "0" format rounds, so energy 99.6 reads 100 while the bar is just short of full.
        EnergyText.text = Energy.ToString("0");
        //------------------------------------------------
        Intel.text = "Ум  " + intelligence.ToString("0");
        Genious.text = "ТелЭнт  " + genius.ToString("0");
        Rhyming.text = "СлЭнг  " + rhyming.ToString("0");
        Diction.text = "Стайл  " + diction.ToString("0");
        // Fill amounts are the 0 to 1 progress values, so a bar empties each time its skill level
        // rises.
        TalantImagebar.fillAmount = talant;
        InteliganceImageBar.fillAmount = wits;
        SlangImageBar.fillAmount = slang;
        StyleImageBar.fillAmount = style;
        //шкала энергии
        ImageBarUpdate(startEnergySize, Energy, startEnergySize, 100f, energyBar,"Vertikal");
    }
    //-----------------------------------------------------------------------------
    IEnumerator HealthCycle()
    {
        hpcoroutin_is_runing = true;
        while (true)
        {
            //ЕСЛИ ЗДОРОВЬЕ БОЛЬШЕ НУЛЯ
            if (healthPoints > 0.99)
            {
                //ТО УМЕНЬБШАЕМ ТПСВ
                healthPoints -= HPDecrimentDefolt / 5;
               
            }
            //В ДРУГОМ СЛУЧАЕ
            else if (healthPoints <= 0.99)
            {
                // The state check makes the switch happen once: after trigger D the camera leaves
                // "Normal camera", so later ticks with empty health do nothing and health stays at
                // 0.
                if (camera.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Normal camera"))
                {
                    Debug.Log("Drunk CAMERA ist oooonnnnn! ");
                    healthPoints = 0;
                    camera.GetComponent<Animator>().SetTrigger("D");
                    Hp.GetComponent<Animator>().SetTrigger("On");
                    // Blocks the PC panel; Holodilnik_Item_Klick and Wacke_Up call
                    // RozblocheniyaFunk to lift it.
                    PC_panel.GetComponent<PC_Panel_Script>().ZablocheniyaFunk();
                }
            }
            //ЕСЛИ ЭНЕРГИЯ БОЛЬШЕ НУЛЯ
            if (Energy > 0.99)
            {
                //УМЕНЬШАЕМ ЭНЕРГИЮ
                Energy -= HPDecrimentDefolt / 4;
            }
            //В ДРУГОМ СЛУЧАЕ
            else { Debug.Log("tyt");
                // Same once-only guard for energy: the On trigger moves the label's animator out
                // of "New State", so later empty ticks skip this block.
                if (EnergyText.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("New State"))
                {
                    Energy = 0;
                    PC_panel.GetComponent<PC_Panel_Script>().ZablocheniyaFunk();
                    EnergyText.GetComponent<Animator>().SetTrigger("On");
                }

            }
            //ОБНОВИТЬ ГО
            UpdateUI();
            //ЖДЕМ 
            yield return new WaitForSeconds(0.50f);
            Debug.Log("дикрементатор вовсю пашет сцуко") ;
        }
    }
    /// <summary>
    /// Handle of the run started by StartHealthCycle, used by StopHealthCycle to stop it.
    /// </summary>
    Coroutine Health;
    /// <summary>
    /// Stops the drain and writes energy and health through OnApplicationQuit so that
    /// StartHealthCycle reloads exactly these values.
    /// </summary>
    public void StopHealthCycle()
    {
        Debug.Log("HealthCycle is stoped");
        hpcoroutin_is_runing = false; 
        StopCoroutine(Health);
        StopCoroutine(HealthCycle());
        OnApplicationQuit();
    
    }
    /// <summary>
    /// Public flag, true once HealthCycle starts running and cleared by StopHealthCycle.
    /// </summary>
    public bool hpcoroutin_is_runing;
    public void StartHealthCycle()
    {
        // Reloads the values saved at the last stop or quit, so changes made to Energy or
        // healthPoints in between without saving are replaced.
        if (PlayerPrefs.HasKey("Energy")) { Energy = PlayerPrefs.GetFloat("Energy"); }
        if (PlayerPrefs.HasKey("healthPoints")) { healthPoints = PlayerPrefs.GetFloat("healthPoints"); }
       
        // Each call starts another HealthCycle and overwrites Health, so the handle tracks only
        // the latest run.
        Health = StartCoroutine(HealthCycle());
        Debug.Log("дикрементатор возобнавлен");
    }
    //Обновление UIShkal-------------------------------------------------------
    void ImageBarUpdate(Vector3 current, float value, Vector3 startSize, float MaxValue, Image image)
    {
        // Only x changes, in proportion to value over MaxValue, and y is kept from the image's
        // scale. current is a copied struct, so the caller's vector is untouched. Example: start x
        // 2, value 0.3, max 1 gives x 0.6.
        current.x = value * startSize.x / MaxValue;
        image.transform.localScale = new Vector2(current.x, image.transform.localScale.y);
    }
    /// <summary>
    /// The string argument only selects this overload, which scales y instead; its value is never
    /// read. Energy 50 with a start y of 1 gives y 0.5.
    /// </summary>
    void ImageBarUpdate(Vector3 current, float value, Vector3 startSize, float MaxValue, Image image, string vertikal)
    {
        current.y = value * startSize.y / MaxValue;
        image.transform.localScale = new Vector2(image.transform.localScale.x, current.y);
    }//----------------------------------
     //Холодильник-------------------
    public void Holodilnik_Item_Klick(float IncHP,float IncEnergy)
    {
        // Undoes the empty-health state: if the camera is in DrankCamera, it returns with trigger
        // N and the health label's warning animation is switched off.
        if (camera.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("DrankCamera"))
        {
            Debug.Log("Drunk CAMERA ist Off");
            camera.GetComponent<Animator>().SetTrigger("N");
            Hp.GetComponent<Animator>().SetTrigger("Off");
        }
        if (EnergyText.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("New State")){
            EnergyText.GetComponent<Animator>().SetTrigger("Off");
        }
        float hpGain = IncHP;
        float energyGain = IncEnergy;
        // Health and energy are each capped at 100, so health 95 plus 10 gives 100, not 105.
        if (healthPoints + hpGain <= 100f)
        {
            Debug.Log("Stop this sheet");
            healthPoints += IncHP;
        }
        else { healthPoints = 100f; }
        // Both branches unblock the PC panel, so any fridge item lifts a block set by HealthCycle.
        if (Energy + energyGain <= 100f)
        {
            Energy += IncEnergy;
            PC_panel.GetComponent<PC_Panel_Script>().RozblocheniyaFunk();
        }
        else
        {
            Energy = 100f;
            PC_panel.GetComponent<PC_Panel_Script>().RozblocheniyaFunk();
        }

            // проверка
            UpdateUI();
        incSource.PlayOneShot(incClip, 1f);
    }
    /// <summary>
    /// Runs until stopped from outside. Every 0.5 s it adds 2 to 4 energy while energy is under 99
    /// and costs 0.05 health either way; the energy label's warning animation is switched off
    /// first.
    /// </summary>
    public IEnumerator Sleeping()
    {
        EnergyText.GetComponent<Animator>().SetTrigger("Off");
        while (true) {
            if (Energy < 99)
            {
                Debug.Log("hyya");
                Energy += Random.Range(2f, 4f);
               
                // Passing 100 wakes the player: 98 plus 3.5 gives 101.5, and Wacke_Up sets energy
                // to exactly 100.
                if (Energy > 100) { Wacke_Up(); }
                healthPoints -= 0.05f;
                HPDec.GetComponent<Animator>().SetTrigger("Q");
                EnergyInc.GetComponent<Animator>().SetTrigger("Q");
            }
            else
            {
                Debug.Log("Nihyya");
                healthPoints -= 0.05f;
                HPDec.GetComponent<Animator>().SetTrigger("Q");
                EnergyInc.GetComponent<Animator>().SetTrigger("Q");
            }
            ImageBarUpdate(startEnergySize, Energy, startEnergySize, 100f, energyBar, "Vertikal");
            UpdateUI();
            yield return new WaitForSeconds(0.5f);
           
        }
    
    }
    public GameObject sofa;
    [SerializeField]
    private GameObject camera,PC_panel;
    /// <summary>
    /// Fills energy and reactivates the sofa through Sofa.Activation. It sets the camera's dreg
    /// flag back to true and unblocks the PC panel only if the wasZablocheno key has been saved.
    /// </summary>
    public void Wacke_Up()
    {
        //Прервать корутину
        StopCoroutine(Sleeping());
        Energy = 100;
        touchSource.PlayOneShot(touchClip, 0.35f);
        sofa.GetComponent<Sofa>().Activation();
        camera.GetComponent<Camera_resolution>().dreg = true;
        if (PlayerPrefs.HasKey("wasZablocheno"))
        {
            PC_panel.GetComponent<PC_Panel_Script>().RozblocheniyaFunk();
        }
    }
    //----------------------
    public void InteliganceInc()
    {
        // Gain of 0.3 to 0.5, so an intelligence level takes three or four calls.
        float gain = Random.Range(0.3f, 0.5f);
        float total = gain + wits;
        // Progress rolls over: wits 0.8 plus a gain of 0.4 totals 1.2, so wits becomes 0.2 and
        // intelligence rises by one. A total of exactly 1 stays as a full bar with no level-up.
        if (total <= 1) { wits += gain; }
        else { total--; wits = 0; wits += total; intelligence++; PlayerPrefs.SetInt("intelligence", intelligence); }
        Energy -= Random.Range(0.05f, 0.1f);
        animaIncInteligence.GetComponent<Animator>().SetTrigger("Q");
        EnergyDec.GetComponent<Animator>().SetTrigger("Q");
        PlayerPrefs.SetFloat("wits", wits);
        // Every skill action also adds experience, which can raise the player level.
        Expereance();
        UpdateUI();
        incSource.PlayOneShot(incClip, 0.25f);
    }
    public void GeniusInc()
    {
        // A gain of 0.05 to 0.2 means roughly 6 to 21 calls per genius level, with the same
        // rollover as InteliganceInc.
        float gain = Random.Range(0.05f, 0.2f);
        float total = gain + talant;
        if (total <= 1) { talant += gain; }
        else {  total--; talant = 0; talant += total; genius++; PlayerPrefs.SetInt("genius", genius); }
        Energy -= Random.Range(0.05f, 0.1f);
        animaIncGenius.GetComponent<Animator>().SetTrigger("Q");
        EnergyDec.GetComponent<Animator>().SetTrigger("Q");
        Expereance();
        UpdateUI();
        PlayerPrefs.SetFloat("talant", talant);
        incSource.PlayOneShot(incClip, 0.25f);
    }
    public void DictionInc()
    {
        // Same gain range and rollover as GeniusInc, applied to style and diction.
        float gain = Random.Range(0.05f, 0.2f);
        float total = gain + style;
        if (total <= 1) { style += gain; }
        else {  total--; style = 0; style += total; diction++; PlayerPrefs.SetInt("diction", diction); }
        Energy -= Random.Range(0.05f, 0.1f);
        animaIncDiction.GetComponent<Animator>().SetTrigger("Q");
        EnergyDec.GetComponent<Animator>().SetTrigger("Q");
        Expereance();
        UpdateUI();
        PlayerPrefs.SetFloat("style", style);
        incSource.PlayOneShot(incClip, 0.25f);
    }
    //Диктовка---------
    public void DictionDec()
    {
        // Penalties here and in DictionFatalError do not call UpdateUI, so the labels catch up at
        // the next UpdateUI, such as the next HealthCycle tick.
        Energy -= 0.2f;
        EnergyDec.GetComponent<Animator>().SetTrigger("Q");
        decSource.PlayOneShot(decClip, 0.15f);
    }
    public void DictionFatalError()
    {
        Energy -= 0.4f;
        healthPoints -= 0.3f;
        HPDec.GetComponent<Animator>().SetTrigger("Q");
        EnergyDec.GetComponent<Animator>().SetTrigger("Q");
        decSource.PlayOneShot(decClip, 0.25f);
    }
    //----------------------
    public void RhymingInc()
    {
        // A gain of 0.15 to 0.35 means three to seven calls per rhyming level; this action also
        // costs more energy than the others.
        float gain = Random.Range(0.15f, 0.35f);
        float total = gain + slang;
        if (total <= 1) { slang += gain; }
        else {  total--; slang = 0; slang += total; rhyming++; PlayerPrefs.SetInt("rhyming", rhyming); }
        Energy -= Random.Range(0.1f, 0.25f);
        animaIncRhyming.GetComponent<Animator>().SetTrigger("Q");
        EnergyDec.GetComponent<Animator>().SetTrigger("Q");
        PlayerPrefs.SetFloat("slang", slang);
        Expereance();
        UpdateUI();
        incSource.PlayOneShot(incClip, 0.25f);
    }
    //Кто быстрее нажмет--------
    public void Panika_Dec()
    {
        // Called by Rhyming_Script.Check when the lines are in the wrong order.
        Energy -= 0.3f;
        healthPoints -= 0.5f;
        HPDec.GetComponent<Animator>().SetTrigger("Q");
        EnergyDec.GetComponent<Animator>().SetTrigger("Q");
        UpdateUI();
        decSource.PlayOneShot(decClip, 0.35f);
    }
    //Магазин-----
    public void Magazin_Buy(float price)
    {
        // Refused unless money stays above zero, so spending the exact balance fails: 20 minus 20
        // is 0 and only the dec sound plays. Only money changes here.
        if (money - price <= 0) { decSource.PlayOneShot(decClip, 0.5f); }
        else {
            incSource.PlayOneShot(incClip, 0.5f);
            money -= price; PlayerPrefs.SetFloat("money", money);
            UpdateUI();
        }
    }
    //------
    public void SetMoney(float cashe)
    {
        // Adds cashe with no check, saves the total at once and plays the money cue.
        moneySource.PlayOneShot(moneyClip, 0.4f);
        MoneyInc.GetComponent<Animator>().SetTrigger("Q");
        money += cashe;
        PlayerPrefs.SetFloat("money", money);
        Debug.Log("money " + money);   
        UpdateUI();
    }
    //
        void Expereance()
    {
        // Each call adds 0.025 to 0.07, so a level takes about 15 to 40 calls. Reaching 1 raises
        // the level and restarts experience at 0 with the overflow dropped: 0.98 plus 0.05 gives
        // level +1 and experience 0.
        expereance += Random.Range(0.025f,0.07f);
        if (expereance >= MaxExpereance) { level++; expereance = 0; }
        // Level and experience are saved on every call, not only on a level-up.
        PlayerPrefs.SetInt("level", level);
        PlayerPrefs.SetFloat("expereance", expereance);
        ImageBarUpdate(startExpSize, expereance, startExpSize, MaxExpereance, expBar);
        // The level animation plays on every gain, not only when the level rises.
        animaIncLevel.GetComponent<Animator>().SetTrigger("Q");
        UpdateUI();
    }
    //обновление состояний игрока
    void OnApplicationQuit()
    {
        //UIShkal
        PlayerPrefs.SetFloat("Energy", Energy);  
        // Unity calls this on exit, and StopHealthCycle calls it too. Only energy and health are
        // written here because the other stats this class saves are written when they change.
        PlayerPrefs.SetFloat("healthPoints", healthPoints);
    }
    void LoadSaves()
    {
        //Сохранение энергии и здоровья
        if (PlayerPrefs.HasKey("Energy")) { Energy = PlayerPrefs.GetFloat("Energy"); }
        if (PlayerPrefs.HasKey("healthPoints")) { healthPoints = PlayerPrefs.GetFloat("healthPoints"); }
        // Missing keys fall back to defaults: level 1 and experience 0.05, while money keeps its
        // field value of 20.
        if (PlayerPrefs.HasKey("level")) { level = PlayerPrefs.GetInt("level"); }
        else { level = 1; }
        if (PlayerPrefs.HasKey("expereance")) { expereance = PlayerPrefs.GetFloat("expereance"); }
        else { expereance = 0.05f; }
        if (PlayerPrefs.HasKey("money")) { money = PlayerPrefs.GetFloat("money"); }
        //
        if (PlayerPrefs.HasKey("genius")) { genius = PlayerPrefs.GetInt("genius"); }
        else { genius = Random.Range(1, 3); PlayerPrefs.SetInt("genius", genius); }
        // Like genius above, each skill level on a first run is rolled as 1 or 2, because the int
        // overload excludes 3. It is saved at once so the roll is kept, and its progress starts at
        // 0.
        if (PlayerPrefs.HasKey("talant")) { talant = PlayerPrefs.GetFloat("talant"); }
        else { talant = 0; }
        //
        if (PlayerPrefs.HasKey("intelligence")) { intelligence = PlayerPrefs.GetInt("intelligence"); }
        else { intelligence = Random.Range(1, 3); PlayerPrefs.SetInt("intelligence", intelligence); }
        if (PlayerPrefs.HasKey("wits")) { wits = PlayerPrefs.GetFloat("wits"); }
        else { wits = 0; }
        //
        if (PlayerPrefs.HasKey("rhyming")) { rhyming = PlayerPrefs.GetInt("rhyming"); }
        else { rhyming = Random.Range(1, 3); PlayerPrefs.SetInt("rhyming", rhyming); }
        if (PlayerPrefs.HasKey("slang")) { slang = PlayerPrefs.GetFloat("slang"); }
        else { slang = 0; }
        //
        if (PlayerPrefs.HasKey("diction")) { diction = PlayerPrefs.GetInt("diction"); }
        else { diction = Random.Range(1, 3); PlayerPrefs.SetInt("diction", diction); }
        if (PlayerPrefs.HasKey("style")) { style = PlayerPrefs.GetFloat("style"); }
        else { style = 0; }
    }

    /// <summary>
    /// Adds a new AudioSource to this GameObject on every call and returns it; Awake creates four
    /// this way, and later PlayOneShot volumes scale the volume set here.
    /// </summary>
    public AudioSource AddAudio(AudioClip clip ,bool loop ,bool playAwake, float vol )
    {
        AudioSource newAudio = gameObject.AddComponent<AudioSource>();
        newAudio.clip = clip;
        newAudio.loop = loop;
        newAudio.playOnAwake = playAwake;
        newAudio.volume = vol;
        return newAudio;
    }
}
