/*
 * Runs a list of page objects as a comic. The start menu toggles pick an entry page from
 * SectionIndicies, and that page's PageScript is then begun. FixedUpdate waits until the active
 * page deactivates itself, then shows the next page after half a second, or shows the end canvas
 * and quits three seconds later. Pressing Escape ends the comic early in the same way. DoNotUpdate
 * keeps FixedUpdate idle until StartComic runs and while a page change or exit is pending.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ComicMasterScript : MonoBehaviour
{
    /// <summary>
    /// These values are used as indexes into SectionIndicies, so that list needs at least four
    /// entries.
    /// </summary>
    enum enumStart { DISCOVERY=0, WTF, INVESTIGATE, UNBELIEVABLE };

    public List<GameObject> Comic;
    public List<int> SectionIndicies;
    private int CurrentPage;
    bool DoNotUpdate = true;

    public GameObject StartCanvas;
    public Toggle Discovery_Toggle;
    public Toggle WTF_Toggle;
    public Toggle Investigate_Toggle;
    public Toggle Unbelievable_Toggle;

    public GameObject EndCanvas;
    public TMP_Text EndDescription;

    void Start()
    {
        StartCanvas.SetActive(true);
    }

    public void StartComic()
    {
        // UNBELIEVABLE is the fallback when no other toggle is on; otherwise the first toggle that
        // is on, checked in the order Discovery, WTF, Investigate, wins.
        CurrentPage = SectionIndicies[(int)enumStart.UNBELIEVABLE];

        if (Discovery_Toggle.isOn)
        {
            CurrentPage = SectionIndicies[(int)enumStart.DISCOVERY];
        } else if (WTF_Toggle.isOn)
        {
            CurrentPage = SectionIndicies[(int)enumStart.WTF];
        } else if (Investigate_Toggle.isOn)
        {
            CurrentPage = SectionIndicies[(int)enumStart.INVESTIGATE];
        }

        StartCanvas.SetActive(false);
        Comic[CurrentPage].SetActive(true);
        Comic[CurrentPage].GetComponent<PageScript>().Begin();
        DoNotUpdate = false;
    }

    void FixedUpdate()
    {
        if (DoNotUpdate)
            return;

        if (Input.GetKey(KeyCode.Escape))
        {
            EndCanvas.SetActive(true);
            EndDescription.text = "Ended with ESC key.";
            // Invoke looks the method up by its name string, so renaming EndComic without changing
            // this text would stop it being called.
            Invoke("EndComic", 3.0f);
            return;
        }

        // A page signals it is finished by deactivating its own GameObject.
        if (Comic[CurrentPage].activeSelf)
            return;

        CurrentPage++;
        if (CurrentPage >= Comic.Count)
        {
        
            EndCanvas.SetActive(true);
            EndDescription.text = "Have some fun every day.";
            Invoke("EndComic", 3.0f);

        } else
            Invoke("NextPage", 0.5f);

        // This is set after the change is scheduled, so FixedUpdate cannot advance again before
        // NextPage or EndComic runs.
        DoNotUpdate = true;
    }

    void NextPage()
    {
         Comic[CurrentPage].SetActive(true);
         Comic[CurrentPage].GetComponent<PageScript>().Begin();
         DoNotUpdate = false;
    }

    void EndComic()
    {
        Application.Quit();
    }
}
