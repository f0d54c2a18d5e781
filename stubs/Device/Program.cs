// Stand-in for the Android phone: runs the app in this terminal. Lines typed (or piped) on
// standard input tap and type on the screen it prints.
using Device;

var dataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GARDANIA.RegoCheck.Device");
var apiLevel = 35;
for (var i = 0; i + 1 < args.Length; i += 2)
{
    if (args[i] == "--data") dataDirectory = args[i + 1];
    if (args[i] == "--api") apiLevel = int.Parse(args[i + 1]);
}

Console.WriteLine("Phone: type a number to tap, a number and text to type into a field, back, menu, layout, or quit.");
using var phone = new Phone(dataDirectory, apiLevel, Console.Out);
Console.Write(phone.Screen());
while (Console.ReadLine() is string line && line.Trim() != "quit")
{
    Console.WriteLine($"> {line}");
    Console.Write(phone.Send(line));
}
