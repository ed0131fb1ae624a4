/*
 * Walks a character between fixed spots in a room when the player taps scene objects, and opens
 * the panel of the spot it reaches. Each Map point carries an id from IndexArr. PathDeterminator
 * picks start and target ids from the saved spot and the tapped object's name, and Path turns them
 * into point positions in res. Update hands res to Moving every frame until arrival. Moving picks
 * a directional sprite at each waypoint and, at the last point, saves the spot in PlayerPrefs
 * under StartPosition, which Startposition reads back to snap the walker onto that point.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;
using System.Linq;
using System.Text;

public class Butman : MonoBehaviour
{


    /// <summary>
    /// Waypoints in scene order; Map[1], Map[2], Map[5] and Map[7] are the spots saved as StartPos,
    /// PCPos, SofaPos and RefregeratorPos.
    /// </summary>
    public Transform[] Map;
    public float Speed = 6.0f;
    
    public GameObject Idle, Up, Down, Left, Right, Holodilnik, Holodilnik_off, Sopha, Sopha_on,PC_On,PC_Off,PCpanel,Sofapanel,ReFpanel;
    private Transform direction;
    private Tree root;
    private Tree target;
    private Animator animator;
    public bool inMovtion;
    private GameObject currentOBJ;
    [SerializeField] private GameObject ExManager;
    [SerializeField] private AudioClip steps;
    AudioSource stepsSource;

    [SerializeField] private AudioClip klick;
    AudioSource klickSource;

    [SerializeField] private GameObject playerManager;
    private List<PointStructure> path = new List<PointStructure>();
    private int index;
    /// <summary>
    /// Ids for the Map points: one-digit ids form a chain, and a two-digit id hangs off the id of
    /// its first digit, e.g. 31 off 3.
    /// </summary>
    private int[] IndexArr = new int[8] { 1, 11, 12, 2, 3, 31, 4, 41 };
    private bool AnimaCh = false;

    private void Awake()
    {
        // The step source loops, so it keeps playing until Moving stops it on arrival.
        stepsSource = AddAudio(steps, true, false, 0.1f);
        klickSource = AddAudio(klick, false, false, 0.25f);
    }
    private void Start()
    {
        AnimatinState(true, false, false, false, false);
        // path must be filled before any Path call; Startposition then snaps the walker to the
        // saved spot and, on the first run, stores StartPos.
        FillOutStructure();
        Startposition(); 
        Holodilnik.SetActive(false);
        Sopha_on.SetActive(false);
        PC_On.SetActive(false);
        direction = transform.Find("Direction");
        
    }
    /// <summary>
    /// Builds the id route from start to finish and appends the matching positions to res; callers
    /// rely only on that effect on res.
    /// </summary>
    public List<int> Path(int[] input, int start, int finish)
    {
        int[] startArr = digitArr(start);
        int[] finishArr = digitArr(finish);
        List<int> bufferPath = new List<int>();
        List<int> MiddlePathst = new List<int>();
        List<int> MiddlePathfin = new List<int>();
        List<int> MiddlePathcenter = new List<int>();
        int t = 0;
        for (int i = 0; i < startArr.GetLength(0); i++)
        {
            // Prefixes of start, longest first: 31 gives 31 then 3.
            string toConvert = start.ToString().Substring(0, startArr.GetLength(0) - t);
            t++;
            MiddlePathst.Add(System.Convert.ToInt32(toConvert));
        }


        int f = 1;
        for (int i = 0; i < finishArr.GetLength(0); i++)
        {
            // Prefixes of finish, shortest first: 41 gives 4 then 41.
            string toConvert = finish.ToString().Substring(0, f);
            f++;
            MiddlePathfin.Add(System.Convert.ToInt32(toConvert));
        }
        int IndexLastMiddlePathst = MiddlePathst[MiddlePathst.Count - 1];
        int IndexFistMiddlePathfin = MiddlePathfin[0];

        // Fills the chain ids strictly between the two ends, in travel order: 11 to 41 gives
        // [11,1] + [2,3] + [4,41]; 31 to 12 gives [31,3] + [2] + [1,12]. Equal ends add nothing,
        // so 11 to 12 yields [11,1,1,12] and the walker simply reaches point 1 twice.
        if (IndexLastMiddlePathst < IndexFistMiddlePathfin)
        {
            IndexLastMiddlePathst += 1;
            for (int i = IndexLastMiddlePathst; i < IndexFistMiddlePathfin; i++)
            {
                MiddlePathcenter.Add(i);
            }
        }
        else if(IndexLastMiddlePathst > IndexFistMiddlePathfin)
        {
            IndexFistMiddlePathfin += 1;
            for (int i = IndexFistMiddlePathfin; i < IndexLastMiddlePathst; i++)
            {
                MiddlePathcenter.Add(i);
            }
            MiddlePathcenter.Reverse();
        }
       
        bufferPath.AddRange(MiddlePathst);
        bufferPath.AddRange(MiddlePathcenter);
        bufferPath.AddRange(MiddlePathfin);


        foreach (int id in bufferPath)
        {
          
            // Ids with no Map point are skipped, so each prefix must exist in IndexArr for the
            // route to pass through it.
            foreach(PointStructure i in path)
            {
                if(id == i.id)
                {
                    res.Add(i.point);
                    
                }
            }
        }
        
        return bufferPath;
    }

    /// <summary>
    /// Digits of n, most significant first; 0 gives a single 0. Path uses only the length.
    /// </summary>
    public static int[] digitArr(int n)
    {
        if (n == 0)
        {
            return (new int[1]);
        }
        List<int> res = new List<int>();
        while (n != 0)
        {
            res.Add(n % 10);
            n /= 10;
        }
        int[] arr = res.ToArray();
        Array.Reverse(arr);
        return arr;
    }
    /// <summary>
    /// Route positions built by Path and walked by Moving; index points into this list.
    /// </summary>
    List<Vector3> res = new List<Vector3>();
    private void Update()
    {
        
        // Taps count only when the walker is idle, no panel is open and the tap lands on a named
        // collider. Each ClickOnObject call raycasts again and plays the click on a hit.
        if (Input.GetMouseButtonDown(0) && inMovtion == false && PCpanel.activeSelf != true && Sofapanel.activeSelf != true && ReFpanel.activeSelf != true && 
            ClickOnObject() != null && ClickOnObject() != string.Empty && ClickOnObject() != "2")
        {
            // Each tap walks only the route it builds; a tap that builds none ends at once.
            res.Clear();
            index = 0;
            PathDeterminator(ClickOnObject());
            inMovtion = true;
        }
        if (inMovtion == true)
        {
            Moving(res);
        }

    }
    private bool Swither = true;

    /// <summary>
    /// Steps toward dots[index] each frame and advances to the next point within 0.01 units of it.
    /// index keeps its value between calls, until a tap starts a new route.
    /// </summary>
    public void Moving(List<Vector3> dots)
    {

        int dotslenght = dots.Count;
        if ((dots != null) && (dotslenght > 0))
        {
            // distance is measured before this frame's step, so the advance below happens on the
            // frame after the point is reached.
            float distance = Vector3.Distance(transform.position, dots[index]);
            transform.position = Vector3.MoveTowards(transform.position, dots[index], Time.deltaTime * Speed);
            if ((distance <= 0.01f) && (index < (dotslenght - 1)))
            {
                index++;

                // This vector runs from the next point back to the walker, the reverse of travel:
                // moving toward +x gives about 180 degrees, which selects Right, and moving toward
                // -x gives about 0, which selects Left.
                var vectorToTarget = gameObject.transform.position - dots[index];
                float angle = Mathf.Atan2(vectorToTarget.y, vectorToTarget.x) * Mathf.Rad2Deg;
                 
                // Angles outside these four bands keep whichever sprite was shown before.
                if ((angle < 65f && angle > 40))
                {
                    AnimatinState(false, false, true, false, false);
                }
                if ((angle < -110f && angle > -140))
                {
                   
                    AnimatinState(false, true, false, false, false);
                   
                }
                if (((angle < -179 && angle > -180) || (angle > 170 && angle < 180)))
                {
                    AnimatinState(false, false, false, false, true);
                }
                if (angle < 2 && angle > -1)
                {
                    AnimatinState(false, false, false, true, false);

                }
               

                // Play restarts the looping step sound at each new waypoint.
                stepsSource.Play();
                
            }

                                                      
                
                // Vector3 equality in Unity allows a tiny tolerance, and MoveTowards lands exactly
                // on its target, so this holds once the last point is reached.
                if (transform.position == dots[dotslenght - 1])    
                {

                // Arrival at the PC spot saves it, opens its panel, switches the PC sprite on and
                // hides every character sprite.
                if (transform.position == Map[2].transform.position)
                {
                    SaveStartposition("PCPos");
                    PCpanel.SetActive(true);
                    PC_On.SetActive(true);
                    PC_Off.SetActive(false);
                    AnimatinState(false, false, false, false, false);
                }
                if (transform.position == Map[5].transform.position)
                {
                    SaveStartposition("SofaPos");
                    Sofapanel.SetActive(true);
                    Sopha.SetActive(false);
                    Sopha_on.SetActive(true);
                    AnimatinState(false, false, false, false, false);
                }
                if (transform.position == Map[7].transform.position)
                {
                    SaveStartposition("RefregeratorPos");
                    ReFpanel.SetActive(true);
                    Holodilnik.SetActive(true);
                    Holodilnik_off.SetActive(false);
                    AnimatinState(false, false, false, false, false);
                }
                // Back at the start spot the walker saves StartPos, passes ManagerScr's Map and
                // Home to its MapSwitcher and shows the idle sprite.
                if (transform.position == Map[1].transform.position) // Start Position
                            {
                            SaveStartposition("StartPos");
                            ExManager.GetComponent<ManagerScr>().MapSwitcher(ExManager.GetComponent<ManagerScr>().Map, ExManager.GetComponent<ManagerScr>().Home);
                            AnimatinState(true, false, false, false, false);
                            }
                else
                {
                    
                }
              // Ends the walk after any arrival, whichever spot it is.
              inMovtion = false;
              stepsSource.Stop();
              
               
            }
            
        }
        else
        {
            // Also reached after tapping Start, or after a tap that only reopens a panel.
            inMovtion = false;
        }
    }



    /// <summary>
    /// Shows exactly the sprites passed as true; all false hides the character, as is done while a
    /// panel is open.
    /// </summary>
    public void AnimatinState(bool idle, bool up, bool down, bool left, bool right)
    {
        Idle.SetActive(idle);
        Up.SetActive(up);
        Down.SetActive(down);
        Left.SetActive(left);
        Right.SetActive(right);
    }
    private string ClickOnObject()
    {
        string returned = string.Empty;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Takes the 2D hit along the camera ray through the pointer; the hit object's name is what
        // PathDeterminator switches on.
        RaycastHit2D hit = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
        if (hit.collider != null)
        {
            returned = hit.transform.name;
            klickSource.PlayOneShot(klick, 0.25f);
        }
        
        return returned;
    }

    private List<PointStructure> FillOutStructure()
    {
        
        if (Map != null && IndexArr != null)
        {
            for (int i = 0; i < Map.GetLength(0); i++)
            {
                // Map may have at most IndexArr's 8 entries, or IndexArr[i] throws.
                path.Add(new PointStructure(Map[i].transform.position, IndexArr[i]));
            }
        }
        else
        {
            Debug.Log("Map is empty");
        }
       
        return path;
    }
    private void PathDeterminator(string objName)
    {
       // Each Startposition call below also snaps the walker to the saved spot before the route is
       // built from it. Tapping the object at the current spot reopens its panel without walking.
       switch (objName)
        {
            case "Table":
                {
                    Debug.Log("Table");
                    if (Startposition() == "StartPos")
                    {
                        Path(IndexArr, 11, 12);
                    }
                    else if (Startposition() == "SofaPos")
                    {
                        Path(IndexArr, 31, 12);
                    }
                    else if (Startposition() == "RefregeratorPos")
                    {
                        Path(IndexArr, 41, 12);
                    }
                    else if (Startposition() == "PCPos")
                    {
                        SaveStartposition("PCPos");
                        PCpanel.SetActive(true);
                        PC_On.SetActive(true);
                        AnimatinState(false, false, false, false, false);
                        PC_Off.SetActive(false);
                    }
                    else
                    {
                        Debug.Log("boroda" + Startposition());
                    }
                    
                    break;
                }
            case "Sofa":
                {
                    Debug.Log("Sofa");
                    if (Startposition() == "StartPos")
                    {
                        Path(IndexArr, 11, 31);
                    }
                    else if (Startposition() == "PCPos")
                    {
                        Path(IndexArr, 12, 31);
                    }
                    else if (Startposition() == "RefregeratorPos")
                    {
                        Path(IndexArr, 41, 31);
                    }
                    else if (Startposition() == "SofaPos")
                    {
                        Debug.Log("tuta");
                        SaveStartposition("SofaPos");
                        Sofapanel.SetActive(true);
                        Sopha_on.SetActive(true);
                        AnimatinState(false, false, false, false, false);
                        Sopha.SetActive(false);
                    }
                    else
                    {
                        Debug.Log("  boroda" + Startposition());
                    }
                   
                    break;
                }
               
            case "holodilnik":
                {
                    Debug.Log("holosd");
                    if (Startposition() == "StartPos")
                    {
                        Path(IndexArr, 11, 41);
                    }
                    else if (Startposition() == "PCPos")
                    {
                        Path(IndexArr, 12, 41);
                    }
                    else if (Startposition() == "SofaPos")
                    {
                        Path(IndexArr, 31, 41);
                    }
                    else if(Startposition() == "RefregeratorPos")
                    {
                        SaveStartposition("RefregeratorPos");
                        ReFpanel.SetActive(true);
                        Holodilnik.SetActive(true);
                        AnimatinState(false, false, false, false, false);
                        Holodilnik_off.SetActive(false);
                    }
                    else
                    {
                        Debug.Log("  boroda" + Startposition());
                    }

                    break;
                }
                
            case "Door":
                {
                    Debug.Log("door");
                    // Empty means no spot was saved yet; that same call has now stored StartPos
                    // for later taps.
                    if (Startposition() == string.Empty) break;
                    if (Startposition() == "PCPos")
                    {
                        // Leaving a spot closes its panel and restores the object's off sprite at
                        // once; the saved spot stays until arrival at Map[1] stores StartPos.
                        Path(IndexArr, 12, 11);
                        SaveStartposition("PCPos");
                        PCpanel.SetActive(false);
                        PC_On.SetActive(false);
                        AnimatinState(false, false, false, false, false);
                        PC_Off.SetActive(true);
                    }
                    else if(Startposition() == "SofaPos")
                    {
                        Path(IndexArr, 31, 11);
                        SaveStartposition("SofaPos");
                        Sofapanel.SetActive(false);
                        Sopha_on.SetActive(false);
                        AnimatinState(false, false, false, false, false);
                        Sopha.SetActive(true);
                    }
                    else if(Startposition() == "RefregeratorPos")
                    {
                        Path(IndexArr, 41, 11);
                        SaveStartposition("RefregeratorPos");
                        ReFpanel.SetActive(false);
                        Holodilnik.SetActive(false);
                        AnimatinState(false, false, false, false, false);
                        Holodilnik_off.SetActive(true);
                    }
                    else
                    {
                        Debug.Log("boroda"+ Startposition());
                    }
                    break;
                }
                
            case "Start":
                {
                    break;
                }
            case "2":
                {
                    Debug.Log("lustar");
                    break;
                }
            
            // Any other named collider switches off the three on sprites and builds no route.
            default: 
                {
                    Holodilnik.SetActive(false);
                    Sopha_on.SetActive(false);
                    PC_On.SetActive(false);
                    currentOBJ = null;
                    Debug.Log(ClickOnObject());
                    Debug.Log("Pizda");
                    break;
                }
                
        }

    }

    /// <summary>
    /// Reads StartPosition, moves the walker onto the matching Map point and returns the stored
    /// name; an unknown name is returned without moving the walker. With no key it stores StartPos,
    /// moves to Map[1] and returns an empty string.
    /// </summary>
    private string Startposition()
    {
        string returned = string.Empty;
        
        
        if(PlayerPrefs.HasKey("StartPosition"))
        {
            string startposisiotn =  PlayerPrefs.GetString("StartPosition");
            if (startposisiotn == "StartPos")
            {
                transform.position = Map[1].transform.position;
            }
            if (startposisiotn == "PCPos")
            {
                transform.position = Map[2].transform.position;
            }
            if (startposisiotn == "SofaPos")
            {
                transform.position = Map[5].transform.position;
            }
            if (startposisiotn == "RefregeratorPos")
            {
                transform.position = Map[7].transform.position;
            }
            returned = startposisiotn;
        }
        else
        {
            SaveStartposition("StartPos");
            transform.position = Map[1].transform.position;
        }


        return returned;
    }

    private void SaveStartposition(string State)
    {
        PlayerPrefs.SetString("StartPosition", State);
    }
    /// <summary>
    /// These three restore the object's off sprite and the idle character; they change neither the
    /// saved spot nor any panel.
    /// </summary>
    public void StateChangerHolodilnik()
    {
        Holodilnik.SetActive(false);
        AnimatinState(true, false, false, false, false);
        Holodilnik_off.SetActive(true);
    }
    public void StateChangerPC()
    {
        PC_On.SetActive(false);
        AnimatinState(true, false, false, false, false);
        PC_Off.SetActive(true);
    }
    public void StateChangerSopha()
    {
        Debug.Log("d");
        Sopha_on.SetActive(false);
        AnimatinState(true, false, false, false, false);
        Sopha.SetActive(true);
    }

   
    /// <summary>
    /// Each call adds a separate AudioSource to this object, so Awake ends up with two.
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
}
