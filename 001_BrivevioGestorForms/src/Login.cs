using System.Collections.Generic;

namespace Brivevio.Gestor.Forms
{
	public class login
	{
		public bool authenticated { get; set; }
		public string errorMessage { get; set; }
		public string completeName { get; set; }
		public string qtdMensagemChat { get; set; }
		public bool responsavel { get; set; }
		public byte[] foto { get; set; }
		public string Matricula { get; set; }
		public string tokenCarteirinhaDigital { get; set; }
		public bool exibeCarteirinhaDigital { get; set; }

		public bool exibeIconeAppRetiradaAluno { get; set; }
		public List<matricula> matriculas { get; set; }
	}
}
