// The start: reads the host's commands from standard input, one a line, until the input ends or the
// game calls Application.Quit. See README.md for the commands. The stand-in ranking server keeps its
// records in a file in the working folder, so that they outlive the run.
using System;
using UnityEngine;

NCMB.NCMBServer.DataFile = "ranking-server-data.json";
Host.Boot();
Host.Print();
for (string line; !Application.quitCalled && (line = Console.ReadLine()) != null;)
    Host.Do(line);
