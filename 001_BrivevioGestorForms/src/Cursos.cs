using System.Collections.Generic;

namespace Brivevio.Gestor.Forms
{
    public class Dado
    {
        public string curso { get; set; }
        public int idMatricula { get; set; }
        public string serie { get; set; }
        public string CursoSerieformatado { get { return curso + " - " + serie; } }
    }

    public class Cursos
    {
        public string acao { get; set; }
        public List<Dado> dados { get; set; }
        public string response { get; set; }
        public string statusProcessamento { get; set; }
    }
}
