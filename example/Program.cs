using System;
using System.Globalization;

// Does the host's part: builds the level, then runs frames on the commands typed, one a line.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
var level = new Level();
Console.WriteLine(level.State());
string line;
while ((line = Console.ReadLine()) != null)
{
    Console.WriteLine(level.Command(line));
}
