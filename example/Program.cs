using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The start: each typed line names keys to hold (a d w s r return) and the seconds to hold them for
// (no number: one frame); "start" and "quit" press the menu's buttons.
Host.Load("Menu");
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    var menu = UnityEngine.Object.FindObjectOfType<MenueManager>();
    if (menu != null && words.Contains("start"))
    {
        menu.StartGame();
    }
    if (menu != null && words.Contains("quit"))
    {
        menu.QuitGame();
    }
    float seconds = words.Sum(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out var s) ? s : 0);
    Host.Play(seconds, words);
    Console.WriteLine(Host.Show());
}
