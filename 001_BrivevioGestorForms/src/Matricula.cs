using System.Collections.Generic;

namespace Brivevio.Gestor.Forms
{
    public class matricula
    {
        public string registroMatricula { get; set; }
        public string periodoLetivo { get; set; }
        public string serie { get; set; }
        public string codigoUnidadeEnsino { get; set; }
        public string unidadeEnsino { get; set; }
        public List<turmas> turmas { get; set; }
    }
}
