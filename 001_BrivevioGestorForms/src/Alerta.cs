using System;
using SQLite;

namespace Brivevio.Gestor.Forms
{
    public class Alerta
    {
        [PrimaryKey]
        [AutoIncrement]
        public int AlertaID { get; set; }
        public string Titulo { get; set; }
        public string Texto { get; set; }
        [Ignore]
        public string TextoExibir { get { return Texto; } }
        public DateTime RecebidoEm { get; set; }
        public string urlParametro { get; set; }
        public string Destinatario { get; set; }
    }
}
