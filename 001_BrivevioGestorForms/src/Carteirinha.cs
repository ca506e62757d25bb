namespace Brivevio.Gestor.Forms
{
    public class Dados
    {
        public DadosAluno dadosAluno { get; set; }
        public DadosMatricula dadosMatricula { get; set; }
        public string dataHoraGeracaoToken { get; set; }
        public string dataValidade { get; set; }
        public bool download { get; set; }
        public string rodape { get; set; }
        public string url { get; set; }
        public bool visualiza { get; set; }
        public string corCarteirinha { get; set; }
    }

    public class DadosAluno
    {
        public string cpf { get; set; }
        public string foto { get; set; }
        public string nascimento { get; set; }
        public string nome { get; set; }
        public string raEscolar { get; set; }
        public object rg { get; set; }
    }

    public class DadosMatricula
    {
        public string curso { get; set; }
        public string rm { get; set; }
        public string serie { get; set; }
        public string turma { get; set; }
        public string turno { get; set; }
        public string unidadeEnsino { get; set; }
		public string situacao { get; set; }
    }

    public class Carteirinha
    {
        public string acao { get; set; }
        public Dados dados { get; set; }
        public string response { get; set; }
        public string statusProcessamento { get; set; }
    }
}
