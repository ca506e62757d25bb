// Stand-in for the school's server and the pick-up API. Settings (environment):
//   BRIVEVIO_SERVER_URL   address to listen on; default http://127.0.0.1:5080
//   BRIVEVIO_SERVER_DATA  data file; default data.json beside the program
using Brivevio.Gestor.Server;

var url = Environment.GetEnvironmentVariable("BRIVEVIO_SERVER_URL") ?? "http://127.0.0.1:5080";
var dados = Environment.GetEnvironmentVariable("BRIVEVIO_SERVER_DATA") ?? Path.Combine(AppContext.BaseDirectory, "data.json");
var servidor = SchoolServer.Start(url, dados);
Console.WriteLine($"[server] listening on {url}, data {Path.GetFullPath(dados)}");
servidor.App.WaitForShutdown();
