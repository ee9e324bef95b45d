// The start: reads the host's commands from standard input, one a line, until the input ends or the
// game calls Application.Quit. See README.md for the commands.
using System;
using UnityEngine;

Host.Boot();
Host.Print();
for (string line; !Application.quitCalled && (line = Console.ReadLine()) != null;)
    Host.Do(line);
