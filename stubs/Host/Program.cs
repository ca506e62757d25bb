// Stand-in for the phone: starts the app on this machine and reads the user's commands, one a line,
// from standard input (a terminal, a file or tmux), printing the screen after each.
//   dotnet run --project stubs/Host [-- --push-url <url> [--login <login>] [--tipo Aluno|Professor]]
// Settings: see PhoneSettings (environment variables BRIVEVIO_*) and the README.
using System;
using Brivevio.Gestor.Forms;
using Brivevio.Gestor.Host;

var settings = new PhoneSettings();
for (var i = 0; i + 1 < args.Length; i += 2)
{
    switch (args[i])
    {
        case "--push-url": settings.PushUrl = args[i + 1]; break;
        case "--login": settings.PushLogin = args[i + 1]; break;
        case "--tipo": settings.PushTipo = Enum.Parse<TipoLogin>(args[i + 1]); break;
    }
}

// the app's and the stand-ins' own output is kept by the phone and shown with each step
var screen = new System.IO.StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true };
using var phone = Phone.Start(settings);
screen.Write(phone.Run("show"));
string line;
while ((line = Console.In.ReadLine()) != null && line.Trim() != "quit")
    screen.Write($"> {line}\n{phone.Run(line)}");
