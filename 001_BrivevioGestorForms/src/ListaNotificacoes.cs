using System;
using System.Collections.Generic;

namespace Brivevio.Gestor.Forms
{
    public class ListaNotificacoes
    {
        public ListaNotificacoes()
        {
            Notificacoes = new List<Notificacao>();
        }

        public List<Notificacao> Notificacoes { get; set; }
    }

    public class Notificacao
    {
        public string Titulo { get; set; }
        public string Mensagem { get; set; }
        public DateTime DataHora { get; set; }
        public string URL { get; set; }
        
    }
}
