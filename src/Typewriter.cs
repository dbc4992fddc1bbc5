using System.Collections;
using UnityEngine;

/// <summary>
/// The journal's typewriter: counts the characters typed on the current line, moves the carriage a
/// step for each and the paper up a step for each new line.
/// </summary>
public class Typewriter : MonoBehaviour
{
    public int lines;
    public int charactersTypedThisLine;
    public int maxCharactersPerLine = 40;

    public Transform carriage;
    public Transform paper;
    public float carriageStep = 0.01f;
    public float paperStep = 0.01f;

    private Vector3 _carriageStart;
    private Vector3 _paperStart;
    private Journal _journal;

    void Start()
    {
        _journal = FindObjectOfType<Journal>();
        _carriageStart = carriage.localPosition;
        _paperStart = paper.localPosition;
        StartCoroutine("CountCharacters");
    }

    void Update()
    {
        // Runs before the journal's Update, so the journal sees the line restarted and takes the Return.
        if (_journal._bActive && Input.GetKeyDown(KeyCode.Return))
        {
            ResetCarriage();
            paper.localPosition += Vector3.up * paperStep;
        }
    }

    // Resumes after every Update of the frame, so the journal has checked the count before it grows.
    IEnumerator CountCharacters()
    {
        while (true)
        {
            yield return null;

            if (_journal._bActive)
            {
                foreach (char letter in Input.inputString)
                {
                    if (!char.IsControl(letter))
                    {
                        charactersTypedThisLine += 1;
                        carriage.localPosition += Vector3.left * carriageStep;
                    }
                }
            }
        }
    }

    public void ResetCarriage()
    {
        carriage.localPosition = _carriageStart;
        charactersTypedThisLine = 0;
    }

    public void ResetPaper()
    {
        paper.localPosition = _paperStart;
    }
}
