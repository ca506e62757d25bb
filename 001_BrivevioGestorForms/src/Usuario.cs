using SQLite;

namespace Brivevio.Gestor.Forms
{
    public class Usuario
    {
        string _nomeUsuario;

        [PrimaryKey]
        [AutoIncrement]
        public int UsuarioId { get; set; }
        public TipoLogin Tipo { get; set; }
        public string Login { get; set; }
        public string Senha { get; set; }
        [Ignore]
        public string QtdMensagemChat { get; set; }
        public string NomeUsuario {
            get
            {
                if(_nomeUsuario != null && _nomeUsuario.Length > 35)
                {
                    return _nomeUsuario.Substring(0, 35) +"...";
                }
                else
                {
                    return _nomeUsuario;
                }
            }
            set
            {
                _nomeUsuario = value;
            }
        }

        public byte[] Foto { get; set; }
        public bool Responsavel { get; set; }
        public string UrlAbrirPush { get; set; }

        public bool UltimoUsuarioLogado { get; set; }
        public string TokenCarteirinha { get; set; }
        public bool ExibeCarteirinha { get; set; }

        public bool ExibeIconeAppRetiradaAluno { get; set; }

        public string Matricula
        {
            get
            {
                if (Tipo != TipoLogin.Aluno)
                {
                    return "";
                }
                else
                {
                    return "RM " + Login;
                }                
            }
        }
    }

    public class turmas
    {
        public string turma { get; set; }
    }
}
