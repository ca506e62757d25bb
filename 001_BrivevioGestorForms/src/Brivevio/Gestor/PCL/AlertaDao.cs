/*
 * Keeps alert records in a local SQLite file whose folder comes from the platform's IDatabasePath
 * service, and scopes listing and bulk deletion to a recipient login. The constructor opens one
 * connection that every method reuses until Dispose closes it and sets it to null.
 */
using SQLite;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brivevio.Gestor.Forms;
using static Brivevio.Gestor.Forms.Helpers;
using Brivevio.Gestor.Forms.Interfaces;
using Xamarin.Forms;

namespace Brivevio.Gestor.PCL
{
    public class AlertaDao
    {
        SQLiteConnection _conexao;

        public AlertaDao()
        {
            var folderPath = DependencyService.Get<IDatabasePath>();
            // In sqlite-net, the true argument stores DateTime columns as ticks.
            _conexao = new SQLiteConnection(Path.Combine(folderPath.DiretorioDb, @"Brivevio.db3"), true);
        }

        public void Insert(Alerta alerta)
        {
            // Alerts are deduplicated by title and text alone, whatever the recipient, so a repeat
            // is silently dropped.
            if (_conexao.Table<Alerta>().Where(s => s.Titulo == alerta.Titulo && s.Texto == alerta.Texto).Any())
                return;
            _conexao.Insert(alerta);
        }

        public void Update(Alerta alerta)
        {
            _conexao.Update(alerta);
        }

        public void Delete(Alerta alerta)
        {
            _conexao.Delete(alerta);
        }

        public void DeleteAll()
        {
            string login = UsuarioLogado.Login;
            // Matching rows are loaded first and then deleted one at a time.
            List<Alerta> linhas = _conexao.Table<Alerta>().Where(a => a.Destinatario == login).ToList();
            foreach (Alerta item in linhas)
                _conexao.Delete(item);
        }

        public void DeleteAll(Usuario usuario)
        {
            // Same as the parameterless overload, but for the given user's login rather than the
            // logged-in one.
            List<Alerta> linhas = _conexao.Table<Alerta>().Where(a => a.Destinatario == usuario.Login).ToList();
            foreach (Alerta item in linhas)
                _conexao.Delete(item);
        }

        public void DeleteById(int id)
        {
            Alerta alerta = _conexao.Table<Alerta>().Where(a => a.AlertaID == id).FirstOrDefault();
            // An unknown id leaves the table unchanged.
            if (alerta != null)
                _conexao.Delete(alerta);
        }

        public List<Alerta> ListarTodos()
        {
            string login = UsuarioLogado.Login;
            return _conexao.Table<Alerta>().Where(a => a.Destinatario == login).ToList();
        }

        public void Dispose()
        {
            // The null check makes a repeated Dispose do nothing.
            if (_conexao != null)
            {
                _conexao.Dispose();
                _conexao = null;
            }
        }
    }
}
