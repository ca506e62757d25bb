// Stand-in for the school's server (one tenant's UrlService) and for the pick-up API, on this machine.
// It answers what the app sends from the data file (data.json beside the program, or the file that
// BRIVEVIO_SERVER_DATA names), read again at every request so that edits take effect at once; push
// tokens, card tokens and the pick-up queue live in memory. Every request is printed.
using System.Collections.Concurrent;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace Brivevio.Gestor.Server;

public class SchoolServer
{
    readonly string arquivoDados;
    readonly ConcurrentDictionary<string, string> tokensCarteirinha = new();
    readonly ConcurrentDictionary<string, bool> fila = new();

    /// <summary>Push tokens that registerMobile stored, by login.</summary>
    public ConcurrentDictionary<string, string> TokensPush { get; } = new();

    public WebApplication App { get; }

    public SchoolServer(string url, string arquivoDados)
    {
        this.arquivoDados = arquivoDados;
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        builder.WebHost.UseUrls(url);
        App = builder.Build();
        App.Use(async (contexto, proximo) =>
        {
            // the tenant's address ends in "/" and the app appends "/login/...": accept "//"
            contexto.Request.Path = Regex.Replace(contexto.Request.Path.Value ?? "/", "/{2,}", "/");
            try
            {
                await proximo();
            }
            catch (Exception e) when (!contexto.Response.HasStarted)
            {
                contexto.Response.StatusCode = 500;
                contexto.Items["detalhe"] += $" ({e.Message})";
            }
            Console.WriteLine($"[server] {contexto.Request.Method} {contexto.Request.Path}{contexto.Items["detalhe"]} -> {contexto.Response.StatusCode}");
        });
        App.UseRouting();
        MapeiaLogin();
        MapeiaCarteirinha();
        MapeiaPaginas();
        MapeiaRetirada();
    }

    public static SchoolServer Start(string url, string arquivoDados)
    {
        var servidor = new SchoolServer(url, arquivoDados);
        servidor.App.StartAsync().GetAwaiter().GetResult();
        foreach (var escola in servidor.Dados().escolas)
            Console.WriteLine($"[server] QR code of {escola.nome}: {Cripto.FechaQrCode(escola.tid + ";" + escola.origin)}");
        return servidor;
    }

    Dados Dados() => Brivevio.Gestor.Server.Dados.Ler(arquivoDados);

    /// <summary>A student ("aluno") or staff member ("colaborador") by login, in any case.</summary>
    Pessoa Pessoa(string tipo, string login) =>
        Dados().usuarios.FirstOrDefault(u => u.tipo == tipo && string.Equals(u.login, login, StringComparison.OrdinalIgnoreCase));

    static string Base(HttpRequest pedido) => $"{pedido.Scheme}://{pedido.Host}";

    void MapeiaLogin()
    {
        App.MapPost("/login/{metodo}", async (string metodo, HttpContext contexto) =>
        {
            var corpo = await new StreamReader(contexto.Request.Body).ReadToEndAsync();
            var pedido = JsonSerializer.Deserialize<Dictionary<string, string>>(corpo);
            string login, senha;
            try
            {
                login = Cripto.AbreLogin(pedido["usuario"]);
                senha = Cripto.AbreLogin(pedido["pass"]);
            }
            catch (Exception e) when (e is FormatException or System.Security.Cryptography.CryptographicException or KeyNotFoundException or ArgumentNullException)
            {
                return Results.BadRequest();
            }
            var acao = pedido.GetValueOrDefault("action");
            contexto.Items["detalhe"] = $" {acao} {login}";
            var tipo = metodo == "aluno.ge" ? "aluno" : "colaborador";
            var pessoa = Pessoa(tipo, login);
            if (pessoa == null || pedido.GetValueOrDefault("senha") != pessoa.senhaSha1 || Cripto.Sha1(senha) != pessoa.senhaSha1)
                return Results.Text("Usuario ou senha invalidos", statusCode: 401);

            switch (acao)
            {
                case "loginXML":
                    var token = Guid.NewGuid().ToString("N");
                    tokensCarteirinha[pessoa.login.ToLowerInvariant()] = token;
                    return Results.Text(LoginXml(pessoa, token).ToString(), "application/xml");
                case "listNotificacoes":
                    var avisos = new XElement("Notificacoes", pessoa.alertas.Select(a => new XElement("Notificacao",
                        new XElement("Titulo", a.titulo), new XElement("Mensagem", a.mensagem), new XElement("DataHora", a.dataHora),
                        new XElement("URL", string.IsNullOrEmpty(a.url) || !a.url.StartsWith("/") ? a.url : Base(contexto.Request) + a.url))));
                    return Results.Text(avisos.ToString(), "application/xml");
                case "countMensagensChat":
                    return Results.Text(pessoa.chat);
                case "registerMobile":
                    TokensPush[pessoa.login] = pedido.GetValueOrDefault("token");
                    contexto.Items["detalhe"] += $" token={pedido.GetValueOrDefault("token")}";
                    return Results.Ok();
                case "unregisterMobile":
                    TokensPush.TryRemove(pessoa.login, out _);
                    return Results.Ok();
                default:
                    return Results.BadRequest();
            }
        });
    }

    static XElement LoginXml(Pessoa pessoa, string token) => new XElement("login",
        new XElement("authenticated", true),
        new XElement("completeName", pessoa.nome),
        new XElement("qtdMensagemChat", pessoa.chat),
        new XElement("responsavel", pessoa.responsavel),
        pessoa.foto == null ? null : new XElement("foto", pessoa.foto),
        new XElement("tokenCarteirinhaDigital", token),
        new XElement("exibeCarteirinhaDigital", pessoa.exibeCarteirinha),
        new XElement("exibeIconeAppRetiradaAluno", pessoa.exibeRetirada),
        new XElement("matriculas", pessoa.matriculas.Select(m => new XElement("matricula",
            new XElement("registroMatricula", m.rm), new XElement("periodoLetivo", m.periodoLetivo), new XElement("serie", m.serie),
            new XElement("unidadeEnsino", m.unidade), new XElement("turmas", new XElement("turmas", new XElement("turma", m.turma)))))));

    void MapeiaCarteirinha()
    {
        const string raiz = "/services/carteirinhadigital/rest";

        // The card's calls carry the token of the user's last login; an older one is refused.
        IResult Recusa(HttpContext contexto, Pessoa pessoa, string senha)
        {
            if (pessoa == null || senha != pessoa.senhaSha1)
                return Results.StatusCode(403);
            tokensCarteirinha.TryGetValue(pessoa.login.ToLowerInvariant(), out var token);
            if (contexto.Request.Headers.Authorization.ToString() == "Bearer " + token)
                return null;
            contexto.Response.Headers.WWWAuthenticate = "Bearer error=\"invalid_token\"";
            return Results.StatusCode(401);
        }

        (Pessoa, MatriculaAluno) Matricula(string matricula) => Dados().usuarios
            .SelectMany(p => p.matriculas.Select(m => (p, m)))
            .FirstOrDefault(pm => pm.m.idMatricula.ToString() == matricula);

        App.MapGet(raiz + "/matriculascomcarteirinha", (string senha, string rmlogado, HttpContext contexto) =>
        {
            var pessoa = Pessoa("aluno", rmlogado);
            return Recusa(contexto, pessoa, senha) ?? Results.Json(new
            {
                acao = "matriculascomcarteirinha",
                dados = pessoa.matriculas.Select(m => new { m.curso, m.idMatricula, m.serie }),
                response = "OK",
                statusProcessamento = "SUCESSO"
            });
        });

        App.MapGet(raiz + "/matriculacomcarteirinha", (string matricula, string senha, HttpContext contexto) =>
        {
            var (pessoa, m) = Matricula(matricula);
            return Recusa(contexto, pessoa, senha) ?? Results.Json(new
            {
                acao = "matriculacomcarteirinha",
                dados = new
                {
                    dadosAluno = new { pessoa.cpf, pessoa.foto, pessoa.nascimento, pessoa.nome, raEscolar = pessoa.login, rg = (string)null },
                    dadosMatricula = new { m.curso, m.rm, m.serie, m.turma, m.turno, unidadeEnsino = m.unidade, m.situacao },
                    dataHoraGeracaoToken = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"),
                    dataValidade = m.rodape,
                    m.download,
                    m.rodape,
                    url = $"{Base(contexto.Request)}/carteirinha/validar/{m.idMatricula}",
                    m.visualiza,
                    corCarteirinha = m.cor
                },
                response = "OK",
                statusProcessamento = "SUCESSO"
            });
        });

        App.MapGet(raiz + "/carteirinha", (string matricula, string senha, string tipo, HttpContext contexto) =>
        {
            var (pessoa, m) = Matricula(matricula);
            contexto.Items["detalhe"] = $" {tipo} {matricula}";
            var recusa = Recusa(contexto, pessoa, senha);
            if (recusa != null)
                return recusa;
            if (tipo == "PNG")
                return Results.File(Documentos.PngQrCode($"{Base(contexto.Request)}/carteirinha/validar/{m.idMatricula}"), "image/png");
            return Results.File(Documentos.Pdf(new[]
            {
                "Carteirinha de Estudante", pessoa.nome, $"{m.curso} - {m.serie}", $"Turma {m.turma} - {m.turno}",
                m.unidade, $"RM {m.rm}", $"Situacao: {m.situacao}", m.rodape
            }), "application/pdf");
        });
    }

    void MapeiaPaginas()
    {
        static IResult Pagina(string pagina, string titulo, string corpo) => Results.Content(
            $"<html><head><meta name=\"brivevio_pagina\" content=\"{pagina}\"><title>{titulo}</title></head><body>{corpo}</body></html>", "text/html");

        IResult Portal(Pessoa pessoa, string senhaCodificada, string destino)
        {
            if (pessoa == null || senhaCodificada != pessoa.senhaSha1)
                return Pagina("login", "Login", "<p>Usuario ou senha invalidos</p>");
            return destino == "chat"
                ? Pagina("chat", $"Chat - {pessoa.nome}", $"<p>Mensagens de {pessoa.nome}</p>")
                : Pagina("home", $"Portal - {pessoa.nome}", $"<p>Ola, {pessoa.nome}</p>");
        }

        App.MapGet("/login/logoff.ge", (string url, string app_lat, string app_lon, HttpContext contexto) =>
        {
            // GPS tenants send the device's position beside the address to open
            if (app_lat != null)
                contexto.Items["detalhe"] = $" at {app_lat},{app_lon}";
            return Results.Redirect(string.IsNullOrEmpty(url) ? "/" : url);
        });
        App.MapGet("/aluno/loginAuto.faces", (string ra, string senhaCodificada, string destino) =>
            Portal(Pessoa("aluno", ra), senhaCodificada, destino));
        App.MapGet("/admin", (string usuario, string senhaCodificada) =>
            Portal(Pessoa("colaborador", usuario), senhaCodificada, null));
        App.MapGet("/admin/chat", (string usuario, string senhaCodificada) =>
            Portal(Pessoa("colaborador", usuario), senhaCodificada, "chat"));
        App.MapGet("/faces/aluno/cadastrarSenha.xhtml", () => Pagina("cadastrarSenha", "Cadastrar senha", "<p>Informe seu RM e e-mail</p>"));
        App.MapGet("/avisos/{aviso}", (string aviso) => Pagina("aviso", $"Aviso - {aviso}", $"<p>{aviso}</p>"));
        App.MapGet("/carteirinha/validar/{matricula}", (string matricula) => Pagina("validacao", "Carteirinha valida", $"<p>Matricula {matricula}</p>"));
    }

    void MapeiaRetirada()
    {
        const string raiz = "/api/QRCode";

        static Escola Escola(Dados dados, HttpRequest pedido)
        {
            var tid = Cripto.AbreQrCode(pedido.Headers["tid"]);
            var origin = Cripto.AbreQrCode(pedido.Headers["origin"]);
            return dados.escolas.FirstOrDefault(e => e.tid == tid && e.origin == origin);
        }

        App.MapGet(raiz + "/{login}/solicitaSaida", (string login, HttpRequest pedido) =>
        {
            var dados = Dados();
            var escola = Escola(dados, pedido);
            if (escola == null)
                return Results.Text("Escola nao encontrada", statusCode: 500);
            var alunos = dados.responsaveis.Where(r => r.tid == escola.tid && string.Equals(r.login, login, StringComparison.OrdinalIgnoreCase))
                .SelectMany(r => r.alunos).ToList();
            return alunos.Count == 0 ? Results.NotFound() : Results.Json(alunos);
        });

        App.MapPost(raiz + "/GeraFilaPorAlunos", (List<string> ras, HttpRequest pedido, HttpContext contexto) =>
        {
            var escola = Escola(Dados(), pedido);
            if (escola == null)
                return Results.Text("Escola nao encontrada", statusCode: 500);
            contexto.Items["detalhe"] = $" {escola.tid} [{string.Join(",", ras)}]";
            var novos = ras.Count(ra => fila.TryAdd($"{escola.tid}|{ra}|{DateTime.Today:yyyy-MM-dd}", true));
            return novos > 0
                ? Results.Text($"{novos} aluno(s) na fila de saida", statusCode: 201)
                : Results.Text("Os alunos selecionados ja estao na fila de saida.");
        });
    }
}
