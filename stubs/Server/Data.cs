// Stand-in for the school's server: the shape of its data file (data.json beside the program).
using System.Text.Json;

namespace Brivevio.Gestor.Server;

public class Dados
{
    public List<Pessoa> usuarios { get; set; } = new();
    public List<Escola> escolas { get; set; } = new();
    public List<Responsavel> responsaveis { get; set; } = new();

    static readonly JsonSerializerOptions options = new() { PropertyNameCaseInsensitive = true };

    public static Dados Ler(string arquivo) => JsonSerializer.Deserialize<Dados>(File.ReadAllText(arquivo), options);
}

public class Pessoa
{
    public string login { get; set; }
    public string tipo { get; set; }
    public string senhaSha1 { get; set; }
    public string nome { get; set; }
    public string cpf { get; set; }
    public string nascimento { get; set; }
    public string foto { get; set; }
    public string chat { get; set; }
    public bool exibeCarteirinha { get; set; }
    public bool exibeRetirada { get; set; }
    public bool responsavel { get; set; }
    public List<MatriculaAluno> matriculas { get; set; } = new();
    public List<Aviso> alertas { get; set; } = new();
}

public class MatriculaAluno
{
    public int idMatricula { get; set; }
    public string rm { get; set; }
    public string curso { get; set; }
    public string serie { get; set; }
    public string turma { get; set; }
    public string turno { get; set; }
    public string unidade { get; set; }
    public string situacao { get; set; }
    public string periodoLetivo { get; set; }
    public string cor { get; set; }
    public bool visualiza { get; set; }
    public bool download { get; set; }
    public string rodape { get; set; }
}

public class Aviso
{
    public string titulo { get; set; }
    public string mensagem { get; set; }
    public DateTime dataHora { get; set; }
    public string url { get; set; }
}

public class Escola
{
    public string nome { get; set; }
    public string tid { get; set; }
    public string origin { get; set; }
}

public class Responsavel
{
    public string login { get; set; }
    public string tid { get; set; }
    public List<AlunoRetirada> alunos { get; set; } = new();
}

public class AlunoRetirada
{
    public string ra { get; set; }
    public string nome { get; set; }
}
