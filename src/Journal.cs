/*
 * Runs an in-game typewriter journal: a left click on this object opens a text overlay, and
 * keystrokes that pass a character whitelist build the string _typed, which is copied into the
 * on-screen text every frame. Page text is kept in _pages by page index, and _pageLines holds each
 * page's line count, which is swapped in and out of the shared Typewriter's lines as the arrow
 * keys turn pages. While open, it holds the Menu in its Journal state, raises the vignette and
 * enables blur. Closing with Escape or a right click rewrites every page to a text file under the
 * user's documents folder.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using UnityStandardAssets.ImageEffects;

public class Journal : MonoBehaviour
{
    public bool bActive
    {
        get { return _bActive; }
        set { }
    }

    private float _beginFocalLength = 1.2f;

    public Menu menu;

    public bool _bActive;
    private int _currentPageNumber;

    public string _typed = string.Empty;

    /// <summary>
    /// Page 0 is added when the journal is first created, and SaveText writes the entries out in
    /// enumeration order.
    /// </summary>
    public Dictionary<int, string> _pages = new Dictionary<int, string>();
    /// <summary>
    /// The page-turn code reads and writes entries here by index, so the list must already hold an
    /// entry for the current page and for the page being turned to.
    /// </summary>
    public List<int> _pageLines = new List<int>();

    /// <summary>
    /// Applied to one character at a time; anything outside the set, including control characters
    /// such as backspace, never reaches _typed.
    /// </summary>
    private Regex regCheck = new Regex(@"^[a-zA-Z0-9 .,!?/:;_+=~@£%^&*()#€$'""-]*$");
    /// <summary>
    /// Matches any string containing 'x'; backspace treats 'x' as an already erased character.
    /// </summary>
    private Regex regCheckDelete = new Regex(@"x");

    private GameObject _journal;

    private string kJournalPath;
    private string kJournalNumberSaveKey = "JOURNAL_NUMBER_SAVE_KEY";

    PlayerMovement PlayerMovement;
    Typewriter Typewriter;

    private VignetteAndChromaticAberration _vignette;
    private DepthOfField _depthOfField;
    private Blur _blur;
    private PlayerMovement _movement;

    private Text _journalTxt;
    private Text _topTxt;
    private Text _pageNumberText;
    public PlayerInteraction PlayerInteraction;

    public FMODAsset ReturnPaper;

    public ReticuleType _journalReticuleType;

    /// <summary>
    /// Shows the top text and appends the name followed by "... ", so repeated finds build one
    /// running list.
    /// </summary>
    public void FoundItem(string Name)
    {
        _topTxt.gameObject.SetActive(true);
        _topTxt.text += Name + "... ";
    }

    void Awake()
    {
        Typewriter = GameObject.FindObjectOfType<Typewriter>();
        PlayerMovement = GameObject.FindObjectOfType<PlayerMovement>();
        PlayerInteraction = GameObject.FindObjectOfType<PlayerInteraction>();

        // These lookups run before the objects are hidden below, because GameObject.Find only
        // returns active objects.
        _journalTxt = GameObject.Find("journalText").GetComponent<Text>();
        _topTxt = GameObject.Find("topText").GetComponent<Text>();
        _topTxt.gameObject.SetActive(false);
        _pageNumberText = GameObject.Find("PageNumber").GetComponent<Text>();
        _journal = GameObject.Find("journalGUI").gameObject;

        Debug.Log("<color=green>" + Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "</color>");

        _journal.SetActive(false);

        CreateDirectory();
    }

    void Update()
    {
        if (Camera.main)
        {
            // The camera effects are fetched each frame until found, so they are picked up once a
            // main camera exists.
            if (!_vignette)
                _vignette = Camera.main.GetComponent<VignetteAndChromaticAberration>();

            if (!_blur)
            {
                _blur = Camera.main.GetComponent<Blur>();
                _blur.enabled = false;
            }
        }

        if (_bActive)
        {
            _pageNumberText.text = (_currentPageNumber + 1).ToString();

            menu.menuState = Menu.MenuStates.Journal;
            // Set every frame while open; with menuState at Journal, Menu's Game branch, which
            // opens the game menu on Escape, does not run.
            PlayerMovement._journalActive = true;

            // Normal typing needs fewer than 20 lines and room left on the current line; Return
            // adds a newline and bumps Typewriter.lines.
            if (Typewriter.lines < 20 && Typewriter.charactersTypedThisLine < Typewriter.maxCharactersPerLine)
            {
                if (Input.anyKeyDown)
                {
                    Debug.Log(Input.inputString);
                }

                foreach (char letter in Input.inputString)
                {
                    if (regCheck.IsMatch(letter.ToString()))
                    {
                        _typed = _typed.Substring(0, _typed.Length);
                        _typed += letter;
                    }
                }

                if (Input.GetKeyDown(KeyCode.Return))
                {
                    Typewriter.lines += 1;
                    _typed += '\n';
                }
            }
            else if (Typewriter.lines < 20 && Typewriter.charactersTypedThisLine < Typewriter.maxCharactersPerLine+1)
            {
                foreach (char letter in Input.inputString)
                {
                    if (regCheck.IsMatch(letter.ToString()))
                    {
                        _typed = _typed.Substring(0, _typed.Length);
                        _typed += "-";
                    }
                }
            }

            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                // Turning forward needs some text on the page; the page's text and line count are
                // stored, then the next page's count is loaded from _pageLines, replacing the
                // increment just made.
                if (_typed.Length > 0)
                {
                    _pageLines[_currentPageNumber] = Typewriter.lines;
                    Debug.Log("go right one page - _pageLines[_currentPageNumber] = " + _pageLines[_currentPageNumber]);

                    Typewriter.lines += 1;

                    _pages[_currentPageNumber] = _journalTxt.text;

                    _currentPageNumber += 1;

                    Typewriter.lines = _pageLines[_currentPageNumber];


                    if (!_pages.ContainsKey(_currentPageNumber))
                        _pages.Add(_currentPageNumber, string.Empty);
                    else
                        _pages[_currentPageNumber] += "- \n";

                    _typed = _pages[_currentPageNumber];

                    _pages[_currentPageNumber - 1] += "- \n";

                    Typewriter.charactersTypedThisLine = 0;
                }
                Typewriter.ResetPaper();
                Typewriter.ResetCarriage();
                Debug.Log("Current Page: " + _currentPageNumber);
            }

            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                // Page 0 has no page before it, so LeftArrow there only logs and resets the paper.
                if (_currentPageNumber > 0)
                {
                    _pages[_currentPageNumber] = _journalTxt.text;
                    _pageLines[_currentPageNumber] = Typewriter.lines;
                    _currentPageNumber -= 1;
                    _typed = _pages[_currentPageNumber];

                    Typewriter.lines = _pageLines[_currentPageNumber];

                }

                Debug.Log("current lines = " + _pageLines[_currentPageNumber]);
                
                Typewriter.ResetPaper();
                Typewriter.ResetCarriage();
                Debug.Log("Current Page: " + _currentPageNumber);
            }

            if (_vignette)
            {
                // Intensity rises 30 per second until it reaches 4; at 60 fps that is 0.5 per
                // frame, about eight frames, and the last step can pass 4 slightly.
                if (_vignette.intensity < 4)
                {
                    _vignette.intensity += Time.deltaTime * 30;
                }
            }

            if (_blur)
            {
                _blur.enabled = true;
            }

            if (Input.GetKeyDown(KeyCode.Backspace))
            {
                print ("hit backspace");

                // Scanning from the end, the last character that is not 'x' becomes 'x', so "cat"
                // turns into "cax" and then "cxx". The return ends Update early, so the overlay
                // text and the close keys are handled on the next frame.
                var charArray = _typed.ToCharArray();
                for (var i = charArray.Length - 1; i > -1; i--)
                {
                    if (!regCheckDelete.IsMatch(charArray[i].ToString()))
                    {
                        charArray[i] = 'x';
                        _typed = new string(charArray);
                        return;
                    }
                }
            }

            if ((Input.GetMouseButtonDown(1) && _bActive) || Input.GetKeyDown(KeyCode.Escape))
            {
                if (_bActive)
                {
                    // The page is stored from the overlay text, which holds _typed as it was at
                    // the end of the previous frame.
                    _pages[_currentPageNumber] = _journalTxt.text;
                    _bActive = false;
                    _journal.SetActive(false);
                    menu.menuState = Menu.MenuStates.Game;

                    Debug.Log("finished typing");

                    // The entry file is deleted and then written in append mode, so it holds every
                    // page once instead of stacking a copy from each close.
                    if (File.Exists(kJournalPath))
                    {
                        File.Delete(kJournalPath);
                    }

                    SaveText();
                }
            }
        }
        else
        {
            if (_vignette)
            {
                // Closing fades the vignette at 50 per second, faster than it rose, until it is at
                // or just below 0.
                if (_vignette.intensity > 0)
                {
                    _vignette.intensity -= Time.deltaTime * 50;
                }
            }

            if (_blur)
            {
                _blur.enabled = false;
            }

            PlayerMovement._journalActive = false;
        }

        if (Input.GetMouseButtonUp(0) && !_bActive)
        {
            if (!Camera.main)
                return;

            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, Mathf.Infinity))
            {
                if (hit.transform.GetComponent<Journal>())
                {

                    // While the scroll is held, a click on the journal returns it: the held scroll
                    // is discarded, a sound plays, and the typewriter paper and its collider come
                    // back 0.1 s later through the coroutine.
                    if (PlayerInteraction.heldItem != null && PlayerInteraction.heldItem.tag == "PaperScroll")
                    {
                        Debug.Log("put paper back");
                        StartCoroutine("EnablePaperAndCollider");
                        _journalReticuleType._retType = ReticuleType.retType._retItem;

                        PlayerInteraction.GetRidOfScroll();
                        FMOD_StudioSystem.instance.PlayOneShot(ReturnPaper, transform.position);
                    }
                    else
                    {
                        // Opening is refused while a bottle message is held or while the
                        // typewriter paper is hidden, for example during the 0.1 s after the
                        // scroll is returned.
                        if ((PlayerInteraction.heldItem != null && PlayerInteraction.heldItem.tag == "BottleMessage") ||(!PlayerInteraction.TypewriterPaper.activeInHierarchy))
                            return;
                        _bActive = true;
                        _journal.SetActive(true);

                        CreateJournal();
                    }
                }
            }
        }

        // Mirrors _typed into the overlay every frame, whether the journal is open or closed.
        if (_journalTxt)
            _journalTxt.text = _typed;
    }

    public IEnumerator EnablePaperAndCollider()
    {
        yield return new WaitForSeconds(0.1f);
        Debug.Log("EnablePaperAndCollider");
        PlayerInteraction.TypewriterPaper.SetActive(true);
        PlayerInteraction.PaperCollider.SetActive(true);
        yield return null;
    }

    /// <summary>
    /// Turns the page without the "- \n" markers or the typewriter reset that the RightArrow
    /// handler applies; it needs the same _pageLines entries and leaves the page unchanged when
    /// _typed is empty.
    /// </summary>
    public void NextPage()
    {
        if (_typed.Length > 0)
        {
            _pages[_currentPageNumber] = _journalTxt.text;
            _pageLines[_currentPageNumber] = Typewriter.lines;
            _currentPageNumber += 1;

            if (!_pages.ContainsKey(_currentPageNumber))
                _pages.Add(_currentPageNumber, string.Empty);

            _typed = _pages[_currentPageNumber];

            Typewriter.lines = _pageLines[_currentPageNumber];
            Typewriter.charactersTypedThisLine = 0;
        }

        Debug.Log("Current Page: " + _currentPageNumber);
    }

    private void CreateDirectory()
    {
        bool exists = System.IO.Directory.Exists(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/TRAWL/");

        if (!exists)
        {
            System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/TRAWL/");
        }
    }

    private bool journalCreated = false;

    private void CreateJournal()
    {
        print("creating journal");
        // Runs once per component lifetime, so later openings keep the same file and pages.
        if (!journalCreated)
        {
            journalCreated = true;

            if (!PlayerPrefs.HasKey(kJournalNumberSaveKey))
            {
                PlayerPrefs.SetInt(kJournalNumberSaveKey, 1);
            }

            // Example: with no saved key the entry is 1 and the stored value becomes 2, so the
            // next session's file name carries Entry 2.
            int kJournalNumber = PlayerPrefs.GetInt(kJournalNumberSaveKey);

            kJournalPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/TRAWL/Year " + DateTime.Now.Year + " - Day " + DateTime.Now.DayOfYear + " - Entry " + kJournalNumber + ".txt";
            kJournalNumber++;
            PlayerPrefs.SetInt(kJournalNumberSaveKey, kJournalNumber);
               
            Debug.Log(kJournalPath);

            LoadJournal();
        }
        else
        {
            return;
        }
    }

    private void LoadJournal()
    {
        // Creates an empty file at the path, replacing any existing one, and starts page 0 empty;
        // the once-only guard in CreateJournal keeps Add from meeting an existing page 0.
        File.CreateText(kJournalPath).Close();

        _typed = string.Empty;
        _pages.Add(0, _typed);
    }

    private void SaveText()
    {
        string lines = string.Empty;
        int emptycounter = 0;
        // The separator test looks at the text gathered so far, not at this page alone: pages "",
        // "hi" and "" give "hi", a separator, then a second separator after the empty third page.
        foreach (var kvp in _pages)
        {
            lines += kvp.Value;

            if (!string.IsNullOrEmpty(lines))
            {
                lines += "\n\n----------------- -=- -----------------\n\n";
                emptycounter++;
            }
        }

        StreamWriter writer = new StreamWriter(kJournalPath, true);
        // Pipe characters are removed before writing.
        writer.Write(lines.Replace("|", string.Empty));

        Debug.Log("<color=cyan> Saved: " + lines + "</color>");
        writer.Close();
    }
}
