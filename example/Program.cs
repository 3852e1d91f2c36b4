// The engine's part: builds the comic's scene in code, ticks the toggle named on the command line,
// clicks Start, holds ESC from SECONDS on where given, and runs the player loop until the comic quits.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

// Objects built before the first Time.Step print nothing when hidden, because the stub prints only
// once the loop runs.
GameObject Inactive(string name)
{
    var gameObject = new GameObject(name);
    gameObject.SetActive(false);
    return gameObject;
}

AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

// Each dialog is hidden at first and has a clip whose length sets how long it lasts.
PageScript.strucDialog Dialog(int number, float length, float volume, float pan) =>
    new() { Dialog = Inactive("Dialog " + number), Clip = Clip("voice " + number, length), Volume = volume, Pan = pan, EndDelay = 0.5f };

GameObject Page(int number, AudioClip sound, float delay, params PageScript.strucDialog[] dialogs)
{
    GameObject page = Inactive("Page " + number);
    page.AddComponent<AudioSource>();
    PageScript script = page.AddComponent<PageScript>();
    script.SoundClip = sound;
    script.StartDelay = delay;
    script.Dialogs = dialogs.ToList();
    return page;
}

ComicMasterScript master = new GameObject("Comic").AddComponent<ComicMasterScript>();
master.StartCanvas = Inactive("StartCanvas");
master.EndCanvas = Inactive("EndCanvas");
master.EndDescription = new GameObject("EndDescription").AddComponent<TMP_Text>();
// A toggle is on when its word appears anywhere in the arguments, so several can be on at once.
// With none on, the tests expect Page 4.
master.Discovery_Toggle = new Toggle { isOn = args.Contains("discovery") };
master.WTF_Toggle = new Toggle { isOn = args.Contains("wtf") };
master.Investigate_Toggle = new Toggle { isOn = args.Contains("investigate") };
master.Comic = new()
{
    Page(1, Clip("sound 1", 2), 1, Dialog(1, 1.5f, 1, -0.5f), Dialog(2, 1, 0.6f, 0.5f)),
    Page(2, null, 0.5f, Dialog(3, 2, 0.8f, 0)),
    Page(3, Clip("sound 3", 1), 0.5f),
    Page(4, Clip("sound 4", 1), 0, Dialog(4, 1, 1, 0.25f)),
};
master.SectionIndicies = new() { 0, 1, 2, 3 };

// The last argument, if it parses as a number, is the time to hold ESC: "discovery 4" gives 4.
// "wtf" or no arguments give float.MaxValue, so ESC is never held.
float escape = float.TryParse(args.LastOrDefault(), out float seconds) ? seconds : float.MaxValue;
// This first step runs Start at time 0 and moves time to 0.02, so whatever StartComic prints is
// stamped 0.02.
Time.Step();
master.StartComic();
do
{
    // Once set, the key stays held. The loop ends when Application.Quit makes Step return false.
    if (Time.time >= escape)
        Input.HeldKey = KeyCode.Escape;
} while (Time.Step());
