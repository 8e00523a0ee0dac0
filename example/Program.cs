// The start: loads the game's scenes into the engine stand-in and runs the typed commands, one a line,
// until the input ends or the game quits.
using System;
using UnityEngine;

Scenes.Load();
string line;
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
    Commands.Run(line);
